/*
 * Holds a user's printer settings per company as auto-properties without validation; unset strings
 * are null and IDs 0.
 */
namespace ZallaNix.Model
{
    public class PrinterDetails
    {
        public PrinterDetails()
        {
        }

        public int CompanyID { get; set; }

        public int UserId { get; set; }

        public string DefaultPrinter { get; set; }

        public string Machinename { get; set; }

        public string ConnectionId { get; set; }

        public string PrinterNames { get; set; }
    }
}

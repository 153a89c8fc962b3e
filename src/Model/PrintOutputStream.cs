/*
 * A plain data holder for one print request, with each value kept in a private field behind a
 * get/set property that stores and returns it unchanged, so nothing is checked or converted on the
 * way in or out.
 */
namespace ZallaNix.Model
{
    /// <summary>
    /// Every field is private and reached only through its property, so anything reading public
    /// members sees property names, such as Width1 rather than width.
    /// </summary>
    public class PrintOutputStream
    {

        /// <summary>
        /// Leaves every field at its default, so QuantityCopy reads 0 and every string property
        /// reads null until assigned.
        /// </summary>
        public PrintOutputStream()
        {
        }

        int quantityCopy;
        string orderId;
        string lineItemId;
        string printJobId;
        string id;
        string printerName;
        /// <summary>
        /// Declared as a string rather than a System.IO.MemoryStream, so print content must arrive
        /// already in text form.
        /// </summary>
        string memoryStream;
        string width;
        string height;
        /// <summary>
        /// Width, height and the thermal flag are strings, so any text, including null or
        /// non-numeric values, is accepted as is.
        /// </summary>
        string isThermal;
        string printLabelName;

        /// <summary>
        /// No check on set: zero or negative copy counts are stored exactly as given.
        /// </summary>
        public int QuantityCopy
        {
            get { return quantityCopy; }
            set { quantityCopy = value; }
        }
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }
        public string LineItemId
        {
            get { return lineItemId; }
            set { lineItemId = value; }
        }
        public string PrintJobId
        {
            get { return printJobId; }
            set { printJobId = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string PrinterName
        {
            get { return printerName; }
            set { printerName = value; }
        }

        public string PrintLabelName
        {
            get { return printLabelName; }
            set { printLabelName = value; }
        }

        public string MemoryStream
        {
            get { return memoryStream; }
            set { memoryStream = value; }
        }

        public string Width1
        {
            get { return width; }
            set { width = value; }
        }
        public string Height
        {
            get { return height; }
            set { height = value; }
        }
        public string IsThermal
        {
            get { return isThermal; }
            set { isThermal = value; }
        }
    }
}

namespace ZallaNix.Model
{
    public class CompanyMaster
    {
        public CompanyMaster()
        {
        }

        public int CompanyID { get; set; }

        public string CompanyName { get; set; }
    }
}

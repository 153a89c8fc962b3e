using System.Collections.Generic;

namespace ZallaNix.Model
{
    /// <summary>
    /// What api/Loginvalidate and api/FecthCompanyDetails answer.
    /// </summary>
    public class UserCompanyDetails
    {
        public UserCompanyDetails()
        {
        }

        public string Result { get; set; }

        public string CompanyID { get; set; }

        public string UserID { get; set; }

        public string Url { get; set; }

        public List<CompanyMaster> lstCompanyMapping { get; set; }
    }
}

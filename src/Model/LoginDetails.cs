namespace ZallaNix.Model
{
    /// <summary>
    /// The saved credentials (bindetail.xml, ReminDetial.xml), both encrypted.
    /// </summary>
    public class LoginDetails
    {
        public LoginDetails()
        {
        }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}

using System;
using System.Windows.Forms;

namespace ZallaNix
{
    public partial class Settings : Form
    {
        private string AppName = "TorreTo";
        string UserId = string.Empty;
        string CompanyId = string.Empty;
        string OsoUrl = string.Empty;

        public Settings(string userId, string companyId, string url)
        {
            InitializeComponent();
            UserId = userId;
            CompanyId = companyId;
            OsoUrl = url;
        }

        private Login LoginForm
        {
            get { return (Login)Application.OpenForms["Login"]; }
        }

        private void Settings_Load(object sender, EventArgs e)
        {
            try
            {
                string[] strlog = LoginForm.SettingonLoad(UserId, CompanyId, OsoUrl).Split('§');
                lblStatus.Text = strlog[0].Trim() == "1" ? "Connected" : "Not connected";
            }
            catch (Exception ex)
            {
                LoginForm.WriteLogFile("Settings_Load()", ex.Message);
            }
        }

        private void btnUpdatePrinters_Click(object sender, EventArgs e)
        {
            try
            {
                if (LoginForm.UpdatePrinters(UserId, CompanyId, OsoUrl) == "10")
                    MessageBox.Show("Printers updated successfully", AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show("Printers could not be updated, please try again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                LoginForm.WriteLogFile("btnUpdatePrinters_Click()", ex.Message);
            }
        }

        private void btnDeactivate_Click(object sender, EventArgs e)
        {
            try
            {
                LoginForm.DeactivateUtility(UserId, CompanyId, OsoUrl);
                Application.Restart();
            }
            catch (Exception ex)
            {
                LoginForm.WriteLogFile("btnDeactivate_Click()", ex.Message);
            }
        }
    }
}

/*
 * Runs a tray print client: the user signs in against a web service, picks a company if the
 * account has several, and registers this machine's printers and a SignalR connection. After that
 * it prints the label jobs the server announces over that connection. LoginProcess, or
 * FetchCompanyDetails for multi-company accounts, opens the hub and posts the printer list. On a
 * 10 reply it shows the Settings form, the tray menu and a 15-minute health timer. FetchDetails
 * reacts to hub messages by calling FetchMemoryStream, which pulls pending jobs over HTTP and
 * sends each to SavePdf (pages printed through PrintDocument) or SavePdfThermalPrinter (pages
 * turned into EPL graphics). Job fields such as Printers_Name, Id, printJobId, labelWidth and
 * Label_path are shared state set before the print helpers read them, and outcomes go back through
 * UpdateSuccessErrorStatus.
 */
using MetroFramework;
using Microsoft.AspNet.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZallaNix.Model;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Timer = System.Timers.Timer;

namespace ZallaNix
{
    public partial class Login : Form
    {
        #region Properties
        /// <summary>
        /// Static, so it is shared by every Login instance; Start_Timer replaces it, and
        /// OnTimedEvent stops and restarts it around each health check.
        /// </summary>
        private static System.Timers.Timer aTimer;
        private string AppName = "TorreTo";
        /// <summary>
        /// Set from the server reply at login or company selection, or by UpdatePrinters and
        /// ReconnectOnFailure, and appended to the job, status, log, disconnect and reconnect URLs.
        /// </summary>
        private int userId;
        private int CompanyId;
        /// <summary>
        /// Connection id of the current hub connection, sent to the server with the printer list
        /// and again on reconnect.
        /// </summary>
        string strConnectionId = string.Empty;
        HubConnection hubConnection;
        /// <summary>
        /// True while the timer is armed; OnTimedEvent clears it during a check, so an Elapsed
        /// event raised meanwhile does no work.
        /// </summary>
        bool isTimerStarted = false;
        /// <summary>
        /// Set when LoginPage_Shown starts an automatic sign-in from bindetail.xml and never
        /// cleared, so later clicks on Sign in also run LoginProcess with Remind true.
        /// </summary>
        bool IsRemindStartup = false;
        /// <summary>
        /// Per-thread re-entry guard for WriteLogFile. The log goes out through
        /// HTTPwebrequestProcess, whose own failures call WriteLogFile again, and this flag stops
        /// that loop. Being ThreadStatic, a log in progress on one thread does not suppress logging
        /// on another.
        /// </summary>
        [ThreadStatic]
        static bool isWritingLog;
        /// <summary>
        /// Describe the job being printed. FetchMemoryStream overwrites them per item, and the
        /// print and status helpers read them instead of taking parameters, so they must be set
        /// before SavePdf or SavePdfThermalPrinter runs.
        /// </summary>
        string Printers_Name = string.Empty;
        string strIsThermal = string.Empty;
        string printJobId = string.Empty;
        string Id = string.Empty;

        /// <summary>
        /// Label size in inches, because printDoc_PrintPage draws in GraphicsUnit.Inch; the 8.5 ×
        /// 11 defaults hold only until FetchMemoryStream assigns the job's Width1 and Height. A
        /// width of 0 stretches the image over the page, and a width of 11 switches to landscape.
        /// </summary>
        private double labelWidth = 8.5;// For Thermal
        private double labelheight = 11;// For Thermal

        /// <summary>
        /// Path.Combine with one argument returns it unchanged, so this is the common application
        /// data folder; Temp, Temp\TempData and the per-job image folders are built under it by
        /// string concatenation.
        /// </summary>
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        /// <summary>
        /// Copies of each label segment; with 0 a segment is neither printed nor reported.
        /// </summary>
        int QuantityCopy = 0;
        /// <summary>
        /// PNG about to be printed or converted; set inside the page loops of SavePdf and
        /// SavePdfThermalPrinter and read by printDoc_PrintPage while Print runs.
        /// </summary>
        string Label_path = string.Empty;
        /// <summary>
        /// Result of the last PrintLabels call: 1 for a printer name that is not valid, 2 once the
        /// print was sent, -1 for an offline printer or before any attempt. SavePdf reads it after
        /// its page loop and resets it.
        /// </summary>
        int PrintSuccessError = -1;
        /// <summary>
        /// Base service address from the ServiceUrl app setting, with a built-in fallback when the
        /// setting is missing; routes are appended to it directly, so it needs a trailing slash.
        /// </summary>
        static readonly string ServiceUrl = ConfigurationManager.AppSettings["ServiceUrl"] ?? "https://printconnect.example/";
        /// <summary>
        /// Stays on the base address and serves the login and company lookups.
        /// </summary>
        string OSOCompanyConnectionURL = ServiceUrl;
        /// <summary>
        /// Start at the base address and are replaced by the company Url the server returns, which
        /// then serves printer registration, jobs, status reports, logging and the hub.
        /// </summary>
        string OSOConnectionURL = ServiceUrl;
        string SignalRConnectionURL = ServiceUrl;
        /// <summary>
        /// Companies shown in lstCompanies, in the same order as its items, so a selected index
        /// maps straight into this list.
        /// </summary>
        List<CompanyMaster> lst_CompanyMaster = new List<CompanyMaster>();

        #endregion

        #region LoginFunctions

        /// <summary>
        /// InitializeComponent makes the tray icon visible; it is hidden again here until
        /// EnableContextMenu or ShowLog shows it.
        /// </summary>
        public Login()
        {
            InitializeComponent();
            notifyIcon.Visible = false;
        }

        /// <summary>
        /// Wired to Load but does nothing; saved credentials are read in LoginPage_Shown once the
        /// form is on screen.
        /// </summary>
        private void Login_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// bindetail.xml is written on every successful login and removed on close, sign-out, tray
        /// exit or deactivation. It takes precedence and triggers an automatic sign-in.
        /// ReminDetial.xml, kept only while Remember Me is checked, just fills in the fields.
        /// </summary>
        private void LoginPage_Shown(object sender, EventArgs e)
        {
            if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
            {
                XmlSerializer serialize = new XmlSerializer(typeof(LoginDetails));
                LoginDetails objLoginDetails;
                using (FileStream file = File.OpenRead(path + "\\Temp\\TempData\\bindetail.xml"))
                {
                    objLoginDetails = (LoginDetails)serialize.Deserialize(file);
                }
                // The stored values went through Encryption.Encrypt with this same key in
                // LoginProcess, so both keys must stay equal.
                txtEmail.Text = Encryption.Decrypt(objLoginDetails.Username, "OSO");
                txtpassword.Text = Encryption.Decrypt(objLoginDetails.Password, "OSO");
                btnlogin.Focus();
                // Marks the sign-in as automatic, so LoginProcess hides the form after the
                // Settings dialog or minimizes the company picker instead of leaving it in front.
                IsRemindStartup = true;
                // Calls the click handler directly, so the automatic sign-in gets the same warning
                // message and log entry on failure.
                btnLogin_Click(new object(), new EventArgs());
            }

            else if (File.Exists(path + "\\Temp\\TempData\\ReminDetial.xml"))
            {
                XmlSerializer serialize = new XmlSerializer(typeof(LoginDetails));
                LoginDetails objLoginDetails;
                using (FileStream file = File.OpenRead(path + "\\Temp\\TempData\\ReminDetial.xml"))
                {
                    objLoginDetails = (LoginDetails)serialize.Deserialize(file);
                }
                txtEmail.Text = Encryption.Decrypt(objLoginDetails.Username, "OSO");
                txtpassword.Text = Encryption.Decrypt(objLoginDetails.Password, "OSO");
                // Only focuses Sign in; the user still confirms.
                btnlogin.Focus();
            }
        }

        /// <summary>
        /// The form has no border (FormBorderStyle.None), so this and btnClose_Click stand in for
        /// the caption buttons.
        /// </summary>
        private void btnminimize_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Asks first, then removes bindetail.xml so the next start does not sign in on its own;
        /// ReminDetial.xml is kept, so remembered fields still prefill.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure, do you want to close this application?", AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                    File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
                // Environment.Exit ends the process at once, without the DisconnectClient call
                // that ExitApp_Click makes.
                Environment.Exit(0);
            }
        }

        #endregion

        #region LoginEmailPasswordValidation

        /// <summary>
        /// Any exception from LoginProcess, including rethrown network or parsing failures, ends
        /// here as a generic connection warning plus a log entry.
        /// </summary>
        private async void btnLogin_Click(object sender, EventArgs e)
        {
            // Read at click time and passed on as the Remind argument.
            bool Remind = IsRemindStartup;
            try
            {
                await LoginProcess(Remind);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while connecting to the server. Please login again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                WriteLogFile("btnLogin_Click", ex.Message);
            }
        }

        /// <summary>
        /// Validates the fields, asks the login service for the account state and, on success,
        /// saves the credentials. It then connects straight to a single company or shows the
        /// company picker. It has no await inside, so it runs to completion on the calling thread
        /// while the HTTP and hub calls block, and exceptions are rethrown to the caller.
        /// </summary>
        public async Task LoginProcess(bool Remind)
        {
            string Email = string.Empty, Password = string.Empty;
            try
            {
                Email = txtEmail.Text.Trim();
                Password = txtpassword.Text.Trim();
                // Emptiness checks below use the raw Text while the pattern runs on the trimmed
                // copy, so an email of only spaces passes the first checks and is then rejected as
                // invalid.
                bool isEmail = Regex.IsMatch(Email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);

                // Branches are tried in order. Empty email with a password asks for the email. Any
                // non-empty email failing the pattern is rejected whatever the password. A valid
                // email with no password asks for it. Both present and valid go to the server, and
                // both empty reaches the last else.
                if (txtEmail.Text == "" && txtpassword.Text != "")
                {
                    MessageBox.Show("Please enter the email", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtEmail.Text != "" && (txtpassword.Text == "" || txtpassword.Text != "") && !isEmail)
                {
                    MessageBox.Show("Please enter the valid email address", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtpassword.Text == "" && txtEmail.Text != "" && isEmail)
                {
                    MessageBox.Show("Please enter the password", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (txtEmail.Text != "" && txtpassword.Text != "" && isEmail)
                {
                    // Email and password travel as escaped path segments; UrlForLog cuts them off
                    // again before a failed request is logged.
                    string url = OSOCompanyConnectionURL + "api/Loginvalidate/" + Uri.EscapeDataString(Email) + "/" + Uri.EscapeDataString(Password);
                    string result = HTTPwebrequestProcess(url);
                    UserCompanyDetails objUserCompanyDetails = JsonConvert.DeserializeObject<UserCompanyDetails>(result);
                    // Result codes are compared as strings: 0 bad credentials, 1 inactive account,
                    // 2 no subscription, 3 success; any other value, including a missing one, is
                    // reported as a connection error.
                    if (objUserCompanyDetails.Result == "0")
                    {
                        MessageBox.Show("Invalid Email and Password", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (objUserCompanyDetails.Result == "1")
                    {
                        MessageBox.Show("Account has not been activated", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (objUserCompanyDetails.Result == "2")
                    {
                        MessageBox.Show("Please Subscribe and try again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (objUserCompanyDetails.Result == "3")
                    {
                        LoginDetails loginDetails = new LoginDetails();
                        loginDetails.Username = Encryption.Encrypt(Email, "OSO");
                        loginDetails.Password = Encryption.Encrypt(Password, "OSO");
                        // The folder may not exist on a first run, and neither XML file can be
                        // opened without it.
                        if (!Directory.Exists(path + "\\Temp\\TempData"))
                            Directory.CreateDirectory(path + "\\Temp\\TempData");
                        // Each file is deleted before writing because File.OpenWrite does not
                        // truncate; a shorter new document would otherwise leave bytes of the old
                        // one after it.
                        if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                            File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
                        XmlSerializer serialize = new XmlSerializer(typeof(LoginDetails));
                        // Remember Me decides only whether ReminDetial.xml exists; bindetail.xml
                        // is written either way and marks the live session.
                        if (Remindme.Checked)
                        {

                            if (File.Exists(path + "\\Temp\\TempData\\ReminDetial.xml"))
                                File.Delete(path + "\\Temp\\TempData\\ReminDetial.xml");

                            using (FileStream file = File.OpenWrite(path + "\\Temp\\TempData\\ReminDetial.xml"))
                            {
                                serialize.Serialize(file, loginDetails);
                            }
                        }
                        else
                        {
                            if (File.Exists(path + "\\Temp\\TempData\\ReminDetial.xml"))
                                File.Delete(path + "\\Temp\\TempData\\ReminDetial.xml");
                        }
                        using (FileStream file = File.OpenWrite(path + "\\Temp\\TempData\\bindetail.xml"))
                        {
                            serialize.Serialize(file, loginDetails);
                        }
                        // Exactly one mapped company skips the picker and uses the CompanyID,
                        // UserID and Url from this reply; an empty mapping list matches neither
                        // branch, so nothing further happens.
                        if (objUserCompanyDetails.lstCompanyMapping.Count == 1)
                        {
                            CompanyId = Convert.ToInt32(objUserCompanyDetails.CompanyID);
                            userId = Convert.ToInt32(objUserCompanyDetails.UserID);
                            OSOConnectionURL = objUserCompanyDetails.Url;
                            SignalRConnectionURL = objUserCompanyDetails.Url;
                            string Machinename = Environment.MachineName;
                            string Printers = GetListOfPrinters();
                            PrintDocument printDoc = new PrintDocument();
                            string defaultprinters = printDoc.PrinterSettings.PrinterName;
                            // Opens the SignalR connection to the hub named MyHub and blocks until
                            // it has started, so ConnectionId is filled before it is sent with the
                            // printer list; incoming messages go to FetchDetails.
                            hubConnection = new HubConnection(SignalRConnectionURL);
                            hubConnection.CreateHubProxy("MyHub");
                            hubConnection.Start().Wait();
                            strConnectionId = hubConnection.ConnectionId;
                            hubConnection.Received += FetchDetails;
                            PrinterDetails objPrinterList = new PrinterDetails();
                            objPrinterList.CompanyID = CompanyId;
                            objPrinterList.UserId = userId;
                            objPrinterList.PrinterNames = Printers;
                            objPrinterList.Machinename = Machinename;
                            objPrinterList.DefaultPrinter = defaultprinters;
                            objPrinterList.ConnectionId = strConnectionId;
                            url = OSOConnectionURL + "api/InsertPrinterDetails/";
                            result = InsertPrinterList(url, objPrinterList);
                            // The reply body is JSON such as ["10"]; stripping brackets and quotes
                            // and trimming leaves 10, while InsertPrinterList itself returns 20
                            // for a non-success status.
                            result = result.Replace(']', ' ').Replace('[', ' ').Replace('"', ' ').Trim();
                            // 10 means the registration was accepted; any other value is shown as
                            // the account being signed in on another machine.
                            if (result == "10")
                            {
                                // Hides the login form, closes any open Settings form and shows a
                                // fresh one modally; the tray menu and health timer are set up
                                // only once that dialog closes.
                                this.Invoke(new MethodInvoker(() => { this.Hide(); }));
                                Settings formSettings = new Settings(Convert.ToString(userId), Convert.ToString(CompanyId), OSOConnectionURL);
                                Form Setting = Application.OpenForms["Settings"];
                                if (Setting != null)
                                    Setting.Close();
                                formSettings.ShowDialog();
                                EnableContextMenu();
                                Start_Timer();
                                // After an automatic sign-in the form is hidden again, leaving the
                                // client in the tray.
                                if (Remind)
                                {
                                    this.Hide();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Already logged in with another machine disconnect and try again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        // Several companies: only the user id is kept here; CompanyId and the
                        // company Url come from FetchCompanyDetails once one is picked.
                        if (objUserCompanyDetails.lstCompanyMapping.Count > 1)
                        {
                            userId = Convert.ToInt32(objUserCompanyDetails.UserID);
                            EnableCompanySelection(objUserCompanyDetails.lstCompanyMapping, Email);
                            if (Remind)
                            {
                                WindowState = FormWindowState.Minimized;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("An error occured while connecting to the server. Please login again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Please enter username and password", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region CompanyProcess

        /// <summary>
        /// The list index is used directly against lst_CompanyMaster, which holds because
        /// EnableCompanySelection adds names in list order; index -1, as when nothing is selected,
        /// does nothing.
        /// </summary>
        private void lstCompanies_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string Cmp_Id = "";
                int ind = lstCompanies.SelectedIndex;
                if (lst_CompanyMaster != null)
                {
                    if (lst_CompanyMaster.Count > 0 && ind >= 0)
                    {
                        Cmp_Id = Convert.ToString(lst_CompanyMaster[ind].CompanyID);
                    }
                }
                if (Cmp_Id != "" && Cmp_Id != null)
                {
                    // Its return code is not used; FetchCompanyDetails shows its own messages.
                    FetchCompanyDetails(Cmp_Id);
                }

            }
            catch (Exception ex)
            {
                WriteLogFile("SelectCompany()", ex.Message);
            }
        }

        /// <summary>
        /// Swaps the login panel for the company panel, shows the signed-in email and fills the
        /// list with company names. Every UI change goes through Invoke so it runs on the UI thread
        /// whichever thread calls. A null or empty list still swaps the panels but leaves the list
        /// box as it was.
        /// </summary>
        private void EnableCompanySelection(List<CompanyMaster> lstCompanyMaster, string Email)
        {
            try
            {
                this.Invoke(new MethodInvoker(() => { Logopanel.Visible = false; pnlCompany.Visible = true; lblEmail.Text = Email; }));

                // Stored before the list box is refilled, so the selection handler maps indices
                // against the new list.
                lst_CompanyMaster = lstCompanyMaster;
                if (lstCompanyMaster != null)
                {
                    if (lstCompanyMaster.Count > 0)
                    {
                        this.Invoke(new MethodInvoker(() => { lstCompanies.Items.Clear(); }));
                        foreach (var obj in lstCompanyMaster)
                        {
                            this.Invoke(new MethodInvoker(() => { lstCompanies.Items.Add(obj.CompanyName); }));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("EnableCompanySelection", ex.Message);
            }
        }

        /// <summary>
        /// Ends the remembered session by deleting bindetail.xml and returns to the login panel;
        /// ReminDetial.xml and any hub connection are left as they are.
        /// </summary>
        private void btnSignOut_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure, do you want to sign out", AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                    File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
                Logopanel.Visible = true;
                pnlCompany.Visible = false;
            }
        }

        #endregion

        #region ConnectionProcess
        /// <summary>
        /// Connects the chosen company with the same steps as the single-company path in
        /// LoginProcess. Returns 10 when the server reports no subscription (Result 2) and 20 once
        /// Result 3 is handled, whether or not the registration was accepted. Any other reply or an
        /// exception, which is logged rather than thrown, gives an empty string.
        /// </summary>
        public string FetchCompanyDetails(string Company_ID)
        {
            string strResult = string.Empty;
            try
            {
                // Uses the base OSOCompanyConnectionURL, since the company Url is only known from
                // this reply.
                string url = OSOCompanyConnectionURL + "api/FecthCompanyDetails/" + Uri.EscapeDataString(Company_ID) + "/" + Uri.EscapeDataString(userId.ToString());
                string result = HTTPwebrequestProcess(url);
                UserCompanyDetails objUserCompanyDetails = JsonConvert.DeserializeObject<UserCompanyDetails>(result);
                if (objUserCompanyDetails.Result == "2")
                {
                    MessageBox.Show("Please Subscribe and try again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    strResult = "10";
                }
                else if (objUserCompanyDetails.Result == "3")
                {
                    CompanyId = Convert.ToInt32(objUserCompanyDetails.CompanyID);
                    userId = Convert.ToInt32(objUserCompanyDetails.UserID);
                    OSOConnectionURL = objUserCompanyDetails.Url;
                    SignalRConnectionURL = objUserCompanyDetails.Url;
                    string Machinename = Environment.MachineName;
                    string Printers = GetListOfPrinters();
                    PrintDocument printDoc = new PrintDocument();
                    string defaultprinters = printDoc.PrinterSettings.PrinterName;
                    hubConnection = new HubConnection(SignalRConnectionURL);
                    hubConnection.CreateHubProxy("MyHub");
                    hubConnection.Start().Wait();
                    strConnectionId = hubConnection.ConnectionId;
                    hubConnection.Received += FetchDetails;
                    PrinterDetails objPrinterList = new PrinterDetails();
                    objPrinterList.CompanyID = CompanyId;
                    objPrinterList.UserId = userId;
                    objPrinterList.PrinterNames = Printers;
                    objPrinterList.Machinename = Machinename;
                    objPrinterList.DefaultPrinter = defaultprinters;
                    objPrinterList.ConnectionId = strConnectionId;
                    url = OSOConnectionURL + "api/InsertPrinterDetails/";
                    string strPrinterResult = InsertPrinterList(url, objPrinterList);
                    strPrinterResult = strPrinterResult.Replace(']', ' ').Replace('[', ' ').Replace('"', ' ').Trim();
                    if (strPrinterResult == "10")
                    {
                        this.Invoke(new MethodInvoker(() => { this.Hide(); }));
                        Settings formSettings = new Settings(Convert.ToString(userId), Convert.ToString(CompanyId), OSOConnectionURL);
                        Form Setting = Application.OpenForms["Settings"];
                        if (Setting != null)
                            Setting.Close();
                        formSettings.ShowDialog();
                        EnableContextMenu();
                        Start_Timer();
                    }
                    else
                    {
                        // A refused registration sends the user back to the login panel.
                        Logopanel.Visible = true;
                        pnlCompany.Visible = false;
                        MessageBox.Show("Already logged in with another machine disconnect and try again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    strResult = "20";
                }
                else
                {
                    MessageBox.Show("An error occured while connecting to the server. Please login again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("FetchCompanyDetails", ex.Message);
            }
            return strResult;
        }

        /// <summary>
        /// Re-sends the installed and default printers for the given user and company without
        /// opening a hub, so ConnectionId goes out empty. It also overwrites the shared URL and id
        /// fields that later jobs and logs use. Returns the cleaned reply, 20 for a non-success
        /// status, or an empty string once an exception is logged.
        /// </summary>
        public string UpdatePrinters(string user_Id, string Company_ID, string Url)
        {
            string Result = "";
            try
            {
                OSOConnectionURL = Url;
                SignalRConnectionURL = Url;
                userId = Convert.ToInt32(user_Id);
                CompanyId = Convert.ToInt32(Company_ID);
                PrinterDetails objPrinter = new PrinterDetails();
                string Printers = GetListOfPrinters();
                PrintDocument printDoc = new PrintDocument();
                string defaultprinters = printDoc.PrinterSettings.PrinterName;
                objPrinter.CompanyID = CompanyId;
                objPrinter.UserId = userId;
                objPrinter.PrinterNames = Printers;
                objPrinter.Machinename = Environment.MachineName;
                objPrinter.DefaultPrinter = defaultprinters;
                objPrinter.ConnectionId = "";
                string url = OSOConnectionURL + "api/InsertPrinterDetails/";
                Result = InsertPrinterList(url, objPrinter);
                Result = Result.Replace(']', ' ').Replace('[', ' ').Replace('"', ' ').Trim();

            }
            catch (Exception ex)
            {
                WriteLogFile("FetchMemoryStream()", ex.Message);
            }
            return Result;
        }

        #endregion

        #region Reusablefunction

        /// <summary>
        /// Enter in either text box signs in like the button but always with Remind false, so a
        /// multi-company picker is not minimized afterwards.
        /// </summary>
        private async void txtEmail_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == Convert.ToChar(Keys.Return))
                {
                    await LoginProcess(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while connecting to the server. Please login again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                WriteLogFile("Login", ex.Message);
            }
        }

        private async void txtpassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == Convert.ToChar(Keys.Return))
                {
                    await LoginProcess(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occured while connecting to the server. Please login again", AppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                WriteLogFile("Login", ex.Message);
            }
        }

        /// <summary>
        /// Shows a tray balloon with the text; the icon is made visible first because it stays
        /// hidden until sign-in completes.
        /// </summary>
        public void ShowLog(string errorMessage)
        {
            notifyIcon.Visible = true;
            notifyIcon.BalloonTipText = errorMessage;
            notifyIcon.ShowBalloonTip(5);
        }

        /// <summary>
        /// Sends a log entry to the server as query parameters and writes nothing locally; failures
        /// are swallowed, so it never throws.
        /// </summary>
        public void WriteLogFile(string message, string DetailedLog)
        {
            // Returns at once on re-entry from the same thread, as happens when the logging
            // request itself fails inside HTTPwebrequestProcess.
            if (isWritingLog)
                return;
            isWritingLog = true;
            try
            {
                // The current URL is compared with two fixed literals rather than ServiceUrl: any
                // address matching neither, such as a company Url, goes to the Printer/LoggerError
                // route, and the two listed ones to Home/LoggerError.
                if (OSOConnectionURL != "https://printconnect.example/" && OSOConnectionURL != "http://localhost:64549/")
                {
                    string result = OSOConnectionURL + "Printer/LoggerError/?UserId=" + userId + "&CompanyId=" + CompanyId + "&message=" + Uri.EscapeDataString(message) + "&DetailedLog=" + Uri.EscapeDataString(DetailedLog);
                    HTTPwebrequestProcess(result);
                }
                else
                {
                    string url = OSOConnectionURL + "Home/LoggerError/?UserId=" + userId + "&CompanyId=" + CompanyId + "&message=" + Uri.EscapeDataString(message) + "&DetailedLog=" + Uri.EscapeDataString(DetailedLog);
                    HTTPwebrequestProcess(url);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                isWritingLog = false;
            }
        }

        /// <summary>
        /// Joins installed printer names with §, the separator also used in job data and status
        /// replies here; printers A and B give A§B, and no printers give an empty string.
        /// </summary>
        public string GetListOfPrinters()
        {
            string strPrinters = string.Empty;
            try
            {
                foreach (string item in PrinterSettings.InstalledPrinters)
                {
                    strPrinters += strPrinters.Trim() == string.Empty ? item : "§" + item;
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("GetListOfPrinters()", ex.Message);
            }
            return strPrinters;
        }

        /// <summary>
        /// Posts the details as UTF-8 JSON and blocks on both the request and the body read.
        /// Returns the raw body on a success status and 20 otherwise; exceptions go to the caller.
        /// </summary>
        public string InsertPrinterList(string Url, PrinterDetails objPrinterList)
        {
            string strResult = "20";
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Url);
                    string serializedValues = JsonConvert.SerializeObject(objPrinterList);
                    HttpContent httpContent = new StringContent(serializedValues, Encoding.UTF8, "application/json");
                    Task<HttpResponseMessage> responseMessage = httpClient.PostAsync(Url, httpContent);
                    responseMessage.Wait();
                    HttpResponseMessage response = responseMessage.Result;
                    if (response.IsSuccessStatusCode)
                    {
                        Task<string> result = response.Content.ReadAsStringAsync();
                        result.Wait();
                        strResult = result.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strResult;
        }

        /// <summary>
        /// Transport for every service call here except printer registration: a POST with an empty
        /// body and the AppName header, returning the response text. It returns an empty string
        /// when no network appears within CheckForInternetConnection's wait or when the request
        /// fails, so callers treat empty as failure. Failures are logged with the URL shortened by
        /// UrlForLog.
        /// </summary>
        public string HTTPwebrequestProcess(string url)
        {
            string strResult = string.Empty;
            try
            {
                // With no network adapter up this blocks for about a minute.
                if (CheckForInternetConnection())
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpWebRequest.ContentType = "text/xml; charset=utf-8";
                    httpWebRequest.Headers.Clear();
                    httpWebRequest.Headers.Add("AppName", "OSOConnect");
                    httpWebRequest.Method = "POST";
                    // ContentLength 0 lets the POST go out without writing a request stream.
                    httpWebRequest.ContentLength = 0;
                    Encoding encoding = Encoding.GetEncoding("utf-8");
                    HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    Stream responseStream = httpResponse.GetResponseStream();
                    // The true flag lets a byte-order mark in the reply override the UTF-8
                    // default.
                    StreamReader streamReader = new StreamReader(responseStream, encoding, true);
                    strResult = streamReader.ReadToEnd();
                    httpResponse.Close();
                }
                return strResult;
            }
            catch (WebException ex)
            {
                WriteLogFile("HTTPwebrequestProcess()" + UrlForLog(url), ex.Message);
                return strResult;
            }
            catch (Exception ex)
            {
                WriteLogFile("HTTPwebrequestProcess()" + UrlForLog(url), ex.Message);
                return strResult;
            }
        }

        /// <summary>
        /// Cuts a login URL right after api/Loginvalidate/, dropping the email and password
        /// segments before the address is logged, so base + api/Loginvalidate/x/y becomes base +
        /// api/Loginvalidate/. Other URLs, null and empty are returned unchanged.
        /// </summary>
        private static string UrlForLog(string url)
        {
            const string loginRoute = "api/Loginvalidate/";
            if (string.IsNullOrEmpty(url))
                return url;
            int loginIndex = url.IndexOf(loginRoute, StringComparison.OrdinalIgnoreCase);
            if (loginIndex < 0)
                return url;
            return url.Substring(0, loginIndex + loginRoute.Length);
        }

        /// <summary>
        /// Polls NetworkInterface.GetIsNetworkAvailable up to 10 times, sleeping after each miss.
        /// With no network it blocks its thread for 10 × 6000 ms = 60 s and returns false. It only
        /// checks that some adapter is up, not that the service answers.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            bool CheckInternet = false;
            int attempts = 10;
            try
            {
                while (CheckInternet == false && attempts-- > 0)
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        CheckInternet = true;
                    }
                    else
                    {
                        Thread.Sleep(6000);
                    }
                }
            }
            catch (Exception)
            {
            }
            return CheckInternet;
        }

        /// <summary>
        /// Shows the text in a plain message box and swallows any error doing so.
        /// </summary>
        public void CheckMessage(string data)
        {
            try
            {
                MessageBox.Show(data);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles every hub message. It keeps the first argument of the A array with brackets and
        /// quotes stripped, and the part before the first § is the type. For A = ["Labels§5"] the
        /// type is Labels, so FetchMemoryStream fetches pending jobs over HTTP; the rest of the
        /// argument is not used there. A Printers type only reads its second part into a local.
        /// </summary>
        private void FetchDetails(string data)
        {
            try
            {
                JObject staticObj = JObject.Parse(data);
                // Splitting the array text on commas keeps only the first argument, and a first
                // argument that itself contains a comma is cut at that comma.
                string[] Commamodel = staticObj["A"].ToString().Split(',');
                string model = Commamodel[0].Replace(']', ' ').Replace('[', ' ').Replace('"', ' ').Trim();
                string type = string.Empty;
                if (!string.IsNullOrEmpty(model))
                {
                    string[] modelT = model.Split('§');
                    type = modelT[0];
                    if (type.Trim() == "Labels" || type.Trim() == "DispatchLabels")
                    {
                        FetchMemoryStream();
                    }
                    else if (type.Trim() == "Printers")
                    {
                        string Log = modelT[1].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("FetchDetails()", ex.Message);
            }
        }

        /// <summary>
        /// Deletes the session file and restarts the application, so the new instance shows the
        /// login form with at most remembered fields instead of signing in on its own.
        /// </summary>
        private void DeactivateUtilityFromSite()
        {
            if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
            Application.Restart();
        }

        /// <summary>
        /// Arms a System.Timers.Timer for a check every 900000 ms, which is 15 minutes. Elapsed
        /// runs on a thread-pool thread, and each call replaces the static aTimer with a new
        /// instance.
        /// </summary>
        private void Start_Timer()
        {
            aTimer = new System.Timers.Timer();
            aTimer.Elapsed += OnTimedEvent;
            aTimer.Interval = 900000;
            aTimer.Enabled = true;
            isTimerStarted = true;
        }

        /// <summary>
        /// Asks the server whether this client is still registered and rebuilds the hub connection
        /// if not. The timer is stopped during the check and restarted afterwards, also after an
        /// exception, and a tick raised meanwhile returns without work.
        /// </summary>
        private void OnTimedEvent(Object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (isTimerStarted)
                {
                    aTimer.Stop();
                    isTimerStarted = false;
                    string strUrlLog = SettingonLoad(Convert.ToString(userId), Convert.ToString(CompanyId), OSOConnectionURL);
                    // SettingonLoad gives -1 for an empty or failed reply; otherwise the part
                    // before the first § must be 1, so 1§x keeps the connection while 0§x or -1
                    // rebuilds it.
                    if (strUrlLog != "-1")
                    {
                        string[] strlog = strUrlLog.Split('§');
                        if (strlog[0].Trim() != "1")
                        {
                            ReconnectOnFailure(userId, CompanyId, OSOConnectionURL);
                        }
                    }
                    else
                    {
                        ReconnectOnFailure(userId, CompanyId, OSOConnectionURL);
                    }
                    aTimer.Start();
                    isTimerStarted = true;
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("OnTimedEvent()", ex.Message);
                aTimer.Start();
                isTimerStarted = true;
            }
        }

        /// <summary>
        /// Shows the tray icon with a Settings and an Exit item. Each call builds a new menu and
        /// attaches handlers only to its own items, so a repeated login replaces the menu rather
        /// than adding entries.
        /// </summary>
        private void EnableContextMenu()
        {
            try
            {
                notifyIcon.Visible = true;
                ContextMenu contextmenu = new ContextMenu();
                MenuItem SettingApp = new MenuItem("Settings");
                MenuItem ExitApp = new MenuItem("Exit");
                contextmenu.MenuItems.AddRange(new MenuItem[] { SettingApp, ExitApp });
                notifyIcon.ContextMenu = contextmenu;
                SettingApp.Click += new System.EventHandler(SettingApp_Click);
                ExitApp.Click += new System.EventHandler(ExitApp_Click);
            }
            catch (Exception ex)
            {
                WriteLogFile("EnableContextMenu()", ex.Message);
            }
        }

        /// <summary>
        /// Closes any open Settings form and opens a new one, non-modal this time, with the ids and
        /// URL from the last login.
        /// </summary>
        public void SettingApp_Click(object sender, EventArgs e)
        {
            try
            {
                Settings formSettings = new Settings(Convert.ToString(userId), Convert.ToString(CompanyId), OSOConnectionURL);
                Form Setting = Application.OpenForms["Settings"];
                if (Setting != null)
                    Setting.Close();
                formSettings.Show();
            }
            catch (Exception ex)
            {
                WriteLogFile("SettingApp_Click()", ex.Message);
            }
        }

        /// <summary>
        /// Tells the server this client is leaving, removes the session file and exits through
        /// Application.Exit. The disconnect reply is not read, and because HTTPwebrequestProcess
        /// does not throw, a failed request still lets the exit go ahead.
        /// </summary>
        public void ExitApp_Click(object sender, EventArgs e)
        {
            try
            {
                string url = OSOConnectionURL + "api/DisconnectClient/" + userId + "/" + CompanyId;
                HTTPwebrequestProcess(url);
                if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                    File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
                Application.Exit();
            }
            catch (Exception ex)
            {
                WriteLogFile("ExitApp_Click()", ex.Message);
            }
        }

        /// <summary>
        /// Replaces the hub connection: stops the old one, starts a new one, subscribes
        /// FetchDetails and sends the new ConnectionId to the server. Returns the server reply, or
        /// an empty string when it is -1 or an exception was logged. The shared URL and id fields
        /// take its arguments as a side effect.
        /// </summary>
        public string ReconnectOnFailure(int intUserId, int CompanyID, string OsoUrl)
        {
            string strResult = string.Empty;
            try
            {
                OSOConnectionURL = OsoUrl;
                SignalRConnectionURL = OsoUrl;
                userId = intUserId;
                CompanyId = CompanyID;
                // Stopped first so the old connection no longer delivers messages to FetchDetails
                // next to the new one.
                if (hubConnection != null)
                    hubConnection.Stop();
                hubConnection = new HubConnection(SignalRConnectionURL);
                hubConnection.CreateHubProxy("MyHub");
                hubConnection.Start().Wait();
                strConnectionId = hubConnection.ConnectionId;
                hubConnection.Received += FetchDetails;
                string url = OSOConnectionURL + "api/ReconnectSignalRConnection/" + intUserId + "/" + CompanyID + "/" + strConnectionId;
                string result = HTTPwebrequestProcess(url);
                if (result.Trim() != "-1")
                {
                    strResult = result;
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("ReconnectOnFailure()", ex.Message);
            }
            return strResult;
        }

        /// <summary>
        /// Asks whether this client is still registered for the user and company. Returns the
        /// trimmed reply, or -1 when the reply is empty, which covers every failed request; both
        /// shared URLs are set to OsoUrl on the way.
        /// </summary>
        public string SettingonLoad(string UserId, string Company_Id, string OsoUrl)
        {
            string rtnValue = "-1";
            try
            {
                SignalRConnectionURL = OsoUrl;
                OSOConnectionURL = OsoUrl;
                string UrlSetting = OSOConnectionURL + "api/CheckUtilityisAvailableFromUtility/" + UserId + "/" + Company_Id;
                string result = HTTPwebrequestProcess(UrlSetting);
                if (result.Trim() != string.Empty)
                    rtnValue = result.Trim();
            }
            catch (Exception ex)
            {
                WriteLogFile("SettingonLoad()", ex.Message);
            }
            return rtnValue;
        }

        /// <summary>
        /// Only with a non-empty user id: deletes the session file, points the shared URLs at
        /// OsoUrl and calls the DeactivateUtility route without reading the reply.
        /// </summary>
        public void DeactivateUtility(string UserId, string CompanyID, string OsoUrl)
        {
            try
            {
                if (!String.IsNullOrEmpty(UserId))
                {
                    if (File.Exists(path + "\\Temp\\TempData\\bindetail.xml"))
                        File.Delete(path + "\\Temp\\TempData\\bindetail.xml");
                    OSOConnectionURL = OsoUrl;
                    SignalRConnectionURL = OsoUrl;
                    string Url = OSOConnectionURL + "api/DeactivateUtility/" + UserId + "/" + CompanyID;
                    HTTPwebrequestProcess(Url);
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("DeactivateUtility()", ex.Message);
            }
        }

        /// <summary>
        /// Pulls pending jobs for the current user and company and prints each one. A job's
        /// MemoryStream holds base64 PDF segments separated by §. Each non-blank segment is printed
        /// QuantityCopy times, through SavePdfThermalPrinter when IsThermal is True and through
        /// SavePdf otherwise. A job with no stream data is reported as having no labels.
        /// </summary>
        public void FetchMemoryStream()
        {
            try
            {
                List<PrintOutputStream> objMemory = new List<PrintOutputStream>();
                // Jobs come from the company Url set at login; the hub message only signals that
                // there is work.
                string Url = OSOConnectionURL + "Printer/GetPdfValues/?UserId=" + userId + "&CompanyId=" + CompanyId;
                string result = HTTPwebrequestProcess(Url);
                byte[] MemoryStreamBytes = null;
                if (result.Trim() != string.Empty)
                {
                    objMemory = JsonConvert.DeserializeObject<List<PrintOutputStream>>(result);
                    if (objMemory != null)
                    {
                        if (objMemory.Count > 0)
                        {
                            foreach (var item in objMemory)
                            {
                                // Overwrites the shared job fields for this item, so all printing
                                // and reporting for it finishes inside this iteration before the
                                // next item replaces them.
                                Printers_Name = item.PrinterName.ToString();
                                strIsThermal = item.IsThermal.ToString();
                                Id = item.Id.ToString();
                                printJobId = item.PrintJobId.ToString();
                                labelWidth = Convert.ToDouble(item.Width1.ToString());
                                labelheight = Convert.ToDouble(item.Height.ToString());
                                QuantityCopy = item.QuantityCopy;
                                string[] streamTypes = null;
                                if (item.MemoryStream != null && item.MemoryStream != "")
                                {
                                    streamTypes = item.MemoryStream.Split('§');
                                    if (streamTypes.Length > 0)
                                    {
                                        for (int i = 0; i < streamTypes.Length; i++)
                                        {
                                            // A truly empty segment, such as the one after a
                                            // trailing §, is skipped without a report, while a
                                            // whitespace-only one is reported as having no labels.
                                            if (item.MemoryStream != null && streamTypes[i] != string.Empty)
                                            {
                                                if (streamTypes[i].Trim() != "")
                                                {
                                                    // Compared with the exact text True after trimming,
                                                    // so a lowercase true takes the SavePdf path.
                                                    if (item.IsThermal.Trim() == "True")
                                                        for (int j = 0; j < QuantityCopy; j++)
                                                        {
                                                            // FetchMemoryStream has already split on §, so
                                                            // SavePdfThermalPrinter receives a single item each
                                                            // pass.
                                                            SavePdfThermalPrinter(streamTypes[i]);
                                                        }
                                                    else
                                                        for (int j = 0; j < QuantityCopy; j++)
                                                        {
                                                            // Decoded again on every copy, and each copy runs
                                                            // the full save, split and print sequence.
                                                            MemoryStreamBytes = Convert.FromBase64String(streamTypes[i]);
                                                            SavePdf(MemoryStreamBytes);
                                                        }
                                                }
                                                else
                                                {
                                                    UpdateSuccessErrorStatus(Id, printJobId, "There is no labels to Print", "Success");
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        UpdateSuccessErrorStatus(Id, printJobId, "There is no labels to Print", "Success");
                                    }
                                }
                                else
                                {
                                    UpdateSuccessErrorStatus(Id, printJobId, "There is no labels to Print", "Success");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("FetchMemoryStream()", ex.Message);
            }
        }

        /// <summary>
        /// Prints raw printer-language jobs: every §-separated base64 segment is decoded as ASCII
        /// text, written to a .epl file under Temp and passed to EPLPrinting.EplPrinting with the
        /// current Printers_Name. Only the last segment's result decides the status report.
        /// </summary>
        public void SaveEplThermalPrinter(string strResponse)
        {
            try
            {
                string[] items = strResponse.Split('§');
                bool isSuccess = false;
                string filename = string.Empty;
                for (int i = 0; i < items.Length; i++)
                {
                    byte[] MemoryStreamBytes = Convert.FromBase64String(items[i]);
                    if (!Directory.Exists(path + "\\Temp"))
                        Directory.CreateDirectory(path + "\\Temp");

                    // Timestamp name down to the millisecond,
                    // day_month_year_hour_minute_second_millisecond without zero padding.
                    filename = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Millisecond;
                    string content = Encoding.ASCII.GetString(MemoryStreamBytes);
                    // Write the string to a file.
                    StreamWriter file = new StreamWriter(path + "\\Temp\\" + filename + ".epl");
                    file.Write(content);
                    file.Flush();
                    file.Close();

                    EPLPrinting eplPrint = new EPLPrinting();
                    isSuccess = eplPrint.EplPrinting(Printers_Name.Trim(), path + "\\Temp\\" + filename + ".epl");
                }
                if (isSuccess)
                {
                    UpdateSuccessErrorStatus(Id, printJobId, "Successfully sent to the Printer:" + Uri.EscapeDataString(Printers_Name) + " from Machine:" + Uri.EscapeDataString(Environment.MachineName), "Success");
                }
                else
                {
                    ShowLog("There is a problem while connecting to your printer " + Printers_Name);
                    UpdateSuccessErrorStatus(Id, printJobId, "There is a problem while connecting to your printer " + Uri.EscapeDataString(Printers_Name), string.Empty);
                }
                PrintSuccessError = -1;
                File.Delete(path + "\\Temp\\" + filename + ".epl");
            }
            catch (Exception ex)
            {
                WriteLogFile("SaveEplThermalPrinter()", ex.Message);
            }
        }

        /// <summary>
        /// Prints one PDF segment through PrintDocument. The bytes become a timestamped PDF, split
        /// into one file per page, and each page is rendered at twice its pixel size and saved as a
        /// PNG. Every PNG is then printed by PrintLabels with Label_path pointing at it.
        /// </summary>
        public void SavePdf(byte[] bytes)
        {
            try
            {
                if (!Directory.Exists(path + "\\Temp"))
                    Directory.CreateDirectory(path + "\\Temp");

                string filename = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Millisecond;
                using (FileStream file = new FileStream(path + "\\Temp\\" + filename + ".pdf", FileMode.Create))
                {
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();
                }

                if (!Directory.Exists(path + "\\Temp\\TempImage" + filename))
                    Directory.CreateDirectory(path + "\\Temp\\TempImage" + filename);

                PdfDocument SplitDoc = new PdfDocument();
                SplitDoc.LoadFromFile(path + "\\Temp\\" + filename + ".pdf");
                // The page files go into the per-job folder, which the loop below enumerates as
                // *.pdf.
                SplitDoc.Split(path + "\\Temp\\TempImage" + filename + "\\" + filename + ".pdf");

                DirectoryInfo info = new DirectoryInfo(path + "\\Temp\\TempImage" + filename);
                int idx = 0;
                foreach (var fileInfo in info.GetFiles("*.pdf"))
                {
                    PdfDocument doc = new PdfDocument();
                    doc.LoadFromFile(path + "\\Temp\\TempImage" + filename + "\\" + fileInfo.Name);

                    // Page 0 of each one-page file is rendered twice; only the bitmap version
                    // feeds the enlarged image.
                    Image image = doc.SaveAsImage(0);
                    Image image1 = doc.SaveAsImage(0, PdfImageType.Bitmap);
                    // The target is twice as wide and high, and ScaleTransform(2, 2) stretches the
                    // source onto it, so a 400 × 600 page image becomes an 800 × 1200 PNG.
                    Image img = new Bitmap(image1.Size.Width * 2, image1.Size.Height * 2);
                    using (Graphics gr = Graphics.FromImage(img))
                    {
                        gr.ScaleTransform(2, 2); // Scaling by factor of 2
                        gr.DrawImage(image1, new Rectangle(new Point(0, 0), image1.Size), new Rectangle(new Point(0, 0), image1.Size), GraphicsUnit.Pixel);
                    }
                    using (FileStream imageFile = File.Create(path + "\\Temp\\TempImage" + filename + "\\" + filename + idx + ".png"))
                        img.Save(imageFile, System.Drawing.Imaging.ImageFormat.Png);
                    image.Dispose();
                    image1.Dispose();
                    img.Dispose();
                    idx++;
                }

                // PNGs are listed only after the render loop, so every page exists before printing
                // starts.
                foreach (var fileInfo in info.GetFiles("*.png"))
                {
                    Label_path = path + "\\Temp\\TempImage" + filename + "\\" + fileInfo.Name;
                    // Printing....
                    PrintLabels();
                }

                // Only the last PrintLabels call counts: 1 reports a missing printer, 2 success,
                // and anything else, such as -1 from an offline printer or no pages at all,
                // reports the printer as offline.
                if (PrintSuccessError == 1)
                {
                    ShowLog("Error: cannot find the default printer.");
                    UpdateSuccessErrorStatus(Id, printJobId, "Error: cannot find the default printer.", "Error");
                }
                else if (PrintSuccessError == 2)
                {
                    UpdateSuccessErrorStatus(Id, printJobId, "Successfully sent print request to printer["+ Uri.EscapeDataString(Printers_Name) + "], connected to computer["+ Uri.EscapeDataString(Environment.MachineName) + "]", "Success");
                }
                else
                {
                    ShowLog("Error: Your printer " + Printers_Name + " is in offline.");
                    UpdateSuccessErrorStatus(Id, printJobId, "Error: Your printer "+ Uri.EscapeDataString(Printers_Name) + " is in offline.", string.Empty);
                }
                // Reset so the next job starts from -1; then the page folder and the PDF are
                // removed.
                PrintSuccessError = -1;
                Directory.Delete(path + "\\Temp\\TempImage" + filename, true);
                File.Delete(path + "\\Temp\\" + filename + ".pdf");
            }
            catch (Exception ex)
            {
                WriteLogFile("SavePdf()", ex.Message);
            }
        }

        /// <summary>
        /// Prints the PNG at Label_path on Printers_Name and stores the outcome in
        /// PrintSuccessError instead of returning it. An InvalidPrinterException is reported
        /// straight to the tray and the server.
        /// </summary>
        private void PrintLabels()
        {
            try
            {
                PrintDocument printDoc = new PrintDocument();
                printDoc.PrinterSettings.PrinterName = Printers_Name.Trim();
                // IsValid is false when no installed printer carries that name.
                if (!printDoc.PrinterSettings.IsValid)
                {
                    PrintSuccessError = 1;
                }
                else
                {
                    if (IsPrinterOnline(printDoc.PrinterSettings.PrinterName))
                    {
                        float width = Convert.ToSingle(labelWidth);

                        // A label width of exactly 11 inches switches to landscape; every other
                        // width prints portrait.
                        if (width == 11)
                            printDoc.DefaultPageSettings.Landscape = true;
                        else
                            printDoc.DefaultPageSettings.Landscape = false;
                        // printDoc_PrintPage draws the image when Print runs; it never sets
                        // HasMorePages, so each call prints one page.
                        printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
                        printDoc.PrinterSettings.PrintFileName = Label_path;
                        printDoc.Print();
                        PrintSuccessError = 2;
                    }
                    else
                    {
                        PrintSuccessError = -1;
                    }
                }
            }
            catch (InvalidPrinterException ex)
            {
                ShowLog(ex.Message);
                UpdateSuccessErrorStatus(Id, printJobId, ex.Message, string.Empty);
            }
            catch (Exception ex)
            {
                WriteLogFile("PrintLabels()", ex.Message);
            }
        }

        /// <summary>
        /// Draws the current label image. With labelWidth 0 it stretches the image over the whole
        /// sheet. Otherwise it works in inches and draws at the top-left corner at labelWidth ×
        /// labelheight, so a 4 × 6 job prints a 4 in by 6 in image.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs ev)
        {
            try
            {
                float x = 0;
                float y = 0;
                float width = (float)labelWidth;// Label Width
                float height = (float)labelheight;// Label height
                FileStream imageFile = File.OpenRead(Label_path);
                Image img = Image.FromStream(imageFile);
                if (width == 0)
                {
                    // Page bounds are shifted back by the hard margins because the graphics origin
                    // sits at the printable area, so the rectangle starts at the paper edge; the
                    // white fill covers the sheet before drawing.
                    Rectangle m = new Rectangle(ev.PageBounds.Left - (int)ev.PageSettings.HardMarginX, ev.PageBounds.Top - (int)ev.PageSettings.HardMarginY, ev.PageBounds.Width, ev.PageBounds.Height);
                    ev.Graphics.FillRectangle(Brushes.White, m);
                    ev.Graphics.DrawImage(img, m);
                }
                else
                {
                    // Draw....and Print
                    ev.Graphics.PageUnit = GraphicsUnit.Inch;
                    // With PageUnit in inches, position and size are all in inches.
                    ev.Graphics.DrawImage(img, x, y, width, height);
                }
                img.Dispose();
                imageFile.Dispose();
            }
            catch (Exception ex)
            {
                WriteLogFile("PrintPage()", ex.Message);
            }
        }

        /// <summary>
        /// Looks up the printer in WMI Win32_Printer by name, ignoring case and surrounding spaces.
        /// Returns false only when the matching entry has WorkOffline set or the query fails; a
        /// name that matches no entry counts as online.
        /// </summary>
        public bool IsPrinterOnline(string printerName)
        {
            try
            {
                ManagementScope scope = new ManagementScope(@"\root\cimv2");
                scope.Connect();

                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Printer");
                string strPrinterName = string.Empty;
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    strPrinterName = queryObj["Name"].ToString().ToLower();
                    if (strPrinterName.Trim() == printerName.ToLower().Trim())
                    {
                        if (queryObj["WorkOffline"].ToString().ToLower().Equals("true"))
                        {
                            // printer is offline by user
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // "Unable to check if printer is available or not. Maybe the WMI service is not running."
                WriteLogFile("IsPrinterOnline()", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reports a job outcome for Id and PrintJobId without reading the reply. message and
        /// DetailedLog are appended to the query string as given, which is why callers escape
        /// printer and machine names themselves; DetailedLog carries Success, Error or an empty
        /// string.
        /// </summary>
        private void UpdateSuccessErrorStatus(string Id, string PrintJobId, string message, string DetailedLog)
        {
            try
            {
                string Url = OSOConnectionURL + "Printer/UpdatePrintSuccessError/?UserId=" + userId + "&CompanyId=" + CompanyId + "&printJobId=" + PrintJobId + "&Id=" + Id + "&message=" + message + "&DetailedLog=" + DetailedLog;
                HTTPwebrequestProcess(Url);
            }
            catch (Exception ex)
            {
                WriteLogFile("HTTPwebrequestProcess()", ex.Message);
            }
        }

        /// <summary>
        /// Loads an image file and converts it to an EPL GW graphic placed at top and left,
        /// releasing the bitmap and stream afterwards.
        /// </summary>
        public static string SendImageToPrinter(int top, int left, string source)
        {
            FileStream imageFile = File.OpenRead(source);
            Bitmap bitmap = (Bitmap)Image.FromStream(imageFile);
            string result = SendImageToPrinter(top, left, bitmap);
            bitmap.Dispose();
            imageFile.Dispose();
            return result;
        }

        /// <summary>
        /// Builds the GW command: header GWtop,left,bytesPerRow,rows, then one bit per pixel, row
        /// by row. For a 203-pixel-wide image bytesPerRow is ceil(203 / 8) = 26, so each row
        /// carries 208 bits and the last 5 are padding.
        /// </summary>
        static string SendImageToPrinter(int top, int left, Bitmap bitmap)
        {
            using (MemoryStream imageStream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(imageStream, Encoding.ASCII))
                {
                    int widthBytes = (int)Math.Ceiling(((double)bitmap.Width) / 8);
                    writer.Write(Encoding.ASCII.GetBytes(string.Format("GW{0},{1},{2},{3},", top, left, widthBytes, bitmap.Height)));

                    int widthPixels = widthBytes * 8;

                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        int x = 0;
                        while (x < widthPixels)
                        {
                            byte newByte = 0;
                            for (int bit = 0; bit < 8; bit++, x++)
                            {
                                int newBit = 1;
                                if (x < bitmap.Width)
                                {
                                    Color pixel = bitmap.GetPixel(x, y);
                                    // Weighted luminance 0.3R + 0.59G + 0.11B: (200, 200, 200)
                                    // gives 200 and becomes 1, while (100, 150, 50) gives 30 +
                                    // 88.5 + 5.5 = 124 and becomes 0. Padding bits past the width
                                    // stay 1, the same as light pixels.
                                    int luminance = (int)((0.3 * pixel.R) + (0.59 * pixel.G) + (0.11 * pixel.B));
                                    newBit = luminance > 127 ? 1 : 0;
                                }
                                // Bit 0 lands in the highest bit, so the leftmost of each eight
                                // pixels comes first in the byte.
                                newByte |= (byte)(newBit << (7 - bit));
                            }
                            writer.Write(newByte);
                        }
                    }
                    // BinaryWriter with ASCII encoding writes this char as a single byte, ending
                    // the command.
                    writer.Write('\n');
                    writer.Flush();
                    imageStream.Position = 0;
                    // Code page 1252 turns the raw bytes into a string, so the graphic can be
                    // concatenated with the text commands in SavePdfThermalPrinter.
                    return Encoding.GetEncoding(1252).GetString(imageStream.ToArray());
                }
            }
        }

        #endregion     
       /// <summary>
       /// Toggles between the ● mask and '\0', which shows the password as typed.
       /// </summary>
       private void btnShowPassword_Click(object sender, EventArgs e)
        {
            if (txtpassword.PasswordChar == '●')
            {
                txtpassword.PasswordChar = '\0';
            }
            else
            {
                txtpassword.PasswordChar = '●';
            }
        }

        private void btnClearEmail_Click(object sender, EventArgs e)
        {
            txtEmail.Text = "";
        }
        /// <summary>
        /// Prints PDF labels on an EPL printer. Each §-separated base64 item is saved as a PDF,
        /// split into pages and rendered to double-size PNGs as in SavePdf. Each PNG becomes a GW
        /// graphic, and P1 follows before EPLPrinting.SendStringToPrinter sends the string to
        /// Printers_Name. Temporary files go after each item, and one status report follows the
        /// loop based on the last item's result.
        /// </summary>
        public void SavePdfThermalPrinter(string strResponse)
        {
            try
            {
                string[] items = strResponse.Split('§');
                bool isSuccess = false;
                string filename = string.Empty;
                for (int i = 0; i < items.Length; i++)
                {
                    byte[] MemoryStreamBytes = Convert.FromBase64String(items[i]);
                    if (!Directory.Exists(path + "\\Temp"))
                        Directory.CreateDirectory(path + "\\Temp");

                    filename = DateTime.Now.Day + "_" + DateTime.Now.Month + "_" + DateTime.Now.Year + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second + "_" + DateTime.Now.Millisecond;


                    using (FileStream file = new FileStream(path + "\\Temp\\" + filename + ".pdf", FileMode.Create))
                    {
                        file.Write(MemoryStreamBytes, 0, MemoryStreamBytes.Length);
                        file.Close();
                    }
                    if (!Directory.Exists(path + "\\Temp\\TempImage" + filename))
                        Directory.CreateDirectory(path + "\\Temp\\TempImage" + filename);

                    PdfDocument SplitDoc = new PdfDocument();
                    SplitDoc.LoadFromFile(path + "\\Temp\\" + filename + ".pdf");
                    SplitDoc.Split(path + "\\Temp\\TempImage" + filename + "\\" + filename + ".pdf");

                    DirectoryInfo Info = new DirectoryInfo(path + "\\Temp\\TempImage" + filename);

                    int idx = 0;
                    foreach (var fileInfo in Info.GetFiles("*.pdf"))
                    {
                        PdfDocument doc = new PdfDocument();
                        doc.LoadFromFile(path + "\\Temp\\TempImage" + filename + "\\" + fileInfo.Name);

                        Image image = doc.SaveAsImage(0);

                        Image image1 = doc.SaveAsImage(0, PdfImageType.Bitmap);
                        Image img = new Bitmap(image1.Size.Width * 2, image1.Size.Height * 2);
                        using (Graphics gr = Graphics.FromImage(img))
                        {
                            gr.ScaleTransform(2, 2); // Scaling by factor of 2
                            gr.DrawImage(image1, new Rectangle(new Point(0, 0), image1.Size), new Rectangle(new Point(0, 0), image1.Size), GraphicsUnit.Pixel);
                        }
                        using (FileStream imageFile = File.Create(path + "\\Temp\\TempImage" + filename + "\\" + filename + idx + ".png"))
                            img.Save(imageFile, System.Drawing.Imaging.ImageFormat.Png);
                        image.Dispose();
                        image1.Dispose();
                        img.Dispose();
                        idx++;
                    }


                    string EPLString = string.Empty;
                    foreach (var fileInfo in Info.GetFiles("*.png"))
                    {
                        Label_path = path + "\\Temp\\TempImage" + filename + "\\" + fileInfo.Name;
                        // Every page's graphic uses the same 20, 20 offset, and all of them share
                        // the single P1 appended below.
                        EPLString = EPLString + SendImageToPrinter(20, 20, Label_path);
                    }
                    // P1 prints the buffered label once; further copies come from
                    // FetchMemoryStream calling this method QuantityCopy times.
                    EPLString = EPLString + "P1\n";
                    EPLPrinting eplPrint = new EPLPrinting();
                    // The bool from SendStringToPrinter decides which status is reported after the
                    // loop.
                    isSuccess = eplPrint.SendStringToPrinter(Printers_Name.Trim(), EPLString);
                    PrintSuccessError = -1;
                    Directory.Delete(path + "\\Temp\\TempImage" + filename, true);
                    File.Delete(path + "\\Temp\\" + filename + ".pdf");


                }
                if (isSuccess)
                {
                    UpdateSuccessErrorStatus(Id, printJobId, "Successfully sent to the Printer:" + Uri.EscapeDataString(Printers_Name) + " from Machine:" + Uri.EscapeDataString(Environment.MachineName), "Success");
                }
                else
                {
                    ShowLog("There is a problem while connecting to your printer " + Printers_Name);
                    UpdateSuccessErrorStatus(Id, printJobId, "There is a problem while connecting to your printer " + Uri.EscapeDataString(Printers_Name), string.Empty);
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("SavePdfThermalPrinter()", ex.Message);
            }
        }
    }
}

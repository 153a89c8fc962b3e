using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using ZallaNix.Model;

namespace ZallaNix.Tests
{
    /// <summary>Sign-in, companies, Settings, tray and watchdog against the print service stand-in.</summary>
    public class ServiceTests : ServiceFixture
    {
        /// <summary>
        /// Rows cover an unknown email, a wrong password, an account not yet activated, and right
        /// credentials for a company never marked paid; none of them may leave bindetail.xml
        /// behind.
        /// </summary>
        [Theory]
        [InlineData("nobody@example.com", "secret1", "Invalid Email and Password")]
        [InlineData("one@example.com", "wrong", "Invalid Email and Password")]
        [InlineData("new@example.com", "secret3", "Account has not been activated")]
        [InlineData("one@example.com", "secret1", "Please Subscribe and try again")]
        public void SignInAnswersShowTheirMessage(string email, string password, string expected)
        {
            SignIn(email, password);
            Assert.Equal(expected, Ui.AnswerMessage());
            Assert.False(File.Exists(SavedFile("bindetail.xml")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OneCompanySavesCredentialsRegistersPrintersAndOpensSettings(bool remember)
        {
            server.MarkPaid(11);
            SignIn("one@example.com", "secret1", remember);
            Assert.Equal("Connected", CloseSettings());

            // The registration record ends with the client's hub connection id, so matching it
            // shows the printers were registered over the live connection.
            string connectionId = Ui.Field<string>(login, "strConnectionId");
            Assert.False(string.IsNullOrEmpty(connectionId));
            Assert.Contains(server.Records, r => r.StartsWith("printers 1/11 on " + Environment.MachineName) && r.EndsWith("connection " + connectionId + ")"));
            Assert.True(File.Exists(SavedFile("bindetail.xml")));
            // bindetail.xml is saved either way; ReminDetial.xml only when the remember box is
            // checked.
            Assert.Equal(remember, File.Exists(SavedFile("ReminDetial.xml")));
            WaitForWatchdog();
            // Once the watchdog runs the window hides and the client lives on in the tray with
            // just these two menu items.
            Assert.False(Ui.Run(() => login.Visible));
            Assert.Equal(new[] { "Settings", "Exit" }, Ui.Run(() => Ui.Field<NotifyIcon>(login, "notifyIcon").ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray()));
        }

        [Fact]
        public void TwoCompaniesShowTheListAndChoosingOneSignsIn()
        {
            server.MarkPaid(22);
            SignIn("two@example.com", "secret2");
            ListBox list = Ui.Field<ListBox>(login, "lstCompanies");
            // Polls until the company panel is up and both companies are listed.
            Ui.WaitUntil(() => Ui.Run(() => Ui.Field<Panel>(login, "pnlCompany").Visible && list.Items.Count == 2));
            Assert.Equal(new[] { "North Depot", "South Depot" }, Ui.Run(() => list.Items.Cast<string>().ToArray()));

            // Selecting a list entry signs in with that company; only the second one was marked
            // paid, so the first ends in the subscribe message and the second in Settings.
            Ui.Post(() => list.SelectedIndex = 0);
            Assert.Equal("Please Subscribe and try again", Ui.AnswerMessage());
            Ui.Post(() => list.SelectedIndex = 1);
            Assert.Equal("Connected", CloseSettings());
            Assert.Contains(server.Records, r => r.StartsWith("printers 2/22 on "));
        }

        [Fact]
        public void SignOutGoesBackToTheSignInPanel()
        {
            server.MarkPaid(21);
            SignIn("two@example.com", "secret2");
            Ui.WaitUntil(() => Ui.Run(() => Ui.Field<Panel>(login, "pnlCompany").Visible));
            // Answering Yes must bring back the sign-in panel and remove the saved sign-in.
            Ui.Post(() => Ui.Field<Button>(login, "btnSignOut").PerformClick());
            Assert.Equal("Are you sure, do you want to sign out", Ui.AnswerMessage(DialogResult.Yes));
            Ui.WaitUntil(() => Ui.Run(() => Ui.Field<Panel>(login, "Logopanel").Visible));
            Assert.False(Ui.Run(() => Ui.Field<Panel>(login, "pnlCompany").Visible));
            Assert.False(File.Exists(SavedFile("bindetail.xml")));
        }

        [Fact]
        public void AnotherMachineKeepsTheCompany()
        {
            server.MarkPaid(11);
            // Registering company 11's printers from OTHER-PC first makes the later sign-in from
            // this machine refused.
            PrinterDetails other = new PrinterDetails { UserId = 1, CompanyID = 11, Machinename = "OTHER-PC", PrinterNames = "Office" };
            login = Ui.NewLogin(folder);
            // The window is created before SignIn, which then reuses it.
            Assert.Equal("10", login.InsertPrinterList(server.BaseUrl + "api/InsertPrinterDetails/", other));
            SignIn("one@example.com", "secret1");
            Assert.Equal("Already logged in with another machine disconnect and try again", Ui.AnswerMessage());
        }

        [Fact]
        public void SavedSignInSignsInByItselfAtStart()
        {
            server.MarkPaid(11);
            // With bindetail.xml present the window signs in by itself when shown, so no SignIn
            // call is made and Settings opens.
            Ui.SaveCredentials(folder, "bindetail.xml", "one@example.com", "secret1");
            login = Ui.NewLogin(folder);
            Assert.Equal("Connected", CloseSettings());
            Assert.Contains(server.Records, r => r.StartsWith("printers 1/11 "));
        }

        [Fact]
        public void SettingsShowsStatusAndUpdatesPrinters()
        {
            SignedInAsOne();
            Ui.Run(() => login.SettingApp_Click(null, EventArgs.Empty));
            Form settings = Ui.WaitForForm("Settings");
            Assert.Equal("Connected", Ui.Run(() => Ui.Field<Label>(settings, "lblStatus").Text));
            int registered = server.Records.Count(r => r.StartsWith("printers 1/11 "));
            Ui.Post(() => Ui.Field<Button>(settings, "btnUpdatePrinters").PerformClick());
            Assert.Equal("Printers updated successfully", Ui.AnswerMessage());
            // Each Update Printers click sends exactly one more registration for the company.
            Assert.Equal(registered + 1, server.Records.Count(r => r.StartsWith("printers 1/11 ")));
            Ui.Run(() => settings.Close());

            // What Deactivate does before Application.Restart, which would restart the test host.
            Ui.Run(() => login.DeactivateUtility("1", "11", server.BaseUrl));
            Assert.Equal("0", Ui.Run(() => login.SettingonLoad("1", "11", server.BaseUrl)));
            // Deactivation also removes the saved sign-in, so the next start doesn't sign in by
            // itself.
            Assert.False(File.Exists(SavedFile("bindetail.xml")));
        }

        [Fact]
        public void WatchdogReconnectsOnlyWhenTheServiceLostTheClient()
        {
            SignedInAsOne();
            // Forty watchdog rounds run off the UI thread while the service still holds the
            // client; none may ask to reconnect, and the 60-second bound turns a hang into a
            // failure.
            Task rounds = Task.Run(() =>
            {
                for (int round = 0; round < 40; round++)
                    Ui.Call(login, "OnTimedEvent", null, null);
            });
            Assert.True(rounds.Wait(60000));
            Assert.DoesNotContain(server.Requests, r => r.StartsWith("/api/ReconnectSignalRConnection/"));

            // The service drops client 1/11, so the next round must reconnect exactly once,
            // sending the connection id as the path's last segment.
            Ui.Run(() => login.HTTPwebrequestProcess(server.BaseUrl + "api/DisconnectClient/1/11"));
            Ui.Call(login, "OnTimedEvent", null, null);
            string reconnect = server.Requests.Single(r => r.StartsWith("/api/ReconnectSignalRConnection/1/11/"));
            // The id sent must be the one Login holds after the reconnect.
            Assert.Equal(Ui.Field<string>(login, "strConnectionId"), reconnect.Split('/').Last());
        }

        [Fact]
        public void CaughtErrorReachesTheServiceLog()
        {
            login = Ui.NewLogin(folder);
            // A 404 is caught and logged to the service under the method name followed by the URL.
            Ui.Run(() => login.HTTPwebrequestProcess(server.BaseUrl + "api/Missing"));
            Assert.Contains(server.Records, r => r.StartsWith("log HTTPwebrequestProcess()" + server.BaseUrl + "api/Missing: ") && r.Contains("404"));

            // With the service gone the error can't be logged either: the request still returns.
            server.Dispose();
            // Run on a worker thread and bounded at 30 seconds, so a hang fails the test rather
            // than blocking the UI thread; a failed request returns "".
            Task<string> request = Task.Run(() => login.HTTPwebrequestProcess(server.BaseUrl + "api/Missing"));
            Assert.True(request.Wait(30000));
            Assert.Equal("", request.Result);
        }

        [Fact]
        public void TrayExitTellsTheServiceAndForgetsTheSignIn()
        {
            SignedInAsOne();
            // Exit ends the UI thread's message loop, so Running turns false; the next Ui call
            // starts a new UI thread.
            Ui.Run(() => login.ExitApp_Click(null, EventArgs.Empty));
            Ui.WaitUntil(() => !Ui.Running);
            Assert.Contains("/api/DisconnectClient/1/11", server.Requests);
            Assert.False(File.Exists(SavedFile("bindetail.xml")));
            // Cleared so Dispose doesn't try to close a window whose UI thread has already ended.
            login = null;
        }
    }
}

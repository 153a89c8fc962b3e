/*
 * Base for the tests that need the print service: each test instance (xUnit builds one per test
 * and disposes it afterwards) starts a PrintServer on port 64551 over the accounts.json beside the
 * test binaries, and Dispose closes any Login the test left before stopping the server. SignIn
 * drives the window's private controls, CloseSettings and WaitForWatchdog wait for the steps a
 * successful sign-in takes next, and SignedInAsOne chains them: mark company 11 paid, sign in,
 * expect "Connected" in Settings, then wait for the watchdog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MetroFramework.Controls;
using PrintService;
using Xunit;

namespace ZallaNix.Tests
{
    /// <summary>The print service stand-in hosted by the test, on the port tests/App.config names.</summary>
    public abstract class ServiceFixture : IDisposable
    {
        protected readonly PrintServer server;
        /// <summary>
        /// Each test gets its own data folder, so credential files one test saves can't change how
        /// the next one starts.
        /// </summary>
        protected readonly string folder = Ui.NewFolder();
        protected Login login;

        protected ServiceFixture()
        {
            // The port must match the one tests/App.config names for the client.
            server = new PrintServer(64551, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json"), null);
            server.Start();
        }

        public void Dispose()
        {
            // A test whose window is already gone sets login to null to skip this.
            if (login != null)
                Ui.Close(login);
            server.Dispose();
        }

        protected string SavedFile(string name)
        {
            // The client keeps its saved files under its data folder's Temp\TempData, the same
            // place Ui.SaveCredentials writes.
            return Path.Combine(folder, "Temp", "TempData", name);
        }

        protected void SignIn(string email, string password, bool remember = true)
        {
            // Reuses a window the test already created, so one made earlier keeps the state it was
            // given.
            login = login ?? Ui.NewLogin(folder);
            Ui.Run(() =>
            {
                Ui.Field<MetroTextBox>(login, "txtEmail").Text = email;
                Ui.Field<MetroTextBox>(login, "txtpassword").Text = password;
                Ui.Field<CheckBox>(login, "Remindme").Checked = remember;
            });
            // Posted, since the click ends in a MessageBox or in Settings shown modally, either of
            // which keeps the UI thread busy.
            Ui.Post(() => Ui.Field<Button>(login, "btnlogin").PerformClick());
        }

        /// <summary>Waits for the Settings window, returns its status and closes it.</summary>
        protected string CloseSettings()
        {
            Form settings = Ui.WaitForForm("Settings");
            // DoEvents first runs messages already queued on the UI thread, so the label is read
            // after any pending update.
            string status = Ui.Run(() => { Application.DoEvents(); return Ui.Field<Label>(settings, "lblStatus").Text; });
            Ui.Run(() => settings.Close());
            return status;
        }

        /// <summary>Waits for the sign-in to finish after Settings closed: tray menu, then watchdog.</summary>
        protected void WaitForWatchdog()
        {
            // The flag is read through reflection off the UI thread, without Run.
            Ui.WaitUntil(() => Ui.Field<bool>(login, "isTimerStarted"));
        }

        protected void SignedInAsOne()
        {
            // Without this the sign-in ends in "Please Subscribe and try again" instead of opening
            // Settings.
            server.MarkPaid(11);
            SignIn("one@example.com", "secret1");
            Assert.Equal("Connected", CloseSettings());
            WaitForWatchdog();
        }
    }
}

/*
 * Drives the Login window on the harness's UI thread with no print service behind it, checking the
 * images and icons it loads, the message each empty or malformed sign-in shows, remembered
 * credentials filling the fields, and the window's buttons and Enter keys. Each test builds a
 * Login over a fresh data folder with Ui.NewLogin, reaches its private controls by field name
 * through reflection, and closes it at the end. Any action that opens a MessageBox is posted
 * rather than invoked, because the modal box holds the UI thread until Ui.AnswerMessage, polling
 * from the test thread, answers it.
 */
using System.Windows.Forms;
using MetroFramework.Controls;
using Xunit;

namespace ZallaNix.Tests
{
    public class LoginTests
    {
        [Fact]
        public void StartShowsSignInWindowWithItsResources()
        {
            Login login = Ui.NewLogin(Ui.NewFolder());
            // NewLogin only posts Show, but this Run is queued behind that post on the same UI
            // thread, so Visible is read after Show has run.
            Assert.True(Ui.Run(() => login.Visible));
            Assert.NotNull(Ui.Field<PictureBox>(login, "Logopicture").Image);
            Assert.NotNull(Ui.Field<PictureBox>(login, "logopictureBox").Image);
            Assert.NotNull(Ui.Field<NotifyIcon>(login, "notifyIcon").Icon);
            Assert.NotNull(login.Icon);
            Ui.Close(login);
        }

        /// <summary>
        /// The last row leaves both fields empty and expects the combined message rather than the
        /// email one, so the checks look at both fields before either alone.
        /// </summary>
        [Theory]
        [InlineData("", "secret", "Please enter the email")]
        [InlineData("not-an-email", "secret", "Please enter the valid email address")]
        [InlineData("ann@example.com", "", "Please enter the password")]
        [InlineData("", "", "Please enter username and password")]
        public void SignInChecksShowTheirMessage(string email, string password, string expected)
        {
            Login login = Ui.NewLogin(Ui.NewFolder());
            Ui.Run(() =>
            {
                Ui.Field<MetroTextBox>(login, "txtEmail").Text = email;
                Ui.Field<MetroTextBox>(login, "txtpassword").Text = password;
            });
            // Posted, not run: the click opens a MessageBox, and Invoke would not return until the
            // box is answered, which only AnswerMessage on this thread does.
            Ui.Post(() => Ui.Field<Button>(login, "btnlogin").PerformClick());
            Assert.Equal(expected, Ui.AnswerMessage());
            Ui.Close(login);
        }

        [Fact]
        public void RememberedCredentialsFillTheFields()
        {
            string folder = Ui.NewFolder();
            // ReminDetial.xml only fills the fields; a saved bindetail.xml would sign in by itself
            // instead.
            Ui.SaveCredentials(folder, "ReminDetial.xml", "ann@example.com", "secret");

            Login login = Ui.NewLogin(folder);
            // NewLogin only posts Show, so the fields can still be empty when it returns; polling
            // until the email is set keeps the comparisons below from racing the load.
            Ui.WaitUntil(() => Ui.Run(() => Ui.Field<MetroTextBox>(login, "txtEmail").Text) != "");
            Assert.Equal("ann@example.com", Ui.Run(() => Ui.Field<MetroTextBox>(login, "txtEmail").Text));
            Assert.Equal("secret", Ui.Run(() => Ui.Field<MetroTextBox>(login, "txtpassword").Text));
            Ui.Close(login);
        }

        [Fact]
        public void WindowControlsClearToggleAskBeforeClosingAndSignInOnEnter()
        {
            Login login = Ui.NewLogin(Ui.NewFolder());
            // Only the field references are fetched off the UI thread; their properties are read
            // and set inside Run.
            MetroTextBox email = Ui.Field<MetroTextBox>(login, "txtEmail");
            MetroTextBox password = Ui.Field<MetroTextBox>(login, "txtpassword");
            Ui.Run(() =>
            {
                email.Text = "ann@example.com";
                Ui.Field<Button>(login, "btnClearEmail").PerformClick();
                Ui.Field<Button>(login, "btnShowPassword").PerformClick();
            });
            Assert.Equal("", Ui.Run(() => email.Text));
            // One click on btnShowPassword clears PasswordChar to '\0', so the password shows in
            // plain text.
            Assert.Equal('\0', Ui.Run(() => password.PasswordChar));

            Ui.Post(() => Ui.Field<Button>(login, "btnClose").PerformClick());
            // Answering No must keep the application running, which the Visible check confirms.
            Assert.Equal("Are you sure, do you want to close this application?", Ui.AnswerMessage(DialogResult.No));
            Assert.True(Ui.Run(() => login.Visible));

            // Both posts run in order, so the email box has focus before its KeyPress handler is
            // called.
            Ui.Post(() => email.Focus());
            // Enter ('\r') in the email box runs the same checks as the button; the email was
            // cleared above and the password never set, so the combined message appears.
            Ui.Post(() => Ui.Call(login, "txtEmail_KeyPress", email, new KeyPressEventArgs('\r')));
            Assert.Equal("Please enter username and password", Ui.AnswerMessage());

            // No service runs here: the failed sign-in is reported, as the button reports it.
            Ui.Run(() => { email.Text = "ann@example.com"; password.Text = "secret"; });
            // With both fields filled the checks pass and Enter in the password box goes on to the
            // sign-in request itself.
            Ui.Post(() => Ui.Call(login, "txtpassword_KeyPress", password, new KeyPressEventArgs('\r')));
            Assert.Equal("An error occured while connecting to the server. Please login again", Ui.AnswerMessage());
            Ui.Close(login);
        }
    }
}

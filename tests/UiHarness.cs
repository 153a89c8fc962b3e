using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;
using ZallaNix.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZallaNix.Tests
{
    /// <summary>
    /// One UI thread with a message loop for every test, the way Program.Main runs the forms,
    /// and a watcher that answers the modal windows (MessageBox, Settings) the code opens.
    /// </summary>
    public static class Ui
    {
        static Form host;
        static Thread uiThread;

        /// <summary>False once Application.Exit ended the UI thread's message loop.</summary>
        public static bool Running
        {
            get { return uiThread.IsAlive; }
        }

        /// <summary>The UI thread's window; started again after a test's Application.Exit ended it.</summary>
        static Form Host
        {
            get
            {
                if (host == null || !uiThread.IsAlive)
                    host = StartUiThread();
                return host;
            }
        }

        static Form StartUiThread()
        {
            // Each test's Login leaves its hub connection open (Login stops one only when the watchdog
            // replaces it), and each holds one of the two connections per host the framework allows by default.
            ServicePointManager.DefaultConnectionLimit = 32;
            ManualResetEvent ready = new ManualResetEvent(false);
            Form created = null;
            uiThread = new Thread(() =>
            {
                created = new Form();
                IntPtr handle = created.Handle;
                ready.Set();
                Application.Run();
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            ready.WaitOne();
            return created;
        }

        public static T Run<T>(Func<T> work)
        {
            return (T)Host.Invoke(work);
        }

        public static void Run(Action work)
        {
            Host.Invoke(work);
        }

        public static void Post(Action work)
        {
            Host.BeginInvoke(work);
        }

        /// <summary>Waits for a visible window whose type is named typeName and returns it.</summary>
        public static Form WaitForForm(string typeName, int seconds = 30)
        {
            Form found = null;
            WaitUntil(() => (found = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible))) != null, seconds);
            return found;
        }

        public static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    throw new TimeoutException("condition not met");
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for the next MessageBox, answers it and returns its text.</summary>
        public static string AnswerMessage(DialogResult answer = DialogResult.OK, int seconds = 30)
        {
            Form box = WaitForForm("MessageBoxForm", seconds);
            string text = Run(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
            Run(() => { box.DialogResult = answer; });
            return text;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>A Login as Program.Main creates it, its saved files kept in a folder of the test's own.</summary>
        public static Login NewLogin(string dataFolder)
        {
            Login login = Run(() => new Login());
            SetField(login, "path", dataFolder);
            // Posted: a saved sign-in runs from Shown and keeps the UI thread in Settings' ShowDialog.
            Post(() => login.Show());
            return login;
        }

        public static void Close(Form form)
        {
            Run(() => { form.Hide(); form.Dispose(); });
        }

        /// <summary>Saves credentials under folder\Temp\TempData the way LoginProcess saves them.</summary>
        public static void SaveCredentials(string folder, string fileName, string email, string password)
        {
            Directory.CreateDirectory(Path.Combine(folder, "Temp", "TempData"));
            LoginDetails details = new LoginDetails();
            details.Username = Encryption.Encrypt(email, "OSO");
            details.Password = Encryption.Encrypt(password, "OSO");
            using (FileStream file = File.OpenWrite(Path.Combine(folder, "Temp", "TempData", fileName)))
                new XmlSerializer(typeof(LoginDetails)).Serialize(file, details);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zallanix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}

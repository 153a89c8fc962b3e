// Stand-in for WMI (System.Management), which Mono does not implement: answers
// "SELECT * FROM Win32_Printer" from CUPS's queues (lpstat), one object per queue with its "Name",
// and "WorkOffline" True when the queue is disabled.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        /// <summary>
        /// Empty here; System.Management connects to the WMI namespace named by Path and throws if
        /// it can't.
        /// </summary>
        public void Connect()
        {
        }
    }

    public class ManagementObject
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            // An unknown name throws KeyNotFoundException here, where System.Management throws
            // ManagementException.
            get { return properties[propertyName]; }
            internal set { properties[propertyName] = value; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementObject> objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            this.objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            // Any other query is refused here, where System.Management runs any WQL query against
            // WMI.
            if (!query.Trim().Equals("SELECT * FROM Win32_Printer", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only SELECT * FROM Win32_Printer is answered: " + query);
            List<ManagementObject> printers = new List<ManagementObject>();
            ProcessStartInfo info = new ProcessStartInfo("lpstat", "-p");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["LC_ALL"] = "C";
            using (Process lpstat = Process.Start(info))
            {
                string line;
                while ((line = lpstat.StandardOutput.ReadLine()) != null)
                {
                    // printer Office is idle.  enabled since ...   |   printer Label disabled since ...
                    string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length < 3 || words[0] != "printer")
                        continue;
                    ManagementObject printer = new ManagementObject();
                    printer["Name"] = words[1];
                    printer["WorkOffline"] = words[2] == "disabled";
                    printers.Add(printer);
                }
                lpstat.WaitForExit();
            }
            return new ManagementObjectCollection(printers);
        }
    }
}

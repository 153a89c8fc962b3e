// Stand-in for the print service the client talks to: its web API routes, answered from an accounts
// data file, and its SignalR 2 hub (SignalRHub.cs). Every request and recorded line goes to the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZallaNix.Model;

namespace PrintService
{
    public class PrintServer : IDisposable
    {
        class Registration
        {
            public PrinterDetails Printers;
            public string ConnectionId;
        }

        readonly HttpListener listener = new HttpListener();
        readonly JArray users;
        readonly TextWriter log;
        readonly HashSet<int> paidCompanies = new HashSet<int>();
        readonly Dictionary<string, Registration> registrations = new Dictionary<string, Registration>();
        readonly List<PrintOutputStream> pendingJobs = new List<PrintOutputStream>();
        readonly Dictionary<string, string> jobOwners = new Dictionary<string, string>();
        readonly SignalRHub hub;
        int lastJobId;

        /// <summary>Every recorded print status and log line, in order.</summary>
        public readonly List<string> Records = new List<string>();

        /// <summary>Every request's path and query, in order.</summary>
        public readonly List<string> Requests = new List<string>();

        public PrintServer(int port, string accountsFile, TextWriter log)
        {
            BaseUrl = "http://localhost:" + port + "/";
            users = (JArray)JObject.Parse(File.ReadAllText(accountsFile))["Users"];
            this.log = log;
            hub = new SignalRHub(Write);
            listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; private set; }

        /// <summary>The purchase check: only a test's own call marks a company paid.</summary>
        public void MarkPaid(int companyId)
        {
            lock (paidCompanies) paidCompanies.Add(companyId);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Dispose()
        {
            hub.Dispose();
            listener.Close();
        }

        void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                string url = context.Request.Url.PathAndQuery;
                lock (Requests) Requests.Add(url);
                Write(context.Request.HttpMethod + " " + url);
                if (context.Request.Url.AbsolutePath.StartsWith("/signalr/", StringComparison.OrdinalIgnoreCase))
                {
                    hub.Handle(context);
                    return;
                }
                string answer = Route(context.Request);
                if (answer == null)
                    context.Response.StatusCode = 404;
                else
                    Reply(context.Response, answer);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Write("error: " + ex);
                context.Response.StatusCode = 500;
                context.Response.Close();
            }
        }

        internal static void Reply(HttpListenerResponse response, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        string Route(HttpListenerRequest request)
        {
            string[] parts = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string route = parts[0] + "/" + (parts.Length > 1 ? parts[1] : "");
            var query = request.QueryString;
            switch (route.ToLowerInvariant())
            {
                case "api/loginvalidate":
                    return LoginValidate(parts[2], parts[3]);
                case "api/fecthcompanydetails":
                    return CompanyDetails(int.Parse(parts[2]), int.Parse(parts[3]));
                case "api/insertprinterdetails":
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        return InsertPrinters(JsonConvert.DeserializeObject<PrinterDetails>(reader.ReadToEnd()));
                case "api/disconnectclient":
                case "api/deactivateutility":
                    lock (registrations) registrations.Remove(Key(parts[2], parts[3]));
                    return "1";
                case "api/checkutilityisavailablefromutility":
                    return CheckAvailable(Key(parts[2], parts[3]));
                case "api/reconnectsignalrconnection":
                    lock (registrations) Registered(Key(parts[2], parts[3])).ConnectionId = parts[4];
                    return "1";
                case "printer/getpdfvalues":
                    return PendingJobs(Key(query["UserId"], query["CompanyId"]));
                case "printer/updateprintsuccesserror":
                    Record("status " + query["printJobId"] + ": " + query["message"] + " (" + query["DetailedLog"] + ")");
                    return "1";
                case "printer/loggererror":
                case "home/loggererror":
                    Record("log " + query["message"] + ": " + query["DetailedLog"]);
                    return "1";
                case "printer/queuejob":
                    using (MemoryStream body = new MemoryStream())
                    {
                        request.InputStream.CopyTo(body);
                        return QueueJob(query["UserId"], query["CompanyId"], query["PrinterName"], query["IsThermal"],
                            query["Width"], query["Height"], int.Parse(query["Copies"]), body.ToArray());
                    }
            }
            return null;
        }

        string LoginValidate(string email, string password)
        {
            JObject user = users.Cast<JObject>().FirstOrDefault(u => string.Equals((string)u["Email"], email, StringComparison.OrdinalIgnoreCase));
            if (user == null || (string)user["Password"] != password)
                return Answer("0", null, null, null);
            if (!(bool)user["Activated"])
                return Answer("1", null, null, null);
            JArray companies = (JArray)user["Companies"];
            if (!companies.Any(c => IsPaid((int)c["CompanyID"])))
                return Answer("2", null, null, null);
            JObject answer = JObject.Parse(Answer("3", companies.Count == 1 ? (string)companies[0]["CompanyID"] : null, (string)user["UserID"], companies.Count == 1 ? BaseUrl : null));
            answer["lstCompanyMapping"] = companies;
            return answer.ToString(Formatting.None);
        }

        string CompanyDetails(int companyId, int userId)
        {
            if (!IsPaid(companyId))
                return Answer("2", null, null, null);
            return Answer("3", companyId.ToString(), userId.ToString(), BaseUrl);
        }

        static string Answer(string result, string companyId, string userId, string url)
        {
            return new JObject(new JProperty("Result", result), new JProperty("CompanyID", companyId),
                new JProperty("UserID", userId), new JProperty("Url", url), new JProperty("lstCompanyMapping", new JArray())).ToString(Formatting.None);
        }

        bool IsPaid(int companyId)
        {
            lock (paidCompanies) return paidCompanies.Contains(companyId);
        }

        string InsertPrinters(PrinterDetails details)
        {
            string key = Key(details.UserId.ToString(), details.CompanyID.ToString());
            lock (registrations)
            {
                Registration registration;
                if (registrations.TryGetValue(key, out registration) && registration.Printers != null
                    && registration.Printers.Machinename != details.Machinename)
                    return "20";
                registration = Registered(key);
                registration.Printers = details;
                if (!string.IsNullOrEmpty(details.ConnectionId))
                    registration.ConnectionId = details.ConnectionId;
            }
            Record("printers " + key + " on " + details.Machinename + ": " + string.Join(", ", (details.PrinterNames ?? "").Split('§'))
                + " (default " + details.DefaultPrinter + ", connection " + details.ConnectionId + ")");
            return "10";
        }

        Registration Registered(string key)
        {
            Registration registration;
            if (!registrations.TryGetValue(key, out registration))
                registrations[key] = registration = new Registration();
            return registration;
        }

        string CheckAvailable(string key)
        {
            lock (registrations)
            {
                Registration registration;
                if (registrations.TryGetValue(key, out registration) && registration.Printers != null && hub.IsConnected(registration.ConnectionId))
                    return "1§" + registration.Printers.Machinename;
            }
            return "0";
        }

        string PendingJobs(string key)
        {
            lock (pendingJobs)
            {
                List<PrintOutputStream> jobs = pendingJobs.Where(j => jobOwners[j.Id] == key).ToList();
                pendingJobs.RemoveAll(jobs.Contains);
                return JsonConvert.SerializeObject(jobs);
            }
        }

        /// <summary>What the service's web site does: store a print job and tell that client's hub connection.</summary>
        public string QueueJob(string userId, string companyId, string printerName, string isThermal, string width, string height, int copies, byte[] pdf)
        {
            string key = Key(userId, companyId);
            PrintOutputStream job = new PrintOutputStream();
            lock (pendingJobs)
            {
                lastJobId++;
                job.Id = lastJobId.ToString();
                job.PrintJobId = "J" + lastJobId;
                job.PrinterName = printerName;
                job.IsThermal = isThermal;
                job.Width1 = width;
                job.Height = height;
                job.QuantityCopy = copies;
                job.MemoryStream = Convert.ToBase64String(pdf);
                jobOwners[job.Id] = key;
                pendingJobs.Add(job);
            }
            string connectionId;
            lock (registrations) connectionId = Registered(key).ConnectionId;
            Record("queued " + job.PrintJobId + " for " + key + " on " + printerName);
            hub.Send(connectionId, "Labels§" + job.PrintJobId);
            return job.PrintJobId;
        }

        static string Key(string userId, string companyId)
        {
            return userId + "/" + companyId;
        }

        void Record(string line)
        {
            lock (Records) Records.Add(line);
            Write(line);
        }

        void Write(string line)
        {
            if (log != null)
                lock (log) log.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line);
        }
    }
}

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ZallaNix.Tests
{
    /// <summary>
    /// Both print paths end to end: the stand-in pushes a real "Labels" message over the hub, the client
    /// prints through CUPS (stubs/printers/start must be running) and reports to the service.
    /// </summary>
    public class PrintTests : ServiceFixture
    {
        /// <summary>
        /// Folder where the loopback printer queues leave one job-*.bin file per job received;
        /// files from earlier tests stay there, so tests compare against a list taken beforehand.
        /// </summary>
        const string PrinterJobs = "/tmp/loopback-printer";

        static string[] Jobs()
        {
            return Directory.GetFiles(PrinterJobs, "job-*.bin");
        }

        /// <summary>A PDF of the given number of pages, each with one line of text.</summary>
        static byte[] Pdf(int pages)
        {
            // Objects are numbered in the order added: 1 catalog, 2 page tree, 3 font, then for
            // page p a page object 4+2(p-1) and its content stream 5+2(p-1); two pages give pages
            // 4 and 6 with contents 5 and 7.
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new System.Collections.Generic.List<int>();
            // The offset is taken before appending, so it points at "n 0 obj" as the xref table
            // needs, and offsets.Count after Add is the new object's number; with ASCII text a
            // character offset is also a byte offset.
            Action<string> add = body => { offsets.Add(pdf.Length); pdf.Append(offsets.Count + " 0 obj\n" + body + "\nendobj\n"); };
            add("<< /Type /Catalog /Pages 2 0 R >>");
            // Kids lists 4+2p for p from 0, matching the page objects added below: two pages give
            // [4 0 R 6 0 R].
            add("<< /Type /Pages /Count " + pages + " /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(p => (4 + 2 * p) + " 0 R")) + "] >>");
            add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
            for (int page = 1; page <= pages; page++)
            {
                add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 288 144] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * (page - 1)) + " 0 R >>");
                string text = "BT /F1 36 Tf 20 60 Td (Label " + page + ") Tj ET";
                // Length counts characters, which equals bytes because the text is ASCII.
                add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            int xref = pdf.Length;
            // The table has the free entry 0 plus one per object, so two pages (seven objects)
            // give 8 entries and /Size 8.
            pdf.Append("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        /// <summary>Queues a job for the signed-in client and returns the status the client reported.</summary>
        string Print(string printerName, string isThermal, byte[] pdf)
        {
            // User 1 and company 11 are the account and company SignedInAsOne signs in with;
            // isThermal travels as the text "True" or "False".
            string jobId = server.QueueJob("1", "11", printerName, isThermal, "4", "2", 1, pdf);
            string status = null;
            // The assignment inside the condition keeps the matching record; 60 seconds allows for
            // the client printing through CUPS before it reports.
            Ui.WaitUntil(() => (status = server.Records.FirstOrDefault(r => r.StartsWith("status " + jobId + ": "))) != null, 60);
            return status.Substring(("status " + jobId + ": ").Length);
        }

        static string[] NewJobs(string[] before, int count)
        {
            // New files are told apart by name, so leftovers from earlier tests don't count; the
            // result can hold more than count if extra jobs arrive, which the callers' length
            // checks would catch.
            Ui.WaitUntil(() => Jobs().Length >= before.Length + count, 30);
            return Jobs().Except(before).ToArray();
        }

        static void Queue(string command, string printerName)
        {
            // Waiting for exit makes sure the queue state has changed before the job is queued.
            Process.Start(command, printerName).WaitForExit();
        }

        [Fact]
        public void NormalPrinterPrintsEveryPage()
        {
            SignedInAsOne();
            string[] before = Jobs();
            Assert.StartsWith("Successfully sent print request to printer[Office], connected to computer[", Print("Office", "False", Pdf(2)));
            // Two pages must give two printer jobs, one per page.
            Assert.Equal(2, NewJobs(before, 2).Length);
        }

        [Fact]
        public void OfflinePrinterIsReported()
        {
            SignedInAsOne();
            // A disabled CUPS queue reads as WorkOffline true through the printer lookup, so the
            // client reports it offline.
            Queue("cupsdisable", "Office");
            try
            {
                Assert.StartsWith("Error: Your printer Office is in offline.", Print("Office", "False", Pdf(1)));
            }
            finally
            {
                // Re-enabled in finally so later tests find Office accepting jobs even when the
                // assertion fails.
                Queue("cupsenable", "Office");
            }
        }

        [Fact]
        public void EmptyJobHasNoLabels()
        {
            SignedInAsOne();
            // An empty byte array stands for a job with no document at all.
            Assert.StartsWith("There is no labels to Print", Print("Office", "False", new byte[0]));
        }

        [Fact]
        public void ThermalPrinterGetsEpl()
        {
            SignedInAsOne();
            string[] before = Jobs();
            Assert.StartsWith("Successfully sent to the Printer:Label from Machine:", Print("Label", "True", Pdf(1)));
            // The job holds binary graphic data after the GW header; it is decoded as
            // Windows-1252, the same encoding the last test uses, to compare its text start and
            // end.
            string epl = Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(NewJobs(before, 1).Single()));
            Assert.StartsWith("GW20,20,", epl);
            Assert.EndsWith("\nP1\n", epl);
        }

        [Fact]
        public void ReadyEplDocumentGoesToThePrinter()
        {
            // This test doesn't sign in: it sets the printer name and job id a queued job would
            // have set, then hands the EPL over base64-encoded.
            login = Ui.NewLogin(folder);
            Ui.SetField(login, "Printers_Name", "Label");
            Ui.SetField(login, "printJobId", "J7");
            string[] before = Jobs();
            login.SaveEplThermalPrinter(Convert.ToBase64String(Encoding.ASCII.GetBytes("N\nA20,20,0,3,1,1,N,\"Ready\"\nP1\n")));
            // Ready EPL must reach the printer byte for byte unchanged.
            Assert.Equal("N\nA20,20,0,3,1,1,N,\"Ready\"\nP1\n", File.ReadAllText(NewJobs(before, 1).Single()));
            Assert.Contains(server.Records, r => r.StartsWith("status J7: Successfully sent to the Printer:Label from Machine:"));
        }

        [Fact]
        public void SendImageToPrinterPacksPixelsAsEplGraphic()
        {
            // Row 0 is black only at x=0; row 1 is black across all ten pixels.
            string png = Path.Combine(folder, "label.png");
            using (Bitmap bitmap = new Bitmap(10, 2))
            {
                for (int x = 0; x < 10; x++)
                {
                    bitmap.SetPixel(x, 0, x == 0 ? Color.Black : Color.White);
                    bitmap.SetPixel(x, 1, Color.Black);
                }
                bitmap.Save(png, ImageFormat.Png);
            }
            // Ten pixels pack into 2 bytes per row, black as 0 and white and padding as 1: row 0
            // is 0111 1111 1111 1111 = 0x7F 0xFF, row 1 is 0000 0000 0011 1111 = 0x00 0x3F, after
            // the header "GW5,7,2,2," (x, y, bytes per row, rows).
            byte[] expected = Encoding.ASCII.GetBytes("GW5,7,2,2,").Concat(new byte[] { 0x7F, 0xFF, 0x00, 0x3F, (byte)'\n' }).ToArray();
            // The returned string is turned back into bytes with Windows-1252 so the raw graphic
            // bytes can be compared one for one.
            Assert.Equal(expected, Encoding.GetEncoding(1252).GetBytes(Login.SendImageToPrinter(5, 7, png)));
        }
    }
}

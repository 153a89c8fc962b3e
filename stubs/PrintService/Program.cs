// Stand-in for the print service: runs PrintServer on loopback for a person to try the client against.
using System;
using System.IO;
using System.Threading;

namespace PrintService
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 64549;
            string accounts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
            using (PrintServer server = new PrintServer(port, accounts, Console.Out))
            {
                server.Start();
                Console.WriteLine("Print service stand-in on " + server.BaseUrl + " (Ctrl+C stops it)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ZallaNix
{
    /// <summary>
    /// Sends EPL to a thermal printer as a raw document through the spooler's API.
    /// </summary>
    public class EPLPrinting
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true)]
        static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true)]
        static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true)]
        static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true)]
        static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true)]
        static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

        private bool SendBytesToPrinter(string printerName, byte[] bytes)
        {
            IntPtr hPrinter;
            bool success = false;
            DOCINFOA di = new DOCINFOA();
            di.pDocName = "EPL Label";
            di.pDataType = "RAW";
            if (OpenPrinter(printerName.Normalize(), out hPrinter, IntPtr.Zero))
            {
                if (StartDocPrinter(hPrinter, 1, di))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        IntPtr pBytes = Marshal.AllocCoTaskMem(bytes.Length);
                        Marshal.Copy(bytes, 0, pBytes, bytes.Length);
                        int dwWritten;
                        success = WritePrinter(hPrinter, pBytes, bytes.Length, out dwWritten) && dwWritten == bytes.Length;
                        Marshal.FreeCoTaskMem(pBytes);
                        EndPagePrinter(hPrinter);
                    }
                    success = EndDocPrinter(hPrinter) && success;
                }
                ClosePrinter(hPrinter);
            }
            return success;
        }

        public bool SendStringToPrinter(string printerName, string text)
        {
            return SendBytesToPrinter(printerName, Encoding.GetEncoding(1252).GetBytes(text));
        }

        public bool EplPrinting(string printerName, string filePath)
        {
            return SendBytesToPrinter(printerName, File.ReadAllBytes(filePath));
        }
    }
}

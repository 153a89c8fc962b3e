// Stand-in for Spire.PDF's PdfDocument, which no registry serves: splitting is handed to
// poppler-utils' pdfseparate, rendering a page to pdftoppm. Windows paths are mapped first.
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Spire.Pdf.Graphics;

namespace Spire.Pdf
{
    /// <summary>
    /// Unlike Spire.PDF, which fills {0} in the pattern, this stub drops the extension and
    /// pdfseparate appends -1.pdf, -2.pdf and so on.
    /// </summary>
    public class PdfDocument
    {
        private string fileName;

        public void LoadFromFile(string path)
        {
            fileName = MapPath(path);
            if (!File.Exists(fileName))
                throw new FileNotFoundException("PDF file not found", fileName);
        }

        /// <summary>Writes each page as a one-page PDF into the destination's folder.</summary>
        public void Split(string destination)
        {
            string target = MapPath(destination);
            string pattern = Path.Combine(Path.GetDirectoryName(target), Path.GetFileNameWithoutExtension(target) + "-%d.pdf");
            Run("pdfseparate", Quote(fileName) + " " + Quote(pattern));
        }

        public Image SaveAsImage(int pageIndex)
        {
            return SaveAsImage(pageIndex, PdfImageType.Bitmap);
        }

        /// <summary>
        /// The type is ignored: pdftoppm always yields a 96 dpi Bitmap, where Spire.PDF gives a
        /// Metafile for PdfImageType.Metafile.
        /// </summary>
        public Image SaveAsImage(int pageIndex, PdfImageType type)
        {
            string prefix = Path.Combine(Path.GetTempPath(), "spire-" + Guid.NewGuid().ToString("N"));
            int page = pageIndex + 1;
            Run("pdftoppm", "-f " + page + " -l " + page + " -r 96 -png -singlefile " + Quote(fileName) + " " + Quote(prefix));
            try
            {
                using (FileStream stream = File.OpenRead(prefix + ".png"))
                using (Image rendered = Image.FromStream(stream))
                {
                    return new Bitmap(rendered);
                }
            }
            finally
            {
                File.Delete(prefix + ".png");
            }
        }

        private static string MapPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\\\"") + "\"";
        }

        private static void Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            using (Process process = Process.Start(info))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(program + " failed: " + error);
            }
        }
    }
}

// A small replacement for the tesseract OCR wrapper, which can't be had here: it hands the work to
// the machine's tesseract command (Debian's tesseract-ocr).
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace tesseract
{
    public class TesseractProcessor
    {
        private string lang;

        /// <summary>
        /// Takes a three-letter OCR language; false where the machine's tesseract has no such language.
        /// </summary>
        public bool Init(string language)
        {
            lang = language;
            return Array.IndexOf(Run("--list-langs").Split('\r', '\n'), language) >= 0;
        }

        /// <summary>
        /// Returns the text that tesseract reads in the image, trimmed.
        /// </summary>
        public string Apply(Bitmap image)
        {
            string file = Path.GetTempFileName();
            try
            {
                image.Save(file, ImageFormat.Png);
                return Run("\"" + file + "\" stdout -l " + lang).Trim();
            }
            finally { File.Delete(file); }
        }

        private static string Run(string args)
        {
            ProcessStartInfo info = new ProcessStartInfo("tesseract", args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}

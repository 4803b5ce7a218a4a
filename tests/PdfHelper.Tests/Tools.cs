using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PdfHelper.Tests
{
    /// <summary>A temporary folder per test class, and poppler-utils, Ghostscript and zbarimg to check the files.</summary>
    public abstract class Tools : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "pdfhelper-" + Guid.NewGuid().ToString("N"));

        protected Tools() { Directory.CreateDirectory(Dir); }

        public void Dispose() { Directory.Delete(Dir, true); }

        protected string PathOf(string name) { return Path.Combine(Dir, name); }

        protected static string Run(string exe, string args)
        {
            var info = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>A self-signed certificate with its key, made with openssl.</summary>
        protected X509Certificate2 SigningCertificate()
        {
            string key = PathOf("key.pem"), cert = PathOf("cert.pem"), pfx = PathOf("cert.pfx");
            Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=Signer/emailAddress=signer@example.com -keyout \"" + key + "\" -out \"" + cert + "\"");
            // Mono reads PKCS#12 files encrypted with 3DES only
            Run("openssl", "pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:pw -inkey \"" + key + "\" -in \"" + cert + "\" -out \"" + pfx + "\"");
            return new X509Certificate2(pfx, "pw", X509KeyStorageFlags.Exportable);
        }

        /// <summary>The file's /ByteRange covers the whole file but /Contents, and /Contents is a PKCS#7 signature of the certificate over the SHA-1 of those bytes.</summary>
        protected static void AssertSignatureVerifies(string pdf, X509Certificate2 certificate)
        {
            byte[] bytes = File.ReadAllBytes(pdf);
            string raw = System.Text.Encoding.GetEncoding(28591).GetString(bytes);
            int[] range = Regex.Match(raw, @"/ByteRange\s*\[([\d ]+)\]").Groups[1].Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            Assert.Equal(new[] { 0, bytes.Length }, new[] { range[0], range[2] + range[3] });
            Match contents = Regex.Match(raw.Substring(range[1], range[2] - range[1]), "^<((?:[0-9A-Fa-f]{2})+)>$");
            Assert.True(contents.Success, "/Contents is no hex string that fills the gap of /ByteRange");
            byte[] pkcs7 = Enumerable.Range(0, contents.Groups[1].Length / 2).Select(i => Convert.ToByte(contents.Groups[1].Value.Substring(2 * i, 2), 16)).ToArray();
            var cms = new SignedCms();
            cms.Decode(pkcs7.Take(4 + (pkcs7[2] << 8 | pkcs7[3])).ToArray());  // DER 30 82 length: the zero padding left out
            cms.CheckSignature(true);
            Assert.Equal(SHA1.Create().ComputeHash(bytes.Take(range[1]).Concat(bytes.Skip(range[2])).ToArray()), cms.ContentInfo.Content);
            Assert.Equal(certificate.Thumbprint, cms.Certificates[0].Thumbprint);
        }

        protected static string Text(string pdf, string password = null)
        {
            return Run("pdftotext", (password != null ? "-upw " + password + " " : "") + "\"" + pdf + "\" -");
        }

        /// <summary>xMin, yMin, xMax and yMax of a word on the first page, in points from the top left, as pdftotext finds it.</summary>
        protected static double[] WordBox(string pdf, string word)
        {
            var box = System.Text.RegularExpressions.Regex.Match(Run("pdftotext", "-bbox -l 1 \"" + pdf + "\" -"),
                "xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\" xMax=\"([0-9.]+)\" yMax=\"([0-9.]+)\">" + word + "<");
            Assert.True(box.Success, word + " not found");
            var values = new double[4];
            for (int i = 0; i < 4; i++)
                values[i] = double.Parse(box.Groups[i + 1].Value, System.Globalization.CultureInfo.InvariantCulture);
            return values;
        }

        protected static string Info(string pdf, string options = "")
        {
            return Run("pdfinfo", options + " \"" + pdf + "\"");
        }

        /// <summary>The first page as pdftoppm renders it.</summary>
        protected Bitmap Poppler(string pdf, int dpi)
        {
            string png = PathOf(Guid.NewGuid().ToString("N"));
            Run("pdftoppm", "-png -singlefile -r " + dpi + " \"" + pdf + "\" \"" + png + "\"");
            using (var image = new Bitmap(png + ".png"))
                return new Bitmap(image);
        }

        /// <summary>A PDF written by hand from its objects, numbered from 1; the first is the catalog.</summary>
        protected string HandPdf(string name, params string[] objects)
        {
            var pdf = new System.Text.StringBuilder("%PDF-1.7\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(PathOf(name), pdf.ToString(), System.Text.Encoding.ASCII);
            return PathOf(name);
        }

        /// <summary>A PDF written by Ghostscript from PostScript: a line of Helvetica text on each A4 page.</summary>
        protected string GhostscriptPdf(string name, string password, params string[] pageTexts)
        {
            string ps = PathOf(name + ".ps"), pdf = PathOf(name);
            using (var writer = new StreamWriter(ps))
            {
                writer.WriteLine("%!PS");
                foreach (string text in pageTexts)
                    writer.WriteLine("/Helvetica findfont 24 scalefont setfont 72 700 moveto (" + text + ") show showpage");
            }
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sPAPERSIZE=a4 " +
                (password != null ? "-sOwnerPassword=owner" + password + " -sUserPassword=" + password + " " : "") +
                "-sOutputFile=\"" + pdf + "\" \"" + ps + "\"");
            return pdf;
        }

        /// <summary>The box around the black pixels (the red evaluation notice left out).</summary>
        protected static Rectangle DarkBox(Bitmap image)
        {
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    if (c.R < 100 && c.G < 100 && c.B < 100)
                    {
                        left = Math.Min(left, x); top = Math.Min(top, y);
                        right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                    }
                }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        /// <summary>Whether the image holds the red of an evaluation notice.</summary>
        protected static bool HasRed(Bitmap image)
        {
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    Color c = image.GetPixel(x, y);
                    if (c.R > 200 && c.G < 60 && c.B < 60)
                        return true;
                }
            return false;
        }

        /// <summary>Both renderings have the same size and their black pixels in the same place, within a few pixels.</summary>
        protected static void AssertSameDrawing(Bitmap expected, Bitmap actual)
        {
            Assert.InRange(actual.Width, expected.Width - 1, expected.Width + 1);
            Assert.InRange(actual.Height, expected.Height - 1, expected.Height + 1);
            Rectangle e = DarkBox(expected), a = DarkBox(actual);
            Assert.False(e.IsEmpty);
            foreach (var d in new[] { a.Left - e.Left, a.Top - e.Top, a.Right - e.Right, a.Bottom - e.Bottom })
                Assert.InRange(d, -4, 4);
        }

        /// <summary>Asserts that the colour at (x, y) is near the given one.</summary>
        protected static void AssertColor(Bitmap image, int x, int y, int r, int g, int b)
        {
            Color c = image.GetPixel(x, y);
            Assert.True(Math.Abs(c.R - r) < 40 && Math.Abs(c.G - g) < 40 && Math.Abs(c.B - b) < 40,
                "pixel (" + x + ", " + y + ") is " + c + ", expected " + r + "," + g + "," + b);
        }
    }
}

/*
 * Runs the OCR worker end to end on small PDFs written on the fly and checks its return codes. It
 * returns 0 when a preview file is written, 1 when there is nothing to OCR, and 2 when the source
 * is no PDF or is an unsupported file. Run builds the worker from the same slash-prefixed key and
 * value arguments the program takes and returns the worker's code. All files go to one shared
 * folder under the system temp path, which the TIFF tests also use.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using cyravik.OcrRunner;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace cyravik.OcrRunner.Tests
{
    public class OcrRunnerWorkerTests
    {
        /// <summary>
        /// This is created once, when the class is first used. CreateDirectory returns an existing
        /// folder as it is, so later runs reuse it.
        /// </summary>
        internal static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "OcrRunnerTests")).FullName;

        internal static int Run(string source, string preview)
        {
            return new OcrRunnerWorker(new clsSettings(new[] { "/SourceFile:" + source, "/OutputPreviewFile:" + preview })).Run();
        }

        // A PDF page covered by one image and, when text is given, carrying that text.
        static string WritePdf(string name, bool image, string text)
        {
            var builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(PageSize.A4);
            if (image)
                using (var bmp = new Bitmap(40, 60))
                using (var jpeg = new MemoryStream())
                {
                    bmp.Save(jpeg, ImageFormat.Jpeg);
                    // The JPEG is stretched over the whole A4 page, so the page is like a scan
                    // with no text layer unless text is also given.
                    page.AddJpeg(jpeg.ToArray(), new PdfRectangle(0, 0, page.PageSize.Width, page.PageSize.Height));
                }
            if (text != null)
                page.AddText(text, 12, new PdfPoint(50, 700), builder.AddStandard14Font(Standard14Font.Helvetica));
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, builder.Build());
            return path;
        }

        [Fact]
        public void ScannedPdf_WritesPreviewAndReturns0()
        {
            string source = WritePdf("scan.pdf", true, null);
            string preview = Path.Combine(Dir, "scan_preview.pdf");
            // The old preview is deleted first, so the byte comparison below cannot pass on a
            // preview left by an earlier run.
            File.Delete(preview);

            Assert.Equal(0, Run(source, preview));
            // For an image-only page the preview is a byte-for-byte copy of the source.
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(preview));
        }

        [Fact]
        public void NothingToOcr_Returns1_AndNoPdfOrUnsupportedFile_Returns2()
        {
            string preview = Path.Combine(Dir, "none_preview.pdf");
            File.Delete(preview);
            string noPages = Path.Combine(Dir, "nopages.pdf");
            // This is a minimal PDF whose page tree has no kids and a count of 0: it has no page
            // to OCR.
            File.WriteAllText(noPages, "%PDF-1.4\n1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n2 0 obj\n<< /Type /Pages /Kids [] /Count 0 >>\nendobj\ntrailer\n<< /Size 3 /Root 1 0 R >>\n%%EOF\n");
            string noPdf = Path.Combine(Dir, "nopdf.pdf");
            File.WriteAllText(noPdf, "no pdf");
            string text = Path.Combine(Dir, "a.txt");
            File.WriteAllText(text, "text");

            // A page that already carries text, with or without an image, counts as nothing to
            // OCR, and so does a PDF with no pages. None of these writes the preview.
            Assert.Equal(1, Run(WritePdf("text.pdf", true, "Invoice"), preview));
            Assert.Equal(1, Run(WritePdf("plain.pdf", false, "Invoice"), preview));
            Assert.Equal(1, Run(noPages, preview));
            Assert.False(File.Exists(preview));
            // A file named .pdf that holds no PDF gives 2, and so does a .txt file.
            Assert.Equal(2, Run(noPdf, preview));
            Assert.Equal(2, Run(text, preview));
        }
    }
}

/*
 * Tests PDFRender4NET's PDFFile by rendering a password-locked file into a Graphics and as a 1-bit
 * image, and by printing a page range or every page. Input PDFs come from GhostscriptPdf in the
 * test's temp folder. Results are compared with pdftoppm renderings through AssertSameDrawing,
 * which checks the size and the box around dark pixels. The two-column print is sent to a
 * PostScript file, which gs turns back into PDF so that pdfinfo and Poppler can check it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using GARSALIX.Components.PDFRender4NET;
using GARSALIX.Components.PDFRender4NET.Printing;
using Xunit;

namespace PdfHelper.Tests
{
    /// <summary>PDFRender4NET's PDFFile: the renderings, the TIFF exports and printing.</summary>
    public class Render4NetTests : Tools
    {
        // The rest of the renderings, on a locked file opened with its password
        [Fact]
        public void Render4Net_LockedFile_RendersToGraphicsAndBlackAndWhite()
        {
            // GhostscriptPdf sets the user password "user" and the owner password "owneruser", so
            // the ASCII bytes of "user" open the file on the next line.
            string pdf = GhostscriptPdf("locked.pdf", "user", "First page");
            using (PDFFile file = PDFFile.Open(pdf, System.Text.Encoding.ASCII.GetBytes("user")))
            using (Bitmap expected = Poppler(GhostscriptPdf("plain.pdf", null, "First page"), 72), drawn = new Bitmap(595, 842), bw = file.GetBWPageImage(0, 72))
            {
                // A4 is 842 points high; precision 0 compares the height rounded to whole points.
                Assert.Equal(842, file.GetPageSize(0).Height, 0);
                // At 72 dpi a 595 x 842 pixel bitmap gives one pixel per point, like the 72 dpi
                // Poppler image it is compared with.
                drawn.SetResolution(72, 72);
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    // A new Bitmap starts as transparent black, which DarkBox would count as dark
                    // everywhere.
                    g.Clear(Color.White);
                    file.RenderPage(0, g);
                }
                AssertSameDrawing(expected, drawn);
                Assert.True(HasRed(drawn));
                Assert.Equal(PixelFormat.Format1bppIndexed, bw.PixelFormat);
                // BelowNotice drops the top 40 rows so the notice, black in the 1-bit image, does
                // not widen the dark box.
                AssertSameDrawing(BelowNotice(expected), BelowNotice(bw));  // the notice turns black
            }
        }

        // Pages 2 and 3 side by side on one sheet, each scaled to half; Mono's StandardPrintController writes the sheets as PostScript
        [Fact]
        public void Render4Net_Print_PutsTheRangeOnOneSheetInTwoColumns()
        {
            string pdf = GhostscriptPdf("three.pdf", null, "First page", "Second page", "Third page"), ps = PathOf("printed.ps"), sheets = PathOf("printed.pdf");
            var settings = new PDFPrintSettings(new PrinterSettings { PrintToFile = true, PrintFileName = ps })
            {
                // Pages 2 and 3 of the three, laid out as one row of two columns.
                PrintRanges = "2-3", Rows = 1, Columns = 2,
                PageScaling = GARSALIX.Components.PDFView4NET.Printing.PageScaling.MultiplePagesPerSheetProportional
            };
            using (PDFFile file = PDFFile.Open(pdf))
                file.Print(settings);
            // With /AutoRotatePages=/None, gs does not turn the sheet, so the crops below match
            // the printed layout.
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -dAutoRotatePages=/None -sOutputFile=\"" + sheets + "\" \"" + ps + "\"");
            // The \b keeps a count such as 10 from matching.
            Assert.Matches(@"Pages:\s+1\b", Info(sheets));
            using (Bitmap sheet = Poppler(sheets, 72))
            using (Bitmap second = Poppler(GhostscriptPdf("2.pdf", null, "Second page"), 36), third = Poppler(GhostscriptPdf("3.pdf", null, "Third page"), 36))
            {
                // Each page is scaled by half, so it is matched against a 36 dpi rendering: 595 /
                // 2 = 297.5 and 842 / 2 = 421 pixels. The two 298-pixel-wide crops at x = 0 and x
                // = 297 overlap by one pixel.
                AssertSameDrawing(second, Part(sheet, new Rectangle(0, 0, 298, 421)));
                AssertSameDrawing(third, Part(sheet, new Rectangle(297, 0, 298, 421)));
            }
        }

        // With no printer settings (null, or settings made without any) every page goes to the default printer
        [Fact]
        public void Render4Net_Print_WithoutPrinterSettingsPrintsEveryPageOnTheDefaultPrinter()
        {
            var printed = new System.Collections.Generic.List<int>();
            using (PDFFile file = PDFFile.Open(GhostscriptPdf("three.pdf", null, "One", "Two", "Three")))
            {
                // PageNumber counts from 1, as the expected sequence shows.
                file.PrintProgress += (s, e) => printed.Add(e.PageNumber);
                file.Print(null);
                file.Print(new PDFPrintSettings());
            }
            // Each of the two Print calls prints all three pages, so the numbers repeat.
            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, printed);
        }

        static Bitmap BelowNotice(Bitmap image)
        {
            return Part(image, Rectangle.FromLTRB(0, 40, image.Width, image.Height));
        }

        static Bitmap Part(Bitmap image, Rectangle area)
        {
            // The part has the area's size, and pixel units keep DrawImage from rescaling by the
            // resolution of either bitmap.
            var part = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(part))
                g.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            return part;
        }
    }
}

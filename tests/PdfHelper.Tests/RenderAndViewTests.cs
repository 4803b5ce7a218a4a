/*
 * Renders and loads PDFs with the renderer's PDFFile and the viewer's document, then checks pages
 * against pdftoppm, text positions against pdftotext -bbox, and password handling. Input PDFs come
 * either from Ghostscript through GhostscriptPdf or from object strings passed to HandPdf. HandPdf
 * numbers its arguments from 1, so a reference such as 5 0 R means the fifth string. The colour
 * tests read one pixel from the pdftoppm bitmap at the centre of a drawn square. The renderer's
 * pixel there must then fall within AssertColor's tolerance, so no RGB value is fixed in the test.
 */
using System.Drawing;
using GARSALIX.Components.PDFRender4NET;
using Xunit;
using RenderPasswordException = GARSALIX.Components.PDFRender4NET.Exceptions.InvalidPasswordException;
using ViewDocument = GARSALIX.Components.PDFView4NET.PDFDocument;
using ViewPasswordException = GARSALIX.Components.PDFView4NET.InvalidPasswordException;

namespace PdfHelper.Tests
{
    /// <summary>Jobs of PDFRender4NET and PDFView4NET's document on PDFs that Ghostscript writes.</summary>
    public class RenderAndViewTests : Tools
    {
        /// <summary>
        /// Password bytes for the encrypted PDFs: User matches the user password "user" given to
        /// GhostscriptPdf, and Wrong matches neither password.
        /// </summary>
        static readonly byte[] User = System.Text.Encoding.ASCII.GetBytes("user"), Wrong = System.Text.Encoding.ASCII.GetBytes("wrong");

        [Fact]
        public void Render4Net_PageImage_ShowsThePageAsPdftoppmDoes()
        {
            string pdf = GhostscriptPdf("render.pdf", null, "Rendered text");
            using (PDFFile file = PDFFile.Open(pdf))
            {
                Assert.Equal(1, file.PageCount);
                // A4 is 595 by 842 points, and the size is compared after rounding to zero decimal
                // places.
                Assert.Equal(595, file.GetPageSize(0).Width, 0);
                Assert.Equal(842, file.GetPageSize(0).Height, 0);
                // Both bitmaps are made at 72 dpi, where one point is one pixel, so
                // AssertSameDrawing can compare their sizes and dark boxes directly.
                using (Bitmap expected = Poppler(pdf, 72), image = file.GetPageImage(0, 72))
                {
                    AssertSameDrawing(expected, image);
                    Assert.True(HasRed(image));  // the evaluation notice
                }
            }
        }

        /// <summary>
        /// Builds the body of a stream object. /Length is the character count of content, which is
        /// also its byte count because HandPdf writes ASCII. For example, content "/Fm0 Do" gives
        /// /Length 7.
        /// </summary>
        static string Stream(string entries, string content)
        {
            return "<< " + entries + " /Length " + content.Length + " >>\nstream\n" + content + "\nendstream";
        }

        // DeviceN cyan and magenta through a PostScript function into CMYK: cyan, then blue, which shares cyan's first tint; and a
        // function that takes cyan only where the cyan tint is not above one half
        [Theory]
        [InlineData("{ 0 0 }", "1 0", "1 1")]
        [InlineData("{ pop 0.5 gt not { 1 } { 0 } ifelse 0 0 0 }", "1 0", "0 1")]
        public void Render4Net_PageImage_PaintsDeviceNColoursAsPdftoppmDoes(string function, string left, string right)
        {
            // Objects 1 to 5 are the catalog, the page tree, the page, its content stream and the
            // tint-transform function. The squares are 100 points wide at x 72 and 300 with y 600,
            // so at 72 dpi their centres are pixels (122, 142) and (350, 142): 72+50, 300+50, and
            // 792 minus 650.
            string pdf = HandPdf("devicen.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /ColorSpace << /CS0 [/DeviceN [/Cyan /Magenta] /DeviceCMYK 5 0 R] >> >> >>",
                Stream("", "/CS0 cs " + left + " scn 72 600 100 100 re f " + right + " scn 300 600 100 100 re f"),
                Stream("/FunctionType 4 /Domain [0 1 0 1] /Range [0 1 0 1 0 1 0 1]", function));
            using (PDFFile file = PDFFile.Open(pdf))
            using (Bitmap expected = Poppler(pdf, 72), image = file.GetPageImage(0, 72))
                foreach (var spot in new[] { new Point(122, 142), new Point(350, 142) })
                {
                    // The expected colour is whatever pdftoppm paints, so one check serves both
                    // functions. With the second function, cyan 1 is above one half, so "1 0" maps
                    // to CMYK 0 0 0 0, while "0 1" maps to 1 0 0 0.
                    Color c = expected.GetPixel(spot.X, spot.Y);
                    AssertColor(image, spot.X, spot.Y, c.R, c.G, c.B);
                }
        }

        // A form drawn at half opacity, a transparency group or not: its three squares share one state, and each comes out at pdftoppm's half tint
        [Theory]
        [InlineData(" /Group << /S /Transparency >>")]
        [InlineData("")]
        public void Render4Net_PageImage_PaintsAHalfOpaqueFormAsPdftoppmDoes(string group)
        {
            // The page applies /ca 0.5 through GS0 before drawing Fm0. The form's three blue
            // squares at x 72, 222 and 372 are centred on pixels 122, 272 and 422 of row 142.
            string pdf = HandPdf("group.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /ExtGState << /GS0 << /ca 0.5 >> >> /XObject << /Fm0 5 0 R >> >> >>",
                Stream("", "/GS0 gs /Fm0 Do"),
                Stream("/Type /XObject /Subtype /Form /BBox [0 0 612 792]" + group, "0 0 1 rg 72 600 100 100 re f 222 600 100 100 re f 372 600 100 100 re f"));
            using (PDFFile file = PDFFile.Open(pdf))
            using (Bitmap expected = Poppler(pdf, 72), image = file.GetPageImage(0, 72))
                foreach (int x in new[] { 122, 272, 422 })
                {
                    // Each square is compared on its own, so a square painted at a different
                    // opacity from its neighbours fails even when the others match.
                    Color c = expected.GetPixel(x, 142);
                    AssertColor(image, x, 142, c.R, c.G, c.B);
                }
        }

        // The page bitmap the viewer's thumbnails are drawn from
        static Bitmap PageBitmap(string pdf)
        {
            // Loads with the viewer's document, then reaches its non-public engine by reflection.
            // If either method name is not found, GetMethod returns null and the following Invoke
            // throws NullReferenceException.
            var document = new ViewDocument();
            document.Load(pdf);
            const System.Reflection.BindingFlags Internal = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object engine = typeof(ViewDocument).GetMethod("GetEngineDocument", Internal).Invoke(document, null);
            // CreatePageBitmap is invoked on page 0 at 72 dpi, so its pixels line up with the
            // pdftoppm bitmap.
            return (Bitmap)engine.GetType().GetMethod("CreatePageBitmap", Internal).Invoke(engine, new object[] { 0, 72d, false });
        }

        // The page bitmap the viewer's thumbnails are drawn from paints a form drawn at half opacity at pdftoppm's half tint
        [Fact]
        public void View4Net_PageBitmap_PaintsAHalfOpaqueFormAsPdftoppmDoes()
        {
            // A single blue square under /ca 0.5, centred on pixel (122, 142) as in the renderer's
            // version of this test.
            string pdf = HandPdf("form.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /ExtGState << /GS0 << /ca 0.5 >> >> /XObject << /Fm0 5 0 R >> >> >>",
                Stream("", "/GS0 gs /Fm0 Do"),
                Stream("/Type /XObject /Subtype /Form /BBox [0 0 612 792]", "0 0 1 rg 72 600 100 100 re f"));
            using (Bitmap expected = Poppler(pdf, 72), image = PageBitmap(pdf))
            {
                Color c = expected.GetPixel(122, 142);
                AssertColor(image, 122, 142, c.R, c.G, c.B);
            }
        }

        // A form's fill by palette index 2 of an /Indexed space (blue) and in /Lab with a negative a* (green), as pdftoppm paints them
        string ColourPdf(string fill)
        {
            // Both colour spaces sit in the form's own /Resources, not the page's, so the fill
            // must resolve CS0 and CS1 through the form. The Lab /Range bounds a* and b* to
            // -100..100, which holds the -60 and 30 of the Lab fill.
            return HandPdf("colour.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /XObject << /Fm0 5 0 R >> >> >>",
                Stream("", "/Fm0 Do"),
                Stream("/Type /XObject /Subtype /Form /BBox [0 0 612 792] /Resources << /ColorSpace << /CS0 [/Indexed /DeviceRGB 2 <FF000000FF000000FF>]"
                    + " /CS1 [/Lab << /WhitePoint [0.9505 1 1.089] /Range [-100 100 -100 100] >>] >> >>", fill + " 72 600 100 100 re f"));
        }

        /// <summary>
        /// Each fill selects a space with cs and sets its components with sc: one palette index for
        /// /Indexed, and L*, a*, b* for /Lab.
        /// </summary>
        [Theory]
        [InlineData("/CS0 cs 2 sc")]
        [InlineData("/CS1 cs 50 -60 30 sc")]
        public void Render4Net_PageImage_PaintsIndexedAndLabFillsAsPdftoppmDoes(string fill)
        {
            string pdf = ColourPdf(fill);
            using (PDFFile file = PDFFile.Open(pdf))
            using (Bitmap expected = Poppler(pdf, 72), image = file.GetPageImage(0, 72))
            {
                Color c = expected.GetPixel(122, 142);
                AssertColor(image, 122, 142, c.R, c.G, c.B);
            }
        }

        [Fact]
        public void View4Net_PageBitmap_PaintsALabFillAsPdftoppmDoes()
        {
            // The same Lab fill goes through the viewer's page bitmap, so both engines are held to
            // the colour pdftoppm paints.
            string pdf = ColourPdf("/CS1 cs 50 -60 30 sc");
            using (Bitmap expected = Poppler(pdf, 72), image = PageBitmap(pdf))
            {
                Color c = expected.GetPixel(122, 142);
                AssertColor(image, 122, 142, c.R, c.G, c.B);
            }
        }

        // Two lines stroked in a row under the Multiply blend share one state, and come out alike
        [Fact]
        public void Render4Net_PageImage_DrawsMultiplyStrokesAlike()
        {
            string pdf = HandPdf("multiply.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /ExtGState << /GS0 << /BM /Multiply >> >> >> >>",
                Stream("", "/GS0 gs 0 0 1 RG 10 w 72 600 m 272 600 l S 72 500 m 272 500 l S"));
            // Both strokes are 10 points wide and run from x 72 to 272 at y 600 and 500. That puts
            // them on pixel rows 192 and 292 (792 minus y), and x 172 is their middle, so each
            // sampled pixel lies on its own stroke.
            using (PDFFile file = PDFFile.Open(pdf))
            using (Bitmap image = file.GetPageImage(0, 72))
                Assert.Equal(image.GetPixel(172, 192), image.GetPixel(172, 292));
        }

        [Fact]
        public void Render4Net_WrongPassword_RaisesInvalidPasswordException()
        {
            // Ghostscript gets the owner password "owneruser" and the user password "user".
            string pdf = GhostscriptPdf("locked.pdf", "user", "Locked text");
            // The wrong bytes must throw from Open itself, and the same file must then open with
            // the user password.
            Assert.Throws<RenderPasswordException>(() => PDFFile.Open(pdf, Wrong));
            using (PDFFile file = PDFFile.Open(pdf, User))
                Assert.Equal(1, file.PageCount);
        }

        [Fact]
        public void View4Net_LoadsRemovesAPageAndSaves()
        {
            string pdf = GhostscriptPdf("two.pdf", null, "First page", "Second page"), saved = PathOf("saved.pdf");
            var document = new ViewDocument();
            document.Load(pdf);
            Assert.Equal(2, document.PageCount);
            Assert.Equal(595, document.Pages[0].Width, 0);
            // Removing page 0 leaves only the second page, which the saved file must hold alone.
            document.Pages.RemoveAt(0);
            document.Save(saved);
            // The \b keeps "Pages: 1" from matching a count such as 10.
            Assert.Matches(@"Pages:\s+1\b", Info(saved));
            string text = Text(saved);
            Assert.Contains("Second page", text);
            Assert.DoesNotContain("First page", text);
            Assert.Contains("PDFView4NET evaluation version", text);
        }

        [Fact]
        public void View4Net_EncryptedFile_AsksForThePassword_AndRefusesAWrongOne()
        {
            string pdf = GhostscriptPdf("locked.pdf", "user", "Locked text");
            var document = new ViewDocument();
            int asked = 0;
            // The handler counts its calls and cancels, so Load without a password throws after
            // asking once. The counter shows the event fired exactly once before the throw.
            document.PasswordRequired += (sender, e) => { asked++; e.Cancel = true; };
            Assert.Throws<ViewPasswordException>(() => document.Load(pdf));
            Assert.Equal(1, asked);
            // A wrong password passed straight to Load throws without going through the event.
            Assert.Throws<ViewPasswordException>(() => document.Load(pdf, Wrong));
            document.Load(pdf, User);
            Assert.Equal(1, document.PageCount);
        }

        [Fact]
        public void View4Net_PageImage_ShowsThePageAsPdftoppmDoes()
        {
            string pdf = GhostscriptPdf("view.pdf", null, "Viewed text");
            var document = new ViewDocument();
            document.Load(pdf);
            // ConvertToImage at 72 dpi gives one pixel per point, the same scale as the pdftoppm
            // bitmap.
            using (Bitmap expected = Poppler(pdf, 72), image = document.Pages[0].ConvertToImage(72))
            {
                AssertSameDrawing(expected, image);
                Assert.True(HasRed(image));  // the evaluation notice
            }
        }

        [Fact]
        public void View4Net_ExtractsAndSearchesText_WithPositions()
        {
            string pdf = GhostscriptPdf("text.pdf", null, "Hello searched world");
            var document = new ViewDocument();
            document.Load(pdf);
            Assert.Contains("Hello searched world", document.Pages[0].ExtractText());
            var results = document.Pages[0].SearchText("searched");
            Assert.Single(results);
            // pdftotext measures the word box in points from the top left, the same frame as
            // DisplayBounds. Left must agree within 2 points and top within 4.
            double[] word = WordBox(pdf, "searched");
            var bounds = results[0].TextRuns[0].DisplayBounds;
            Assert.InRange(bounds.Left - word[0], -2, 2);
            Assert.InRange(bounds.Top - word[1], -4, 4);
        }

        [Fact]
        public void View4Net_SearchText_FindsAWordRightAfterItself()
        {
            var document = new ViewDocument();
            document.Load(GhostscriptPdf("twice.pdf", null, "Hello dodo"));
            // In "dodo" the second match starts exactly where the first ends. Resuming the search
            // past the end of a match must therefore still find 2 results.
            Assert.Equal(2, document.Pages[0].SearchText("do").Count);
        }

        // The space that ends the search text matches the line break after the first line's word, and the next line is searched too
        [Fact]
        public void View4Net_SearchText_TakesALineBreakForTheSpaceThatEndsTheText()
        {
            // Two lines set by Td: "Hello world" at y 700, and "world again" 30 points lower.
            string content = "BT /F1 24 Tf 72 700 Td (Hello world) Tj 0 -30 Td (world again) Tj ET";
            var document = new ViewDocument();
            document.Load(HandPdf("lines.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 << /Type /Font /Subtype /Type1 /BaseFont /Helvetica >> >> >> >>",
                Stream("", content)));
            // The search text is capitalised and ends in a space. The "world" that ends the first
            // line matches because its line break counts as the space, and the second line's
            // "world" matches by its own space, giving 2 results.
            var results = document.Pages[0].SearchText("World ");
            Assert.Equal(2, results.Count);
            Assert.Equal("world", Assert.Single(results[0].TextRuns).Text);
        }
    }
}

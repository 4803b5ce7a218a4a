using System.Drawing;
using GARSALIX.Components.PDFRender4NET;
using Xunit;
using RenderPasswordException = GARSALIX.Components.PDFRender4NET.Exceptions.InvalidPasswordException;
using ViewDocument = GARSALIX.Components.PDFView4NET.PDFDocument;
using ViewPasswordException = GARSALIX.Components.PDFView4NET.InvalidPasswordException;

namespace PdfHelper.Tests
{
    /// <summary>Jobs of PDFRender4NET (issue 14) and PDFView4NET's document (issue 12) on PDFs that Ghostscript writes.</summary>
    public class RenderAndViewTests : Tools
    {
        static readonly byte[] User = System.Text.Encoding.ASCII.GetBytes("user"), Wrong = System.Text.Encoding.ASCII.GetBytes("wrong");

        // issue 14, job 1
        [Fact]
        public void Render4Net_PageImage_ShowsThePageAsPdftoppmDoes()
        {
            string pdf = GhostscriptPdf("render.pdf", null, "Rendered text");
            using (PDFFile file = PDFFile.Open(pdf))
            {
                Assert.Equal(1, file.PageCount);
                Assert.Equal(595, file.GetPageSize(0).Width, 0);
                Assert.Equal(842, file.GetPageSize(0).Height, 0);
                using (Bitmap expected = Poppler(pdf, 72), image = file.GetPageImage(0, 72))
                {
                    AssertSameDrawing(expected, image);
                    Assert.True(HasRed(image));  // the evaluation notice
                }
            }
        }

        [Fact]
        public void Render4Net_WrongPassword_RaisesInvalidPasswordException()
        {
            string pdf = GhostscriptPdf("locked.pdf", "user", "Locked text");
            Assert.Throws<RenderPasswordException>(() => PDFFile.Open(pdf, Wrong));
            using (PDFFile file = PDFFile.Open(pdf, User))
                Assert.Equal(1, file.PageCount);
        }

        // issue 12, job 1
        [Fact]
        public void View4Net_LoadsRemovesAPageAndSaves()
        {
            string pdf = GhostscriptPdf("two.pdf", null, "First page", "Second page"), saved = PathOf("saved.pdf");
            var document = new ViewDocument();
            document.Load(pdf);
            Assert.Equal(2, document.PageCount);
            Assert.Equal(595, document.Pages[0].Width, 0);
            document.Pages.RemoveAt(0);
            document.Save(saved);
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
            document.PasswordRequired += (sender, e) => { asked++; e.Cancel = true; };
            Assert.Throws<ViewPasswordException>(() => document.Load(pdf));
            Assert.Equal(1, asked);
            Assert.Throws<ViewPasswordException>(() => document.Load(pdf, Wrong));
            document.Load(pdf, User);
            Assert.Equal(1, document.PageCount);
        }

        // issue 12, job 2
        [Fact]
        public void View4Net_PageImage_ShowsThePageAsPdftoppmDoes()
        {
            string pdf = GhostscriptPdf("view.pdf", null, "Viewed text");
            var document = new ViewDocument();
            document.Load(pdf);
            using (Bitmap expected = Poppler(pdf, 72), image = document.Pages[0].ConvertToImage(72))
            {
                AssertSameDrawing(expected, image);
                Assert.True(HasRed(image));  // the evaluation notice
            }
        }

        // issue 12, job 3
        [Fact]
        public void View4Net_ExtractsAndSearchesText_WithPositions()
        {
            string pdf = GhostscriptPdf("text.pdf", null, "Hello searched world");
            var document = new ViewDocument();
            document.Load(pdf);
            Assert.Contains("Hello searched world", document.Pages[0].ExtractText());
            var results = document.Pages[0].SearchText("searched");
            Assert.Single(results);
            double[] word = WordBox(pdf, "searched");
            var bounds = results[0].TextRuns[0].DisplayBounds;
            Assert.InRange(bounds.Left - word[0], -2, 2);
            Assert.InRange(bounds.Top - word[1], -4, 4);
        }
    }
}

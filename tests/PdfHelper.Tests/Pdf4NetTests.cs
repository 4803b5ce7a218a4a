/*
 * Builds PDF documents with the PDF4NET library, saves them to files or streams, and checks the
 * saved output through helpers from the Tools base: extracted text, document info, rendered
 * bitmaps and raw bytes. Most tests draw through a page's Canvas, save, then assert on what the
 * saved file yields, so each assertion covers both writing and reading back. Shared pieces are the
 * DejaVu font path, one black brush, and the small builders TextDocument, AddTextPage and Filled,
 * which give tests matching pages to compare. Files are named through PathOf, so every test writes
 * into the same directory the split test counts in.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Barcodes;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Security;
using Xunit;
using PDFFile = GARSALIX.Components.PDF4NET.PDFFile.PDFFile;

namespace PdfHelper.Tests
{
    /// <summary>Jobs of PDF4NET: each document is made here and checked with poppler-utils.</summary>
    public class Pdf4NetTests : Tools
    {
        /// <summary>
        /// Absolute path to a system font file, so the TrueType tests need DejaVu Sans installed at
        /// this location; it is internal so other test classes can embed the same font.
        /// </summary>
        internal const string TrueTypeFile = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        /// <summary>
        /// One shared black brush passed to every text and outline call that needs plain black.
        /// </summary>
        static readonly PDFBrush Black = new PDFBrush(new PDFRgbColor(0, 0, 0));

        /// <summary>
        /// Adds one page per string, in the order given; called with no strings it returns a
        /// document with no pages.
        /// </summary>
        static PDFDocument TextDocument(params string[] pageTexts)
        {
            var document = new PDFDocument();
            foreach (string text in pageTexts)
                AddTextPage(document, text);
            return document;
        }

        /// <summary>
        /// Draws the text at (72, 72) in 14-point DejaVu, so pages made here and through
        /// TextDocument match and can be compared by their extracted text; the page is returned for
        /// callers that draw more on it.
        /// </summary>
        static PDFPage AddTextPage(PDFDocument document, string text)
        {
            PDFPage page = document.AddPage();
            page.Canvas.DrawText(text, new TrueTypeFont(TrueTypeFile, 14, true), Black, 72, 72);
            return page;
        }

        /// <summary>
        /// Reads the count from a "Pages: N" line; if the info has no such line the group value is
        /// empty and int.Parse throws.
        /// </summary>
        static int Pages(string info) { return int.Parse(Regex.Match(info, @"Pages:\s+(\d+)").Groups[1].Value); }

        static string Raw(string file) { return System.Text.Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(file)); }

        [Fact]
        public void Create_DrawsTextShapesAndImages_AndSavesToFileAndStream()
        {
            // A factory rather than one document, so the file save and the stream save each start
            // from a new, identical document, whose extracted texts are compared below.
            Func<PDFDocument> create = () =>
            {
                var document = new PDFDocument();
                document.DocumentInformation = new PDFDocumentInformation { Title = "Job one title" };
                PDFPage page = document.AddPage();
                PDFCanvas canvas = page.Canvas;
                canvas.DrawText("Standard Helvetica line", new PDFFont(PDFFontFace.Helvetica, 12), Black, 50, 50);
                canvas.DrawText("TrueType DejaVu line", new TrueTypeFont(TrueTypeFile, 12, true), Black, 50, 80);
                // The box spans x 50 to 170; the 35-character string in 12-point Courier (7.2
                // points a character) needs 252 points, so it must wrap, and TopRight pushes each
                // line to the right edge.
                canvas.DrawTextBox("alpha beta gamma delta epsilon zeta", new PDFFont(PDFFontFace.Courier, 12), Black, 50, 120, 120, 100,
                    new PDFTextFormatOptions { Align = PDFTextAlign.TopRight });
                canvas.DrawLine(new PDFPen(new PDFRgbColor(0, 0, 0), 4), 50, 400, 250, 400);
                canvas.DrawRectangle(new PDFPen(new PDFRgbColor(0, 0, 0), 1), new PDFBrush(new PDFRgbColor(255, 0, 0)), 300, 100, 100, 50);
                canvas.DrawEllipse(new PDFBrush(new PDFRgbColor(0, 0, 255)), 300, 200, 100, 50);
                var path = new PDFPath();
                path.MoveTo(300, 300); path.LineTo(400, 300); path.LineTo(350, 380); path.CloseSubpath();
                canvas.DrawPath(new PDFPen(new PDFRgbColor(0, 0, 0), 1), new PDFBrush(new PDFRgbColor(0, 255, 0)), path);
                // The 20×10 bitmap is stretched to 100×50 points, once drawn as a bitmap and once
                // wrapped in a JPEG image, so each path gets its own colour check.
                using (var yellow = Filled(Color.Yellow))
                    canvas.DrawImage(yellow, 50, 450, 100, 50);
                using (var magenta = Filled(Color.Magenta))
                    canvas.DrawImage(new PDFJpegImage(magenta), 200, 450, 100, 50);
                // The bookmark's title is looked for in the pdftohtml XML output below.
                document.Bookmarks.Add("Chapter one", new PDFRgbColor(0, 0, 0), true, PDFBookmarkDisplayStyle.Regular, page, 0);
                return document;
            };
            string file = PathOf("create.pdf"), fromStream = PathOf("stream.pdf");
            create().Save(file);
            using (var stream = new MemoryStream())
            {
                create().Save(stream);
                File.WriteAllBytes(fromStream, stream.ToArray());
            }

            string text = Text(file);
            // The evaluation notice the library adds to the page is expected alongside the drawn
            // text.
            foreach (string expected in new[] { "Standard Helvetica line", "TrueType DejaVu line", "alpha", "zeta", "PDF4NET evaluation version" })
                Assert.Contains(expected, text);
            Assert.DoesNotContain("alpha beta gamma delta epsilon zeta", text);  // wrapped
            // The word box is read at index 2 and expected near 170, the text box's right edge (50
            // + 120), with two points either way.
            Assert.InRange(WordBox(file, "zeta")[2], 168, 172);                   // on the box's right edge
            Assert.Equal(text, Text(fromStream));
            Assert.Matches(@"Title:\s+Job one title", Info(fromStream));
            Assert.Contains("Chapter one", Run("pdftohtml", "-xml -stdout -i \"" + file + "\""));
            // At 72 dpi one pixel is one point, so the probe coordinates are the drawing
            // coordinates; (302, 202) lies inside the ellipse's bounding box but outside its
            // curve.
            using (Bitmap image = Poppler(file, 72))
            {
                AssertColor(image, 150, 400, 0, 0, 0);      // line
                AssertColor(image, 350, 125, 255, 0, 0);    // rectangle
                AssertColor(image, 350, 225, 0, 0, 255);    // ellipse
                AssertColor(image, 302, 202, 255, 255, 255); // outside the ellipse
                AssertColor(image, 350, 320, 0, 255, 0);    // path
                AssertColor(image, 100, 475, 255, 255, 0);  // bitmap
                AssertColor(image, 250, 475, 255, 0, 255);  // JPEG
            }
        }

        // the underline of <u> is a path, drawn after the text object is closed, not inside BT ... ET
        [Fact]
        public void DrawHtmlText_DrawsTheUnderlineOutsideTheTextObject()
        {
            var document = new PDFDocument();
            document.AddPage().Canvas.DrawHTMLText("Plain <u>under</u>", new PDFFont(PDFFontFace.Helvetica, 24), null, Black, 72, 100, 0, PDFTextAlign.TopLeft);
            string file = PathOf("html.pdf");
            document.Save(file);
            // Takes the first page's content stream as ASCII so the text-object operators can be
            // searched for.
            string content = System.Text.Encoding.ASCII.GetString(PDFFile.FromFile(file).ExtractPage(0).ContentStream);
            // The lazy, single-line match stops at the first ET, and a stroke operator S standing
            // alone inside it would fail the test; with no BT at all the match is empty and this
            // check passes.
            Assert.DoesNotMatch(@"\sS\s", Regex.Match(content, @"\sBT\s.*?\sET\s", RegexOptions.Singleline).Value);
            using (Bitmap image = Poppler(file, 72))
                AssertColor(image, 150, 119, 0, 0, 0);  // the underline
        }

        // a hidden layer inside a visible one is listed in /OFF, so viewers leave its drawing out
        [Fact]
        public void Layers_AHiddenLayerInAVisibleOne_IsNotDrawn()
        {
            var document = new PDFDocument();
            // The child layer is made from the parent's canvas, which nests it inside the visible
            // parent.
            PDFLayer parent = document.AddPage().Canvas.Layers.Add("Parent");
            parent.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(255, 0, 0)), 50, 50, 100, 100);
            PDFLayer child = parent.Canvas.Layers.Add("Child");
            child.Visible = false;
            child.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(0, 0, 255)), 200, 50, 100, 100);
            string file = PathOf("layers.pdf");
            document.Save(file);
            using (Bitmap image = Poppler(file, 72))
            {
                // Red where the parent drew; white where the hidden child's blue rectangle would
                // have been.
                AssertColor(image, 100, 100, 255, 0, 0);
                AssertColor(image, 250, 100, 255, 255, 255);
            }
        }

        /// <summary>
        /// A 20×10 bitmap of one colour; the caller owns it and disposes it.
        /// </summary>
        static Bitmap Filled(Color color)
        {
            var bitmap = new Bitmap(20, 10);
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        [Fact]
        public void SavePageByPage_GivesTheSameDocument()
        {
            string whole = PathOf("whole.pdf"), paged = PathOf("paged.pdf");
            TextDocument("Page one", "Page two").Save(whole);
            var document = new PDFDocument();
            // Page-by-page saving: BeginSave binds the stream, each page goes out with SavePage
            // once it is drawn, and EndSave completes the file before the using block closes the
            // stream.
            using (var stream = File.Create(paged))
            {
                document.BeginSave(stream);
                AddTextPage(document, "Page one");
                document.SavePage(0);
                AddTextPage(document, "Page two");
                document.SavePage(1);
                document.EndSave();
            }
            Assert.Equal(2, Pages(Info(paged)));
            // The same two pages written whole must give the same extracted text.
            Assert.Equal(Text(whole), Text(paged));
        }

        [Fact]
        public void PdfA_WritesOutputIntentAndXmpMetadata()
        {
            // The loop index plus one is the PDF/A part (1, 2, 3) that the XMP pdfaid:part must
            // show, as an element or an attribute.
            var formats = new[] { PDFDocumentSaveFormat.PDFA1b, PDFDocumentSaveFormat.PDFA2b, PDFDocumentSaveFormat.PDFA3b };
            for (int i = 0; i < formats.Length; i++)
            {
                string file = PathOf(formats[i] + ".pdf");
                PDFDocument document = TextDocument("Archived text");
                // Every format gets the PDFA1 output intent type, which is why /GTS_PDFA1 is
                // expected in all three files.
                document.OutputIntents = new PDFOutputIntentCollection { new PDFOutputIntent { Type = PDFOutputIntentType.PDFA1, OutputConditionIdentifier = "sRGB" } };
                document.Save(file, new PDFDocumentSaveOptions { SaveFormat = formats[i] });
                Assert.Contains("Archived text", Text(file));
                Assert.Matches("pdfaid:part(>|=\")" + (i + 1), Info(file, "-meta"));
                Assert.Matches(@"/OutputIntents\s*\[\s*\d+ 0 R", Raw(file));
                Assert.Contains("/GTS_PDFA1", Raw(file));
            }
        }

        [Fact]
        public void PdfA_RefusesADocumentThatBreaksARule()
        {
            PDFDocument document = TextDocument("Encrypted");
            // Encryption is not allowed in PDF/A, so saving in PDFA1b must throw before anything
            // is kept; the memory stream is only a target.
            document.SecurityManager = new PDFSecurityManager { UserPassword = new byte[] { 1, 2 } };
            Assert.Throws<PDFInvalidPDFAFormatException>(() =>
                document.Save(new MemoryStream(), new PDFDocumentSaveOptions { SaveFormat = PDFDocumentSaveFormat.PDFA1b }));
        }

        [Fact]
        public void Barcodes_ReadBackByZbarimg()
        {
            // Two barcodes to a row: x is 40 or 340 and y is 40 + 140 × row, so index 5, the
            // EAN-8, sits at (340, 320).
            var barcodes = new PDFBarcode[]
            {
                new PDFCode39Barcode("CODE39"), new PDFCode128ABarcode("CODE128A"), new PDFCode128BBarcode("Code128b"), new PDFCode128CBarcode("123456"),
                new PDFEAN13Barcode("590123412345"), new PDFEAN8Barcode("9638507"), new PDFUPCABarcode("03600029145"),
                new PDFCode25InterleavedBarcode("12345678"), new PDFCodabarBarcode("40156"), new PDFQRBarcode { Data = "QR code data" },
            };
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            for (int i = 0; i < barcodes.Length; i++)
                page.Canvas.DrawBarcode(barcodes[i], 40 + 300 * (i % 2), 40 + 140 * (i / 2));
            string file = PathOf("barcodes.pdf");
            document.Save(file);
            // Rendered at 300 dpi for zbarimg; with -q --raw it prints only each payload, one to a
            // line, and Assert.Contains needs a whole line to match.
            using (Bitmap image = Poppler(file, 300))
                image.Save(PathOf("barcodes.png"), ImageFormat.Png);
            string[] read = Run("zbarimg", "-q --raw \"" + PathOf("barcodes.png") + "\"").Split('\n');
            // with the check digits; zbarimg gives UPC-A as EAN-13 and Codabar with its start and stop characters
            foreach (string expected in new[] { "CODE39", "CODE128A", "Code128b", "123456", "5901234123457", "96385074", "0036000291452", "12345678", "A40156B", "QR code data" })
                Assert.Contains(expected, read);
        }

        // a false if drops its procedure, so a later ifelse runs its own two
        [Fact]
        public void Type4Function_AnIfelseAfterAFalseIf_RunsItsOwnProcedures()
        {
            // With 0.5 on the stack, "0 {5} if" pushes nothing and "1 {7} {9} ifelse" pushes 7,
            // leaving two outputs for the two ranges of Range.
            var function = new PDFType4Function(System.Text.Encoding.ASCII.GetBytes("{ 0 { 5 } if 1 { 7 } { 9 } ifelse }"))
                { Domain = new double[] { 0, 1 }, Range = new double[] { 0, 10, 0, 10 } };
            // Evaluate4 is non-public, so it is reached through reflection.
            var evaluate = typeof(PDFType4Function).GetMethod("Evaluate4", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Assert.Equal(new double[] { 0.5, 7 }, (double[])evaluate.Invoke(function, new object[] { new double[] { 0.5 } }));
        }

        // a field's simple TrueType font of base encoding MacRoman gets the MacRoman codes, in PDF4NET's document and in the viewer's
        [Fact]
        public void FieldValue_InAMacRomanTrueTypeFont_KeepsItsAccents()
        {
            // Object bodies are numbered from 1 in the order given, as the references show; the
            // field's /DA names F1, a TrueType Arial with MacRomanEncoding and no embedded font
            // file.
            string form = HandPdf("form.pdf", "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] /DR << /Font << /F1 5 0 R >> >> >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>", "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Annots [4 0 R] >>",
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (name) /Rect [50 700 300 720] /P 3 0 R /DA (/F1 12 Tf 0 g) >>",
                "<< /Type /Font /Subtype /TrueType /BaseFont /Arial /Encoding /MacRomanEncoding /FontDescriptor 6 0 R >>",
                "<< /Type /FontDescriptor /FontName /Arial /Flags 32 /FontBBox [-665 -325 2000 1006] /ItalicAngle 0 /Ascent 905 /Descent -212 /CapHeight 716 /StemV 80 >>");
            var document = new PDFDocument(form);
            // The same value is set through both libraries, and each saved file must extract as
            // "Café".
            document.Form.Fields["name"].Value = "Caf\u00e9";
            document.Save(PathOf("filled.pdf"));
            var viewer = new GARSALIX.Components.PDFView4NET.PDFDocument();
            viewer.Load(form);
            viewer.Form.Fields["name"].Value = "Caf\u00e9";
            viewer.Save(PathOf("viewer.pdf"));
            Assert.Contains("Caf\u00e9", Text(PathOf("filled.pdf")));
            Assert.Contains("Caf\u00e9", Text(PathOf("viewer.pdf")));
        }

        [Fact]
        public void SeparationColours_WriteTheInk_AndRenderInItsProcessColour()
        {
            // A type 2 function from C0 (1, 1, 1) to C1 (0, 0, 1) with exponent 1, so tint 1
            // renders pure blue and tint 0 white.
            var ink = new PDFSeparationColorSpace
            {
                Colorant = "TestBlue",
                TintTransform = new PDFType2Function(new double[] { 1, 1, 1 }, new double[] { 0, 0, 1 }, 1) { Domain = new double[] { 0, 1 } },
            };
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            page.Canvas.DrawRectangle(new PDFBrush(new PDFSeparationColor(ink) { Tint = 1 }), 50, 50, 100, 100);
            page.Canvas.DrawRectangle(new PDFBrush(PDFPantoneColor.Yellow), 200, 50, 100, 100);
            string file = PathOf("separation.pdf");
            document.Save(file);
            string raw = Raw(file);
            // #20 is the PDF name escape for a space, so the Pantone colorant name is written with
            // its spaces.
            Assert.Contains("/PANTONE#20Yellow#20C", raw);
            Assert.Matches(@"/Separation\s*/TestBlue", raw);
            Assert.Matches(@"/FunctionType\s*2", raw);
            using (Bitmap image = Poppler(file, 72))
            {
                AssertColor(image, 100, 100, 0, 0, 255);
                // The process colour the Pantone yellow renders in.
                AssertColor(image, 250, 100, 255, 240, 0);
            }
        }

        [Fact]
        public void OpenChangeMergeAndSplit()
        {
            // Ghostscript's two-page file is A4, 595×842 points, compared after rounding to whole
            // points.
            string made = GhostscriptPdf("gs.pdf", null, "Ghost one", "Ghost two");
            var document = new PDFDocument(made);
            Assert.Equal(2, document.Pages.Count);
            Assert.Equal(595, document.Pages[0].Width, 0);
            Assert.Equal(842, document.Pages[0].Height, 0);
            Assert.Equal(2, PDFFile.FromFile(made).PagesCount);
            document.Pages[1].Canvas.DrawText("Added line", new PDFFont(PDFFontFace.Helvetica, 12), Black, 72, 300);
            string changed = PathOf("changed.pdf"), merged = PathOf("merged.pdf");
            document.Save(changed);
            Assert.Contains("Added line", Text(changed));
            Assert.Contains("Ghost two", Text(changed));

            // Two pages from each file make four; the line added to the changed copy's second page
            // is the fourth merged page, which is checked in part003.
            PDFFile.MergeFiles(merged, new[] { made, changed });
            Assert.Equal(4, Pages(Info(merged)));
            PDFFile.SplitFile(merged, PathOf("part.pdf"));
            // Counts every part*.pdf in the shared directory, so the four split parts must be the
            // only such files.
            Assert.Equal(4, Directory.GetFiles(Dir, "part*.pdf").Length);
            Assert.Contains("Added line", Text(PathOf("part003.pdf")));

            var extracted = new PDFDocument();
            // The range "1" brings back the second page, as the two text asserts show.
            extracted.Pages.Add(PDFFile.FromFile(made).ExtractPages("1")[0]);
            extracted.Save(PathOf("extracted.pdf"));
            Assert.Contains("Ghost two", Text(PathOf("extracted.pdf")));
            Assert.DoesNotContain("Ghost one", Text(PathOf("extracted.pdf")));
        }

        // a string that stays bytes, as a PDFDocEncoding em dash (\204) does, comes along with the extracted page
        [Fact]
        public void ExtractPage_KeepsAStringHeldAsBytes()
        {
            // In the file the escape reads \2044: octal \204 followed by the digit 4.
            string note = HandPdf("note.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Annots [4 0 R] >>",
                "<< /Type /Annot /Subtype /Text /Rect [50 700 70 720] /Contents (Pages 2\\2044) >>");
            var extracted = new PDFDocument();
            extracted.Pages.Add(PDFFile.FromFile(note).ExtractPage(0));
            extracted.Save(PathOf("extracted.pdf"));
            Assert.Contains("/Contents (Pages 2\u00844)", Raw(PathOf("extracted.pdf")));
        }

        // a page's rectilinear measure is read with its number formats
        [Fact]
        public void ExtractPage_ReadsTheRectilinearMeasureOfAViewport()
        {
            string measured = HandPdf("measured.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /VP [<< /Type /Viewport /BBox [0 0 300 300] /Measure << /Type /Measure " +
                "/Subtype /RL /R (1 in = 1 mi) /X [<< /Type /NumberFormat /U (mi) /C 0.0002 >>] /D [<< /U (mi) /C 1 >> << /U (ft) /C 5280 >>] " +
                "/A [<< /U (sq mi) /C 1 >>] >> >>] >>");
            // The dictionary has no /Y array, so Y is expected to stay null.
            var measure = Assert.IsType<GARSALIX.Components.PDF4NET.Measures.PDFRectilinearMeasure>(PDFFile.FromFile(measured).ExtractPage(0).Viewports[0].Measure);
            Assert.Equal("1 in = 1 mi", measure.ScaleRatio);
            Assert.Equal("mi", measure.X[0].Unit);
            Assert.Equal(new[] { "mi", "ft" }, measure.Distance.Select(f => f.Unit));
            Assert.Equal("sq mi", measure.Area[0].Unit);
            Assert.Null(measure.Y);
        }

        // a short script set after a long, compressed one is stored without the long one's /Filter
        [Fact]
        public void JavaScript_AShortScriptAfterALongOne_ReadsBack()
        {
            PDFDocument document = TextDocument("Scripted");
            // The script is long when added and shortened afterwards, so the save must write the
            // short text without the long one's filter.
            var script = new PDFJavaScript("app.alert('A script long enough to be compressed');") { Name = "start" };
            document.JavaScripts.Add(script);
            script.Script = "var a = 1;";
            string file = PathOf("script.pdf");
            document.Save(file);
            Assert.Contains("var a = 1;", Info(file, "-js"));
        }

        [Fact]
        public void Security_PasswordsProtectTheSavedFile()
        {
            // Five algorithm and key size pairs; each names its own file from the enum names.
            var settings = new[]
            {
                Tuple.Create(EncryptionAlgorithm.RC4, EncryptionKeySize.Use40BitKey), Tuple.Create(EncryptionAlgorithm.RC4, EncryptionKeySize.Use128BitKey),
                Tuple.Create(EncryptionAlgorithm.AES, EncryptionKeySize.Use128BitKey), Tuple.Create(EncryptionAlgorithm.AesEnhanced, EncryptionKeySize.Use256BitKey),
                Tuple.Create(EncryptionAlgorithm.AesEnhanced, EncryptionKeySize.Use128BitKey),
            };
            byte[] user = System.Text.Encoding.ASCII.GetBytes("user");
            foreach (var setting in settings)
            {
                string file = PathOf(setting.Item1 + "-" + setting.Item2 + ".pdf");
                PDFDocument document = TextDocument("Secret text");
                document.SecurityManager = new PDFSecurityManager
                {
                    UserPassword = user, OwnerPassword = System.Text.Encoding.ASCII.GetBytes("owner"),
                    UnicodeUserPassword = "user", UnicodeOwnerPassword = "owner",  // AES 256 takes these
                    EncryptionAlgorithm = setting.Item1, KeySize = setting.Item2,
                };
                document.Save(file);
                // Without a password the text must not be readable; with "user" it must be,
                // through poppler and through the library.
                Assert.DoesNotContain("Secret text", Text(file));
                Assert.Contains("Secret text", Text(file, "user"));
                Assert.Single(new PDFDocument(file, user).Pages);
                // A wrong password fails in the parser, with the password error as its inner
                // exception.
                var error = Assert.Throws<PDFParserException>(() => new PDFDocument(file, System.Text.Encoding.ASCII.GetBytes("wrong")));
                Assert.IsType<PDFInvalidPasswordException>(error.InnerException);
            }
        }

        // the keys have the length of the key size a change of algorithm brings (AES, enhanced too, takes no 40 bits), and RC4
        // with metadata left clear the 128 bits its V4 dictionary declares
        [Fact]
        public void Security_KeySizeChangedByTheAlgorithm_OrMetadataLeftClear_OpensWithThePassword()
        {
            // Key sizes are set first and the algorithm after, so each manager's key length is
            // whatever the algorithm change left.
            var managers = new[]
            {
                new PDFSecurityManager { KeySize = EncryptionKeySize.Use40BitKey },
                new PDFSecurityManager { EncryptionAlgorithm = EncryptionAlgorithm.AesEnhanced, KeySize = EncryptionKeySize.Use256BitKey },
                new PDFSecurityManager { KeySize = EncryptionKeySize.Use40BitKey, EncryptMetadata = false },
                new PDFSecurityManager { KeySize = EncryptionKeySize.Use40BitKey },
            };
            managers[0].EncryptionAlgorithm = EncryptionAlgorithm.AES;
            managers[1].EncryptionAlgorithm = EncryptionAlgorithm.RC4;
            managers[3].EncryptionAlgorithm = EncryptionAlgorithm.AesEnhanced;
            // Setting 40 bits directly on an enhanced AES manager is refused.
            Assert.Throws<ArgumentOutOfRangeException>(() => managers[3].KeySize = EncryptionKeySize.Use40BitKey);
            for (int i = 0; i < managers.Length; i++)
            {
                string file = PathOf("secured" + i + ".pdf");
                PDFDocument document = TextDocument("Secret text");
                managers[i].UserPassword = System.Text.Encoding.ASCII.GetBytes("user");
                document.SecurityManager = managers[i];
                document.Save(file);
                Assert.Contains("Secret text", Text(file, "user"));
            }
            // The viewer library has its own PDFSecurityManager and key size types, checked here
            // on a loaded Ghostscript file.
            var viewer = new GARSALIX.Components.PDFView4NET.PDFDocument();  // the viewer's own security
            viewer.Load(GhostscriptPdf("clear.pdf", null, "Secret text"));
            viewer.SecurityManager = new GARSALIX.Components.PDFView4NET.PDFSecurityManager
                { UserPassword = System.Text.Encoding.ASCII.GetBytes("user"), KeySize = GARSALIX.Components.PDFView4NET.EncryptionKeySize.Use40BitKey, EncryptMetadata = false };
            viewer.Save(PathOf("viewer.pdf"));
            Assert.Contains("Secret text", Text(PathOf("viewer.pdf"), "user"));
        }
    }
}

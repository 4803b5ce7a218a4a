/*
 * Builds PDFs with the library's document model or by hand, reads them back through
 * PDFFile.ExtractPage, and checks signatures, text runs, search results, extracted images and
 * TIFF-to-PDF conversion against poppler and .NET cryptography. FramesPdf writes a TIFF with
 * LibTiff.NET and converts it. The CCITT test reads that same frames.tif again afterwards, so the
 * raw strip it hands to the fax writer comes from the file just converted. Internal types are
 * reached by name through reflection; if a name is not found, GetType returns null and the test
 * fails there.
 */
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Converters;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Security;
using Xunit;
using PDFFile = GARSALIX.Components.PDF4NET.PDFFile.PDFFile;

namespace PdfHelper.Tests
{
    using LibTiff = BitMiracle.LibTiff.Classic.Tiff;
    using TiffTag = BitMiracle.LibTiff.Classic.TiffTag;

    /// <summary>Signatures, text and images of a page, TIFF to PDF.</summary>
    public class SignatureExtractionTiffTests : Tools
    {
        [Fact]
        public void Signature_ByteRangeAndContentsVerifyWithSignedCms()
        {
            // A self-signed certificate with its private key, made with openssl and loaded from a
            // PKCS#12 file.
            var certificate = SigningCertificate();

            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            var field = new PDFSignatureField("sig");
            // The widget is placed at 300, 250 and sized 150 by 40, on the one page the document
            // has.
            field.Widgets[0].DisplayRectangle = new DisplayRectangle(300, 250, 150, 40);
            page.Fields.Add(field);
            field.Signature = new PDFDigitalSignature { Certificate = certificate, Reason = "Approval" };
            string file = PathOf("signed.pdf");
            document.Save(file);

            // Checks that /ByteRange covers every byte except /Contents, and that /Contents is a
            // CMS signature by this certificate over the SHA-1 of those bytes.
            AssertSignatureVerifies(file, certificate);
        }

        [Fact]
        public void ImportedPage_ExtractsTextRunsSearchAndImages()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            var black = new PDFBrush(new PDFRgbColor(0, 0, 0));
            // Two lines in different fonts, Helvetica 12 at (72, 72) and Courier 10 at (72, 144),
            // so font name and size can be checked per run.
            page.Canvas.DrawText("Hello extraction world", new PDFFont(PDFFontFace.Helvetica, 12), black, 72, 72);
            page.Canvas.DrawText("Second line", new PDFFont(PDFFontFace.Courier, 10), black, 72, 144);
            using (var green = new Bitmap(40, 20))
            {
                using (var g = System.Drawing.Graphics.FromImage(green))
                    g.Clear(Color.Lime);
                // The 40 by 20 bitmap is drawn at 80 by 40 points, but extraction must return it
                // at its own 40 by 20 pixels.
                page.Canvas.DrawImage(green, 72, 200, 80, 40);
            }
            string file = PathOf("page.pdf");
            document.Save(file);

            var imported = PDFFile.FromFile(file).ExtractPage(0);
            string text = imported.ExtractText();
            Assert.Contains("Hello extraction world", text);
            // The two runs are on separate lines, so the extracted text must hold a line break
            // between "world" and "Second line".
            Assert.Matches(@"world\s*\r?\n\s*Second line", text);
            var runs = System.Linq.Enumerable.ToList(imported.ExtractTextRuns());
            var hello = runs.Find(r => r.Text == "Hello extraction world");
            Assert.Equal("Helvetica", hello.FontName);
            Assert.Equal(12, hello.FontSize, 1);
            Assert.InRange(hello.DisplayBounds.Left, 71, 73);
            Assert.Equal("Courier", runs.Find(r => r.Text == "Second line").FontName);  // each run with its own font
            var found = imported.SearchText("line");
            Assert.Single(found);
            Assert.Equal("line", found[0].TextRuns[0].Text);
            // "line" comes after the 7 characters of "Second ", each 6 points wide in Courier 10,
            // so it starts at 72 + 42 = 114, within a point.
            Assert.InRange(found[0].TextRuns[0].DisplayBounds.Left, 72 + 7 * 6 - 1, 72 + 7 * 6 + 1);  // Courier: 6 points a character at 10
            // A search with no match returns null, not an empty list; the empty search string
            // below returns null too.
            Assert.Null(imported.SearchText("missing"));
            var lineEnd = imported.SearchText("World ");  // its space is the line break
            Assert.Equal("world", Assert.Single(Assert.Single(lineEnd).TextRuns).Text);
            Assert.Null(imported.SearchText(""));
            // The spanning result must hold exactly the two runs it touches, "world" and "Second
            // line".
            var spanning = Assert.Single(imported.SearchText("world second line"));  // across the break, and not into the run after
            Assert.Equal(new[] { "world", "Second line" }, System.Linq.Enumerable.Select(spanning.TextRuns, r => r.Text));
            Assert.Equal(2, PDFFile.FromFile(GhostscriptPdf("twice.pdf", null, "Hello dodo")).ExtractPage(0).SearchText("do").Count);  // a word right after itself

            Bitmap[] images = imported.ExtractImages();  // unlicensed: the notice the code draws on them is empty
            Assert.Single(images);
            Assert.Equal(new Size(40, 20), images[0].Size);
            // Pixel (30, 15) lies inside the 40 by 20 image and must still read as lime: green
            // high, red and blue low.
            Color pixel = images[0].GetPixel(30, 15);
            Assert.True(pixel.G > 200 && pixel.R < 60 && pixel.B < 60, pixel.ToString());
        }

        // An image inside a form: found by each extraction, and the page saved after them is as it was
        [Fact]
        public void ExtractImages_InAForm_AgainAndAfterwardsSaved()
        {
            // A 2 by 2 RGB image at 8 bits is 12 bytes, written as 24 hex digits plus the closing
            // >, hence /Length 25.
            string image = "<< /Type /XObject /Subtype /Image /Width 2 /Height 2 /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /ASCIIHexDecode /Length 25 >>\nstream\n00FF0000FF0000FF0000FF00>\nendstream";
            // The page content draws form Fm0 (object 5), which places Im0 (object 6) in a
            // 100-point square at (72, 600). The image is therefore reachable only through the
            // form's resources.
            string pdf = HandPdf("form.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /XObject << /Fm0 5 0 R >> >> >>",
                "<< /Length 8 >>\nstream\n/Fm0 Do\nendstream",
                "<< /Type /XObject /Subtype /Form /BBox [0 0 612 792] /Resources << /XObject << /Im0 6 0 R >> >> /Length 28 >>\nstream\n100 0 0 100 72 600 cm /Im0 Do\nendstream",
                image);
            var page = PDFFile.FromFile(pdf).ExtractPage(0);
            Assert.Single(page.ExtractImages());
            // Both extractions must find the image, and the file saved afterwards must carry no
            // /Visited key.
            Assert.Single(page.ExtractImages());
            var document = new PDFDocument();
            document.Pages.Add(page);
            document.Save(PathOf("saved.pdf"));
            Assert.DoesNotContain("/Visited", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(PathOf("saved.pdf"))));
        }

        // The parser's stream wrapper seeks from the end as any stream does: back by a negative offset
        [Fact]
        public void ParserStream_SeeksBackFromTheEnd()
        {
            // Builds the internal stream wrapper through its non-public constructor over "%PDF-1.7
            // startxref 9", a 20-byte buffer.
            var type = typeof(PDFFile).Assembly.GetType("PdfCore.ThreadPositionStream");
            var stream = (Stream)Activator.CreateInstance(type, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                new object[] { new MemoryStream(System.Text.Encoding.ASCII.GetBytes("%PDF-1.7 startxref 9")) }, null);
            // Seeking -1 from the end of the 20 bytes lands at position 19, which holds the final
            // '9'.
            Assert.Equal(19, stream.Seek(-1, SeekOrigin.End));
            Assert.Equal('9', stream.ReadByte());
        }

        [Fact]
        public void ExtractTextRuns_OnARotatedPage_StandWherePopplerShowsThem()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            // The page is turned 90 degrees. The run must still report orientation 0, and its
            // left, top and width must match pdftotext's box within a point, so its bounds are
            // measured on the page as it is shown.
            page.Rotation = PDFRotationMode.Rotate90Degrees;
            page.Canvas.DrawText("Rotated", new PDFFont(PDFFontFace.Helvetica, 12), new PDFBrush(new PDFRgbColor(0, 0, 0)), 100, 50);
            string file = PathOf("rotated.pdf");
            document.Save(file);
            var run = System.Linq.Enumerable.First(PDFFile.FromFile(file).ExtractPage(0).ExtractTextRuns(), r => r.Text == "Rotated");
            double[] box = WordBox(file, "Rotated");
            Assert.Equal(0, run.Orientation);
            Assert.InRange(run.DisplayBounds.Left, box[0] - 1, box[0] + 1);
            Assert.InRange(run.DisplayBounds.Top, box[1] - 1, box[1] + 1);
            Assert.InRange(run.DisplayBounds.Width, box[2] - box[0] - 1, box[2] - box[0] + 1);
        }

        /// <summary>A TIFF of 200 x 100 one-bit frames, each with a black block 80 wide that starts 48 pixels further right, made into a PDF.</summary>
        string FramesPdf(params BitMiracle.LibTiff.Classic.Compression[] compressions)
        {
            string tiff = PathOf("frames.tif"), pdf = PathOf("frames.pdf");
            using (LibTiff writer = LibTiff.Open(tiff, "w"))
                for (int frame = 0; frame < compressions.Length; frame++)
                {
                    // Tags are set again for each frame because WriteDirectory closes the current
                    // directory and starts a new one.
                    writer.SetField(TiffTag.IMAGEWIDTH, 200);
                    writer.SetField(TiffTag.IMAGELENGTH, 100);
                    writer.SetField(TiffTag.BITSPERSAMPLE, 1);
                    writer.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    // With MINISWHITE a 0 bit is white, so the 0xFF bytes below are black pixels.
                    writer.SetField(TiffTag.PHOTOMETRIC, BitMiracle.LibTiff.Classic.Photometric.MINISWHITE);
                    writer.SetField(TiffTag.COMPRESSION, compressions[frame]);
                    // 100 rows at 30 rows a strip gives strips of 30, 30, 30 and 10 rows.
                    writer.SetField(TiffTag.ROWSPERSTRIP, frame == 0 ? 30 : 100);  // the first frame in four strips
                    writer.SetField(TiffTag.XRESOLUTION, 72.0);
                    writer.SetField(TiffTag.YRESOLUTION, 72.0);
                    writer.SetField(TiffTag.RESOLUTIONUNIT, BitMiracle.LibTiff.Classic.ResUnit.INCH);
                    writer.SetField(TiffTag.SUBFILETYPE, BitMiracle.LibTiff.Classic.FileType.PAGE);
                    // PAGENUMBER takes the zero-based page index and the total page count.
                    writer.SetField(TiffTag.PAGENUMBER, frame, compressions.Length);
                    for (int row = 0; row < 100; row++)
                    {
                        // 25 bytes hold the 200 one-bit pixels of a row.
                        var line = new byte[25];
                        // Rows 25 to 74 carry the block, in bytes 2+6*frame to 11+6*frame. Frame 0
                        // is therefore black from x 16 to 95, frame 1 from 64 to 143, and frame 2
                        // from 112 to 191.
                        if (row >= 25 && row < 75)
                            for (int b = 0; b < 10; b++)
                                line[2 + 6 * frame + b] = 0xFF;
                        writer.WriteScanline(line, row);
                    }
                    writer.WriteDirectory();
                }
            PDFConverter.ConvertTiffToPDF(tiff, pdf);
            return pdf;
        }

        [Fact]
        public void TiffToPdf_GivesOnePagePerFrame()
        {
            // Frame 0 is stored in Group 4 and frame 1 in LZW, so both bilevel and LZW paths of
            // the converter are covered.
            string pdf = FramesPdf(BitMiracle.LibTiff.Classic.Compression.CCITTFAX4, BitMiracle.LibTiff.Classic.Compression.LZW);
            Assert.Matches(@"Pages:\s+2\b", Info(pdf));
            for (int frame = 0; frame < 2; frame++)
            {
                string png = PathOf("frame" + frame);
                // Scaling to exactly 200 by 100 makes each rendered pixel match one TIFF pixel.
                Run("pdftoppm", "-png -singlefile -scale-to-x 200 -scale-to-y 100 -f " + (frame + 1) + " \"" + pdf + "\" \"" + png + "\"");
                using (var image = new Bitmap(png + ".png"))
                {
                    // x 56 + 48*frame (56, then 104) lies inside that frame's block, and x 156 -
                    // 152*frame (156, then 4) lies outside it. Row 10 is above the block, which
                    // starts at row 25.
                    AssertColor(image, 56 + 48 * frame, 50, 0, 0, 0);
                    AssertColor(image, 156 - 152 * frame, 50, 255, 255, 255);
                    AssertColor(image, 100, 10, 255, 255, 255);
                }
            }
        }

        // Modified Huffman frames are written with /K 0 and /EncodedByteAlign: rows that start on byte boundaries
        [Fact]
        public void ExtractImages_DecodesCcittGroup3Group4AndModifiedHuffman()
        {
            // Three frames in Group 4, Group 3 and modified Huffman; only the first is split into
            // strips.
            string pdf = FramesPdf(BitMiracle.LibTiff.Classic.Compression.CCITTFAX4, BitMiracle.LibTiff.Classic.Compression.CCITTFAX3,
                BitMiracle.LibTiff.Classic.Compression.CCITTRLE);
            PDFFile file = PDFFile.FromFile(pdf);
            // Each of frame 0's four strips comes out as its own image.
            Assert.Equal(4, file.ExtractPage(0).ExtractImages().Length);  // a strip each
            for (int frame = 1; frame < 3; frame++)
            {
                Bitmap image = Assert.Single(file.ExtractPage(frame).ExtractImages());
                // x 104 lies in frame 1's block (64..143) and x 152 in frame 2's block (112..191),
                // while x 4 is outside both.
                AssertColor(image, 56 + 48 * frame, 50, 0, 0, 0);
                AssertColor(image, 4, 50, 255, 255, 255);
            }
            // When the data ends before the last row, the frame goes to the TIFF built for GDI+: its rows must be labelled modified Huffman
            byte[] rows;
            // Reads the still-encoded single strip of directory 2, the modified Huffman frame.
            using (LibTiff tiff = LibTiff.Open(PathOf("frames.tif"), "r"))
            {
                tiff.SetDirectory(2);
                rows = new byte[tiff.RawStripSize(0)];
                tiff.ReadRawStrip(0, rows, 0, rows.Length);
            }
            // Creates the internal fax image type through its non-public constructor and sets its
            // properties by reflection, public or not.
            object ccitt = Activator.CreateInstance(typeof(PDFFile).Assembly.GetType("Fax.FaxTiffImage"), true);
            Action<string, object> set = (name, value) => ccitt.GetType().GetProperty(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).SetValue(ccitt, value);
            set("Width", 200); set("Height", 100); set("ImageData", rows); set("PadRows", true);
            var tiffStream = new MemoryStream();
            // WriteTiffHeader writes a TIFF into the memory stream, which is rewound so that GDI+
            // can decode it. Pixel (152, 50) must be black, inside frame 2's block.
            ccitt.GetType().GetMethod("WriteTiffHeader").Invoke(ccitt, new object[] { tiffStream });
            tiffStream.Position = 0;
            AssertColor(new Bitmap(tiffStream), 152, 50, 0, 0, 0);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics.Barcodes;
using GARSALIX.Components.PDFView4NET.Annotations;
using Xunit;
using Viewer = GARSALIX.Components.PDFView4NET.Graphics.Barcodes;

namespace PdfHelper.Tests
{
    /// <summary>Barcode families drawn on a page, rendered by pdftoppm and read back.</summary>
    public class BarcodeFamiliesTests : Tools
    {
        /// <summary>The first page at 300 dpi with the barcodes drawn down it, 100 points apart.</summary>
        Bitmap Draw(params PDFBarcode[] barcodes)
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            for (int i = 0; i < barcodes.Length; i++)
                page.Canvas.DrawBarcode(barcodes[i], 40, 40 + 100 * i);
            document.Save(PathOf("barcodes.pdf"));
            return Poppler(PathOf("barcodes.pdf"), 300);
        }

        // FNC1, the digits in pairs and the mod 103 check symbol over them all
        [Fact]
        public void Gs1Code128Families_ReadBackByZbarimg()
        {
            AssertReadsGs1(Draw(new PDFSSCC18Barcode("00123456789012345"), new PDFSCC14Barcode("1234567890123"),
                new PDFFedExGround96Barcode("961234567123456789012"), new PDFUSPSPICBarcode("912345678901234567890")));
        }

        // the viewer's own classes, as its PDFBarcodeAnnotation draws them on a loaded page and saves them
        [Fact]
        public void ViewerGs1Code128Families_ReadBackByZbarimg()
        {
            var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
            document.Load(GhostscriptPdf("page.pdf", null, " "));
            var barcodes = new Viewer.PDFBarcode[] { new Viewer.PDFSSCC18Barcode("00123456789012345"), new Viewer.PDFSCC14Barcode("1234567890123"),
                new Viewer.PDFFedExGround96Barcode("961234567123456789012"), new Viewer.PDFUSPSPICBarcode("912345678901234567890") };
            for (int i = 0; i < barcodes.Length; i++)
                document.Pages[0].Annotations.Add(new PDFBarcodeAnnotation
                    { DisplayRectangle = new GARSALIX.Components.PDFView4NET.DisplayRectangle(40, 100 + 100 * i, 10, 10), Barcode = barcodes[i] });
            document.Save(PathOf("viewer.pdf"));
            AssertReadsGs1(Poppler(PathOf("viewer.pdf"), 300));
        }

        /// <summary>zbarimg reads the four GS1 symbols of the tests above from the image.</summary>
        void AssertReadsGs1(Bitmap image)
        {
            using (image)
                image.Save(PathOf("barcodes.png"));
            string[] read = Run("zbarimg", "-q --raw \"" + PathOf("barcodes.png") + "\"").Split('\n');
            foreach (string expected in new[] { "00001234567890123452", "0112345678901231", "9612345671234567890121", "9123456789012345678903" })
                Assert.Contains(expected, read);
        }

        // 21 digits without the "91" prefix: the text under the bars is grouped in fours as well
        [Fact]
        public void UspsPicWithoutThe91Prefix_ReadBackByZbarimg()
        {
            using (Bitmap image = Draw(new PDFUSPSPICBarcode("123456789012345678901")))
                image.Save(PathOf("barcodes.png"));
            Assert.Contains("1234567890123456789017", Run("zbarimg", "-q --raw \"" + PathOf("barcodes.png") + "\"").Split('\n'));
        }

        // MSI Plessey's mod 11 check value 10 is drawn as the digits 1 and 0, also by the viewer's class
        [Fact]
        public void MsiPlesseyCheckValueTen_ReadByZXing()
        {
            var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
            document.Load(GhostscriptPdf("page.pdf", null, " "));
            document.Pages[0].Annotations.Add(new PDFBarcodeAnnotation
                { DisplayRectangle = new GARSALIX.Components.PDFView4NET.DisplayRectangle(40, 100, 10, 10), Barcode = new Viewer.PDFMSIPlesseyBarcode("123451") });
            document.Save(PathOf("viewer.pdf"));
            var reader = new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.MSI }, TryHarder = true } };
            foreach (Bitmap image in new[] { Draw(new PDFMSIPlesseyBarcode("123451")), Poppler(PathOf("viewer.pdf"), 300) })
                using (image)
                    Assert.Equal("12345110", reader.Decode(image)?.Text);
        }

        // No reader knows RM4SCC, so the bars are read here by their heights
        [Fact]
        public void Rm4sccFamilies_DrawTheRoyalMailTable()
        {
            using (Bitmap image = Draw(new PDFRM4SCCBarcode("SN34RD1A"), new PDFKixBarcode("2500GG30250")))
            {
                Assert.Equal("(SN34RD1AK)", ReadFourState(image, 40));
                Assert.Equal("2500GG30250", ReadFourState(image, 140));
            }
        }

        // Planet's digits are PostNet's with the tall and short bars swapped: the weights 7, 4, 2, 1, 0 of the short
        // bars add up to the digit (11 to 0), between two tall frame bars; 11 or 13 digits and the check digit make 12 or 14,
        // in PDF4NET's class and in the viewer's
        [Fact]
        public void Planet_DrawsTheUspsTable()
        {
            Assert.Equal("1234567890123", new Viewer.PDFPlanetBarcode("1234567890123").Data);
            using (Bitmap image = Draw(new PDFPlanetBarcode("12345678901")))
            {
                List<int[]> bars = Bars(image, 40);
                int middle = (bars.Min(b => b[0]) + bars.Max(b => b[0])) / 2;
                bool[] low = bars.Select(b => b[0] > middle).ToArray();
                Assert.False(low[0] || low.Last());
                Assert.Equal("123456789014", string.Concat(Enumerable.Range(0, (low.Length - 2) / 5)
                    .Select(d => new[] { 7, 4, 2, 1, 0 }.Where((w, i) => low[1 + 5 * d + i]).Sum() % 11)));
            }
        }

        // Rows computed from the data (Rows = 0) are at least 3, in PDF4NET's class and in the viewer's
        [Theory]
        [InlineData("AB", 10)]
        [InlineData("Hello", 4)]
        public void Pdf417ComputedRows_AtLeastThreeAndReadByZXing(string data, int columns)
        {
            var barcode = new PDF417Barcode { Data = data, Columns = columns, Rows = 0 };
            var viewerBarcode = new Viewer.PDF417Barcode { Data = data, Columns = columns, Rows = 0 };
            Assert.Equal(3, barcode.ActualRows);
            Assert.Equal(3, viewerBarcode.ActualRows);
            var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
            document.Load(GhostscriptPdf("page.pdf", null, " "));
            document.Pages[0].Annotations.Add(new PDFBarcodeAnnotation
                { DisplayRectangle = new GARSALIX.Components.PDFView4NET.DisplayRectangle(40, 100, 10, 10), Barcode = viewerBarcode });
            document.Save(PathOf("viewer.pdf"));
            var reader = new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.PDF_417 }, TryHarder = true } };
            foreach (Bitmap image in new[] { Draw(barcode), Poppler(PathOf("viewer.pdf"), 300) })
                using (image)
                    Assert.Equal(data, reader.Decode(image)?.Text);
        }

        // the viewer's Code 128 of one character keeps its check symbol, and its USPS PIC of 21 digits not starting "91"
        // builds its text
        [Theory]
        [InlineData(false, "A", "A")]
        [InlineData(true, "123456789012345678901", "1234567890123456789017")]
        public void ViewerCode128_ReadBackByZXing(bool uspsPic, string data, string expected)
        {
            Viewer.PDFBarcode barcode = uspsPic ? new Viewer.PDFUSPSPICBarcode(data) : new Viewer.PDFCode128Barcode(data);
            var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
            document.Load(GhostscriptPdf("page.pdf", null, " "));
            document.Pages[0].Annotations.Add(new PDFBarcodeAnnotation
                { DisplayRectangle = new GARSALIX.Components.PDFView4NET.DisplayRectangle(40, 100, 10, 10), Barcode = barcode });
            document.Save(PathOf("viewer.pdf"));
            var reader = new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.CODE_128 }, TryHarder = true } };
            using (Bitmap image = Poppler(PathOf("viewer.pdf"), 300))
                Assert.Equal(expected, reader.Decode(image)?.Text);
        }

        /// <summary>The bars drawn at the top given, in points, read by the published table: the characters fill a 6 x 6 table by
        /// rows, the row tells which two of the four bars rise, the column which two descend (0011, 0101, 0110, 1001, 1010, 1100);
        /// a lone ascender before them reads as "(", a lone full bar after them as ")".</summary>
        static string ReadFourState(Bitmap image, int top)
        {
            List<int[]> bars = Bars(image, top);
            int high = bars.Min(b => b[0]), low = bars.Max(b => b[1]), quarter = (low - high) / 4;
            int[] states = bars.Select(b => (b[0] < high + quarter ? 2 : 0) + (b[1] > low - quarter ? 1 : 0)).ToArray();
            int[] halves = { 3, 5, 6, 9, 10, 12 };
            string text = "";
            int frame = states.Length % 4 / 2;
            for (int i = frame; i + 4 <= states.Length - frame; i += 4)
            {
                int up = states.Skip(i).Take(4).Aggregate(0, (v, s) => 2 * v + s / 2), down = states.Skip(i).Take(4).Aggregate(0, (v, s) => 2 * v + s % 2);
                text += "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[Array.IndexOf(halves, up) * 6 + Array.IndexOf(halves, down)];
            }
            return frame == 0 ? text : (states[0] == 2 ? "(" : "?") + text + (states.Last() == 3 ? ")" : "?");
        }

        /// <summary>The top and bottom pixel of each bar drawn at the top given, in points, from left to right.</summary>
        static List<int[]> Bars(Bitmap image, int top)
        {
            var bars = new List<int[]>();
            for (int x = 0, last = -1; x < image.Width; x++)
                for (int y = top * 300 / 72; y < (top + 42) * 300 / 72; y++)
                    if (image.GetPixel(x, y).R < 100)
                    {
                        if (last < x - 1)
                            bars.Add(new[] { y, y });
                        bars.Last()[1] = Math.Max(bars.Last()[1], y);
                        last = x;
                    }
            return bars;
        }
    }
}

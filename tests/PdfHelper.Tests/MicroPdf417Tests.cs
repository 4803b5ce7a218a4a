using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Reflection;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics.Barcodes;
using Xunit;
using Mode = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDF417DataCompactionMode;
using Size = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.MicroPDF417SymbolSize;
using Viewer = GARSALIX.Components.PDFView4NET;

namespace PdfHelper.Tests
{
    /// <summary>
    /// No reader here knows MicroPDF417 (zbarimg and ZXing.Net have none), so the rendered rows are read
    /// module by module; ZXing.Net's PDF417 codeword table and error correction judge what was read.
    /// </summary>
    public class MicroPdf417Tests : Tools
    {
        static readonly MethodInfo Codeword = typeof(ZXing.PDF417.PDF417Reader).Assembly.GetType("ZXing.PDF417.PDF417Common").GetMethod("getCodeword");

        // Text in the size chosen by capacity (one column); over 15 digits in a
        // four-column size, whose center row address pattern moves the right half; the same from
        // the viewer's twin, as its PDFBarcodeAnnotation draws it on a loaded page
        [Theory]
        [InlineData(false, "HELLO MICRO PDF", Mode.Text, Size.Auto, 1, 7)]
        [InlineData(false, "12345678901234567890123456789", Mode.Numeric, Size.Size8x4, 4, 14)]
        [InlineData(true, "HELLO MICRO PDF", Mode.Text, Size.Auto, 1, 7)]
        [InlineData(true, "12345678901234567890123456789", Mode.Numeric, Size.Size8x4, 4, 14)]
        public void MicroPdf417_ReadsBackAsTheData(bool viewer, string data, Mode mode, Size size, int columns, int eccCount)
        {
            string file = PathOf("micro.pdf");
            if (viewer)
            {
                var document = new Viewer.PDFDocument();
                document.Load(GhostscriptPdf("page.pdf", null, " "));
                document.Pages[0].Annotations.Add(new Viewer.Annotations.PDFBarcodeAnnotation { DisplayRectangle = new Viewer.DisplayRectangle(40, 40, 10, 10),
                    Barcode = new Viewer.Graphics.Barcodes.PDFMicroPDF417Barcode { Data = data, CompactionMode = mode, SymbolSize = size, XDimension = 3, YDimension = 6 } });
                document.Save(file);
            }
            else
            {
                var document = new PDFDocument();
                document.AddPage().Canvas.DrawBarcode(new PDFMicroPDF417Barcode { Data = data, CompactionMode = mode, SymbolSize = size, XDimension = 3, YDimension = 6 }, 40, 40);
                document.Save(file);
            }
            int[] codewords;
            using (Bitmap image = Poppler(file, 72))
            {
                // 3 pixels a module, 6 a row; each row: left pattern (10), codewords (17 each), right pattern
                Rectangle box = DarkBox(image);
                codewords = Enumerable.Range(0, box.Height / 6).SelectMany(row => Enumerable.Range(0, columns).Select(column =>
                {
                    int left = box.Left + 3 * (10 + 17 * column + (columns > 2 && column >= columns / 2 ? 10 : 0));
                    long symbol = Enumerable.Range(0, 17).Aggregate(0L, (bits, m) => 2 * bits + (image.GetPixel(left + 3 * m + 1, box.Top + 6 * row + 3).R < 128 ? 1 : 0));
                    return (int)Codeword.Invoke(null, new object[] { symbol });
                })).ToArray();
            }
            Assert.True(new ZXing.PDF417.Internal.EC.ErrorCorrection().decode(codewords, eccCount, new int[0], out int errors));
            Assert.Equal(0, errors);
            int[] dataPart = codewords.Take(codewords.Length - eccCount).ToArray();
            // Numeric follows the numeric latch (902), in PDF4NET's after a text latch (900): base 900 digits of "1" and the digits.
            string read = mode == Mode.Numeric
                ? dataPart.SkipWhile(c => c >= 900).TakeWhile(c => c < 900).Aggregate(BigInteger.Zero, (n, c) => 900 * n + c).ToString().Substring(1)
                : string.Concat(dataPart.SelectMany(c => new[] { c / 30, c % 30 }).TakeWhile(v => v < 27).Select(v => "ABCDEFGHIJKLMNOPQRSTUVWXYZ "[v]));
            Assert.Equal(data, read);
        }
    }
}

using System.Drawing;
using System.IO;
using GARSALIX.Components.PDFRender4NET;
using Xunit;

namespace PdfHelper.Tests
{
    /// <summary>PDFRender4NET's multipage TIFF exports, written through LibTiff.NET.</summary>
    public class Render4NetTiffTests : Tools
    {
        // Each page is one frame, in order, as pdftoppm renders it (below the evaluation notice, which turns black in the BW export)
        [Fact]
        public void Render4Net_MultipageTiffExports_HoldEveryPage()
        {
            string pdf = GhostscriptPdf("two.pdf", null, "First page", "Second page"), color = PathOf("color.tif"), bw = PathOf("bw.tif");
            using (PDFFile file = PDFFile.Open(pdf))
            {
                file.GetPageImagesAsMultipageTiff(color, 72);
                file.GetBWPageImagesAsMultipageTiff(bw, 72);
            }
            Assert.Equal("LZW LZW ", Run("identify", "-format \"%C \" \"" + color + "\""));
            Assert.Equal("Group4 Group4 ", Run("identify", "-format \"%C \" \"" + bw + "\""));
            Run("pdftoppm", "-png -r 72 -x 0 -y 40 -W 595 -H 802 \"" + pdf + "\" \"" + PathOf("poppler") + "\"");
            foreach (string tiff in new[] { color, bw })
            {
                Run("convert", "\"" + tiff + "\" -crop 595x802+0+40 +repage \"" + tiff + "-%d.png\"");
                for (int page = 0; page < 2; page++)
                    using (Bitmap expected = new Bitmap(PathOf("poppler-" + (page + 1) + ".png")), frame = new Bitmap(tiff + "-" + page + ".png"))
                        AssertSameDrawing(expected, frame);
            }
        }
    }
}

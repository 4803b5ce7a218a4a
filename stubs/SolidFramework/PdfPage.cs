// Stand-in for SolidFramework's PDF page, on a PdfPig page.
using System.Linq;
using SolidFramework.Imaging.Plumbing;

namespace SolidFramework.Pdf.Plumbing
{
    public class PdfPage
    {
        private readonly UglyToad.PdfPig.Content.Page page;

        internal PdfPage(UglyToad.PdfPig.Content.Page page)
        {
            this.page = page;
        }

        /// <summary>A page is scanned when one image covers at least nine tenths of it.</summary>
        public bool IsScanned
        {
            get { return page.GetImages().Any(image => image.BoundingBox.Area >= 0.9 * page.Width * page.Height); }
        }

        public SolidFramework.Imaging.Image GetScannedImage()
        {
            return new SolidFramework.Imaging.Image(page.Letters.Count > 0 ? PageStatistics.ContainsText : PageStatistics.None);
        }
    }
}

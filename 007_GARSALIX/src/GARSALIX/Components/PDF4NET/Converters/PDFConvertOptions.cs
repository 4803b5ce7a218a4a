/*
 * Page size settings for TIFF conversion, defaulting to 612 by 792. The converter applies both
 * values only when an options object is passed to it.
 */
namespace GARSALIX.Components.PDF4NET.Converters
{
    public class PDFConvertOptions
    {
        public PDFConvertOptions()
        {
            this.pageWidth = 612.0;
            this.pageHeight = 792.0;
        }

        public double PageWidth
        {
            get
            {
                return this.pageWidth;
            }
            set
            {
                // The setters accept any value, including zero or negative ones.
                this.pageWidth = value;
            }
        }

        public double PageHeight
        {
            get
            {
                return this.pageHeight;
            }
            set
            {
                this.pageHeight = value;
            }
        }

        private double pageWidth;

        private double pageHeight;
    }
}

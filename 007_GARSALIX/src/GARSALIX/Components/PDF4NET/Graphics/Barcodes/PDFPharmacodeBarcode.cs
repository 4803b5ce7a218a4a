using GARSALIX.Components.PDF4NET.Graphics;
using BitGrids;
using System.Text;


namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    /// <summary>
    /// Representation of Pharmacode barcodes.
    /// </summary>
    public class PDFPharmacodeBarcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// The wide bar relative width.
        /// </summary>
        protected double wideToNarrowRatio;

        /// <summary>
        /// Constructor
        /// </summary>
        public PDFPharmacodeBarcode() :
            base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data to encode.</param>
        /// <param name="left">The left coordinate for the barcode box in parent object space.</param>
        /// <param name="top">The top coordinate for the barcode box in parent object space.</param>
        public PDFPharmacodeBarcode(
            string data,
            double left,
            double top)
        {
            // This constructor does not chain to another one, so whatever runs Initialize in the
            // base must still run before Data is set here.
            this.Data = data;
            this.left = left;
            this.top = top;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">The data to encode.</param>
        public PDFPharmacodeBarcode(
            string data) :
            this(data, 0, 0)
        {
        }

        #region Properties and Methods

        /// <summary>
        /// Gets or sets the value to set for the wide bars. For Portrait bars, 3:1 should be used.
        /// </summary>
        public double WideToNarrowRatio
        {
            get
            {
                return this.wideToNarrowRatio;
            }
            set
            {
                this.wideToNarrowRatio = value;
            }
        }

        /// <summary>
        /// Gets or sets the spacing between the bars in the barcode.
        /// </summary>
        public double BarSpacing
        {
            get
            {
                return this.intercharacterGapSize;
            }
            set
            {
                this.intercharacterGapSize = value;
            }
        }

        /// <summary>
        /// Initializes the barcode.
        /// Called first in the constructor.
        /// </summary>
        protected override void Initialize()
        {
            this.startSymbol = '\0';
            this.stopSymbol = '\0';
            // The narrow bar width is 0.02 inch given in points at 72 points per inch, which is
            // 1.44.
            this.xDimension = 0.02f * 72;
            this.wideToNarrowRatio = 3;
            // The gap between bars is a number of modules, so with the default it works out to 2.8
            // × 1.44 ≈ 4.03 points.
            this.intercharacterGapSize = 2.8f;
            this.allowedSymbols = "0123456789";
            // The symbol '0' is drawn as a wide bar and '1' as a narrow bar; only Bars[0] is read.
            this.barcodeSymbols['0'] = new BarcodeSymbol('0', 0, new byte[] { 3 });
            this.barcodeSymbols['1'] = new BarcodeSymbol('1', 1, new byte[] { 1 });
        }

        /// <summary>
        /// Used to draw an individual symbol in the barcode.
        /// </summary>
        /// <param name="symbol">The symbol to draw</param>
        /// <param name="horizontalOffset">The inner horizontal offset to start drawing the symbol from</param>
        /// <param name="topPosition">The top position of the barcode</param>
        /// <param name="barHeight">The height of the bars</param>
        /// <param name="narrowBarWidth">The width of the narrow bar</param>
        /// <returns>The width of the rendered symbol.</returns>
        internal override double RenderSymbol(
            char symbol,
            double horizontalOffset,
            double topPosition,
            double barHeight,
            double narrowBarWidth)
        {
            BarcodeSymbol symRepr = (BarcodeSymbol)barcodeSymbols[symbol];
            double startHorizontalOffset = horizontalOffset;
            horizontalOffset = left + horizontalOffset;
            // Any first element above 1 draws a wide bar at narrow width times wideToNarrowRatio.
            if (symRepr.Bars[0] > 1)
            {
                Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition, narrowBarWidth * wideToNarrowRatio - barWidthReduction, barHeight, barColor);
                horizontalOffset += narrowBarWidth * wideToNarrowRatio;
            }
            else
            {
                Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition, narrowBarWidth - barWidthReduction, barHeight, barColor);
                horizontalOffset += narrowBarWidth;
            }
            // This returns only the bar's own width; the caller adds the gap between bars.
            return horizontalOffset - left - startHorizontalOffset;
        }

        /// <summary>
        /// Returns the data that is encoded by the barcode.
        /// </summary>
        /// <param name="originalData">The original data contained in the barcode</param>
        /// <returns>
        /// A string of binary digits where 0 stands for a wide bar and 1 for a narrow bar.
        /// </returns>
        protected override string GetDataToEncode(string originalData)
        {
            StringBuilder sb = new StringBuilder();
            // This uses bijective base 2. An even n gives a wide bar and becomes (n - 2) / 2, and
            // an odd n gives a narrow bar and becomes (n - 1) / 2. For example 3 gives "11" and 4
            // gives "00". Bars are added at the front, so the output reads from the most
            // significant bar first.
            int n = int.Parse(originalData);

            while (n != 0)
            {
                if (n % 2 == 0)
                {
                    sb.Insert(0, "0");
                    n = (n - 2) / 2;
                }
                else
                {
                    sb.Insert(0, "1");
                    n = (n - 1) / 2;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns true if data is valid for the barcode.
        /// </summary>
        /// <param name="rawData">The data to check.</param>
        /// <returns>
        /// Returns true if data is valid and false if data contains invalid characters 
        /// or is not in the range 3 to 131070.
        /// </returns>
        internal protected override bool ValidateData(string rawData)
        {
            // int.Parse is only reached after the base check passes, so non-numeric input never
            // gets to it.
            bool result = base.ValidateData(rawData);
            if (result)
            {
                int d = int.Parse(rawData);
                // 3 is the smallest value that gives two bars and 131070 is the largest that gives
                // sixteen bars, all wide.
                result = d >= 3 && d <= 131070;
            }
            return result;
        }

        #endregion

    }
}

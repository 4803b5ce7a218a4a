using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Class that represents a USPS BOX Barcode.
    /// </summary>
    public class PDFUSPSHorizontalBarcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// Initialization.
        /// </summary>
        public PDFUSPSHorizontalBarcode()
        {
        }

        /// <summary>
        /// Constructor to create a barcode with a particular data.
        /// </summary>
        /// <param name="data">Data that the barcode represents.</param>
        public PDFUSPSHorizontalBarcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Constructor to create a barcode with a particular data and a particular position.
        /// </summary>
        /// <param name="data">Data that the barcode represents.</param>
        /// <param name="left">Left position on page.</param>
        /// <param name="top">Top position on page.</param>
        public PDFUSPSHorizontalBarcode(string data, double left, double top)
            : this()
        {
            // The properties are set after this() instead of through the base constructor, so
            // Initialize has already run when Data is assigned.
            Data = data;
            this.left = left;
            this.top = top;
        }

        /// <summary>
        /// Initializes the Barcode.
        /// </summary>
        protected override void Initialize()
        {
            // Quiet zones are given in xDimension units and are multiplied by xDimension where
            // they are used.
            leftQuietZone = rightQuietZone = topQuietZone = bottomQuietZone = 1d;
            stopSymbol = 'E';
            dataDisplayLocation = BarcodeTextLocation.None;

            allowedSymbols = "1";
            // Bars are drawn horizontally, so yDimension is the bar length and xDimension is the
            // bar thickness.
            xDimension = 9d;
            yDimension = 72d;
            intercharacterGapSize = 0d;
            barcodeSymbols['1'] = new BarcodeSymbol('1', 1, new byte[] { 1, 1 });
            barcodeSymbols['E'] = new BarcodeSymbol('E', 1, new byte[] { 1 });
        }

        /// <summary>
        /// Gets the actual width of the barcode.
        /// </summary>
        /// <returns></returns>
        protected override double GetActualWidth()
        {
            // Because the drawing is turned sideways, the width is the bar length plus the top and
            // bottom quiet zones. Example: 72 + (1 + 1) * 9 = 90.
            double retval = yDimension + (topQuietZone + bottomQuietZone) * xDimension;
            if (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below)
                if (font != null)
                    retval += font.Size;

            return retval;
        }

        /// <summary>
        /// Gets the acutal height of the barcode.
        /// </summary>
        /// <returns></returns>
        protected override double GetActualHeight()
        {
            // The height comes from the module count, because the bars are stacked down the page.
            return this.GetBarcodeWidth() * xDimension;
        }

        /// <summary>
        /// Renders the barcode.
        /// </summary>
        protected internal override void Render()
        {
            string symbolExpansion = GetBarcodeSymbols();
            double actualWidth = GetActualWidth();
            // A zero width means nothing can be drawn, so rendering stops before anything is
            // filled.
            if (actualWidth == 0)
                return;

            double textWidth = 0, textHeight = 0;
            double availableHeight = Height;
            double availableWidth = Width;

            double actualLeft = left;
            double actualTop = top + topQuietZone * xDimension;
            string text = GetBarcodeText();
            if (dataDisplayLocation != BarcodeTextLocation.None)
            {
                // Measuring the text relies on font being set whenever text display is on.
                textWidth = font.MeasureString(text);
                textHeight = font.Size;
            }

            if (backColor != null)
                this.Canvas.FillBar(left, top, availableWidth, availableHeight, backColor);

            // The remaining height excludes the quiet zones and is the area handed to DrawText.
            availableHeight -= (topQuietZone + bottomQuietZone) * xDimension;

            if (dataDisplayLocation != BarcodeTextLocation.None)
                if (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below)
                    if (dataDisplayLocation == BarcodeTextLocation.Above)
                        actualTop += textHeight + 1;

            double dx = actualLeft + leftQuietZone * xDimension;

            // Each encoded character draws one bar and then advances two thicknesses, which leaves
            // one bar-thick space between bars.
            for (int i = 0; i < symbolExpansion.Length; i++)
            {
                this.Canvas.FillBar(dx, actualTop, yDimension, xDimension, barColor);
                actualTop += 2 * xDimension;
            }

            if (dataDisplayLocation != BarcodeTextLocation.None)
            {
                PdfContent.TextAlignment ca = PdfContent.TextAlignment.TopCenter;
                if (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
                    ca = PdfContent.TextAlignment.BottomCenter;

                this.Canvas.DrawTextAligned(text, font, left,  top + topQuietZone * xDimension, actualWidth, availableHeight, textWidth, ca, textColor, backColor);
            }
        }

        /// <summary>
        /// Gets the data to be encoded.
        /// </summary>
        /// <param name="originalData"></param>
        /// <returns></returns>
        protected override string GetDataToEncode(string originalData)
        {
            // Each data character becomes one '1', minus one. For example, five characters give
            // "1111". One-character data gives an empty string, and empty data throws.
            return "".PadLeft(originalData.Length - 1, '1');
        }
    }
}

using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Class that represents a USPS FIM Barcode.
    /// </summary>
    public class PDFUSPSFIMBarcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// Initialization.
        /// </summary>
        public PDFUSPSFIMBarcode()
        {
        }

        /// <summary>
        /// Constructor to create a barcode with a particular data and a particular position.
        /// </summary>
        /// <param name="data">Data that the barcode represents.</param>
        /// <param name="left">Left position on page.</param>
        /// <param name="top">Top position on page.</param>
        public PDFUSPSFIMBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        /// <summary>
        /// Constructor to create a barcode with a particular data.
        /// </summary>
        /// <param name="data">Data that the barcode represents.</param>
        public PDFUSPSFIMBarcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Initializes the Barcode.
        /// </summary>
        protected override void Initialize()
        {
            // No start or stop symbol, check sum or text, and no gaps: the mark is only the single
            // letter's bar pattern.
            startSymbol = (char)0;
            stopSymbol = (char)0;
            enableCheckSum = false;
            displayCheckSum = false;
            allowedSymbols = "ABCD";
            intercharacterGapSize = 0;
            // Exactly one symbol, one of the letters A to D, is accepted.
            requiredLength = new int[] { 1 };
            dataDisplayLocation = BarcodeTextLocation.None;
            // The second argument is the symbol's index; each array lists alternating bar and
            // space widths in modules.
            barcodeSymbols['A'] = new BarcodeSymbol('A', 0, new byte[] { 1, 1, 1, 5, 1, 5, 1, 1, 1 });
            barcodeSymbols['B'] = new BarcodeSymbol('B', 1, new byte[] { 1, 3, 1, 1, 1, 3, 1, 1, 1, 3, 1 });
            barcodeSymbols['C'] = new BarcodeSymbol('C', 2, new byte[] { 1, 1, 1, 3, 1, 3, 1, 3, 1, 1, 1 });
            barcodeSymbols['D'] = new BarcodeSymbol('D', 3, new byte[] { 1, 1, 1, 1, 1, 3, 1, 3, 1, 1, 1, 1, 1 });
        }
    }
}

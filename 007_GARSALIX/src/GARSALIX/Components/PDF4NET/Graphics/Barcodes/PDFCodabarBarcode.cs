/*
 * Defines a Codabar linear barcode by filling the inherited tables in Initialize: the allowed data
 * characters, the start and stop characters, and one seven-element width pattern per character,
 * where 1 is narrow and 2 is wide. Sizing and drawing are inherited from PDFUnidimensionalBarcode.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    public class PDFCodabarBarcode : PDFUnidimensionalBarcode
    {
        public PDFCodabarBarcode()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then assigns the data through the Data property
        /// and the position straight into the inherited left and top fields.
        /// </summary>
        public PDFCodabarBarcode(string data, double left, double top) : this()
        {
            Data = data;
            this.left = left;
            this.top = top;
        }

        public PDFCodabarBarcode(string data) : this(data, 0d, 0d)
        {
        }

        /// <summary>
        /// Every check value is 0, so this table gives no weights to a checksum. Digits, '-' and
        /// '$' have two wide elements and the other six characters have three, so their patterns
        /// are one module longer when a wide element counts as 2.
        /// </summary>
        protected override void Initialize()
        {
            // A and B get patterns below but are not in allowedSymbols, so they act only as frame
            // characters and never as data.
            startSymbol = 'A';
            stopSymbol = 'B';
            allowedSymbols = "0123456789-$:/.+";

            barcodeSymbols['0'] = new BitGrids.BarcodeSymbol('0', 0, new byte[] {1, 1, 1, 1, 1, 2, 2});
            barcodeSymbols['1'] = new BitGrids.BarcodeSymbol('1', 0, new byte[] {1, 1, 1, 1, 2, 2, 1});
            barcodeSymbols['2'] = new BitGrids.BarcodeSymbol('2', 0, new byte[] {1, 1, 1, 2, 1, 1, 2});
            barcodeSymbols['3'] = new BitGrids.BarcodeSymbol('3', 0, new byte[] {2, 2, 1, 1, 1, 1, 1});
            barcodeSymbols['4'] = new BitGrids.BarcodeSymbol('4', 0, new byte[] {1, 1, 2, 1, 1, 2, 1});
            barcodeSymbols['5'] = new BitGrids.BarcodeSymbol('5', 0, new byte[] {2, 1, 1, 1, 1, 2, 1});
            barcodeSymbols['6'] = new BitGrids.BarcodeSymbol('6', 0, new byte[] {1, 2, 1, 1, 1, 1, 2});
            barcodeSymbols['7'] = new BitGrids.BarcodeSymbol('7', 0, new byte[] {1, 2, 1, 1, 2, 1, 1});
            barcodeSymbols['8'] = new BitGrids.BarcodeSymbol('8', 0, new byte[] {1, 2, 2, 1, 1, 1, 1});
            barcodeSymbols['9'] = new BitGrids.BarcodeSymbol('9', 0, new byte[] {2, 1, 1, 2, 1, 1, 1});
            barcodeSymbols['-'] = new BitGrids.BarcodeSymbol('-', 0, new byte[] {1, 1, 1, 2, 2, 1, 1});
            barcodeSymbols['$'] = new BitGrids.BarcodeSymbol('$', 0, new byte[] {1, 1, 2, 2, 1, 1, 1});
            barcodeSymbols[':'] = new BitGrids.BarcodeSymbol(':', 0, new byte[] {2, 1, 1, 1, 2, 1, 2});
            barcodeSymbols['/'] = new BitGrids.BarcodeSymbol('/', 0, new byte[] {2, 1, 2, 1, 1, 1, 2});
            barcodeSymbols['.'] = new BitGrids.BarcodeSymbol('.', 0, new byte[] {2, 1, 2, 1, 2, 1, 1});
            barcodeSymbols['+'] = new BitGrids.BarcodeSymbol('+', 0, new byte[] {1, 1, 2, 1, 2, 1, 2});
            barcodeSymbols['A'] = new BitGrids.BarcodeSymbol('A', 0, new byte[] {1, 1, 2, 2, 1, 2, 1});
            barcodeSymbols['B'] = new BitGrids.BarcodeSymbol('B', 0, new byte[] {1, 2, 1, 2, 1, 1, 2});
        }
    }
}

/*
 * Defines a Code 11 linear barcode for digits and '-', framed by '*' on both sides, and Initialize
 * turns checksums on. Each character's check value (0 to 10) feeds GetCheckSumSymbols. That method
 * computes a C symbol over the data and, for long data, a K symbol over the data plus C, and maps
 * each modulo-11 sum back to a character through GetSymbolByValue.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    public class PDFCode11Barcode : PDFUnidimensionalBarcode
    {
        public PDFCode11Barcode()
        {
        }

        public PDFCode11Barcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode11Barcode(string data) : this(data, 0d, 0d)
        {
        }

        protected override void Initialize()
        {
            startSymbol = '*';
            stopSymbol = '*';
            allowedSymbols = "0123456789-";
            enableCheckSum = true;

            barcodeSymbols['0'] = new BitGrids.BarcodeSymbol('0', 0, new byte[] {1, 1, 1, 1, 2});
            barcodeSymbols['1'] = new BitGrids.BarcodeSymbol('1', 1, new byte[] {2, 1, 1, 1, 2});
            barcodeSymbols['2'] = new BitGrids.BarcodeSymbol('2', 2, new byte[] {1, 2, 1, 1, 2});
            barcodeSymbols['3'] = new BitGrids.BarcodeSymbol('3', 3, new byte[] {2, 2, 1, 1, 1});
            barcodeSymbols['4'] = new BitGrids.BarcodeSymbol('4', 4, new byte[] {1, 1, 2, 1, 2});
            barcodeSymbols['5'] = new BitGrids.BarcodeSymbol('5', 5, new byte[] {2, 1, 2, 1, 1});
            barcodeSymbols['6'] = new BitGrids.BarcodeSymbol('6', 6, new byte[] {1, 2, 2, 1, 1});
            barcodeSymbols['7'] = new BitGrids.BarcodeSymbol('7', 7, new byte[] {1, 1, 1, 2, 2});
            barcodeSymbols['8'] = new BitGrids.BarcodeSymbol('8', 8, new byte[] {2, 1, 1, 2, 1});
            barcodeSymbols['9'] = new BitGrids.BarcodeSymbol('9', 9, new byte[] {2, 1, 1, 1, 1});
            barcodeSymbols['-'] = new BitGrids.BarcodeSymbol('-', 10, new byte[] {1, 1, 2, 1, 1});
            barcodeSymbols['*'] = new BitGrids.BarcodeSymbol('*', 0, new byte[] {1, 1, 2, 2, 1});
        }

        /// <summary>
        /// Returns null when checksums are off; otherwise an array with C first, followed by K when
        /// K's lookup gave a character other than '\0'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char symbol10 = '\0';
                char symbol9 = '\0';

                int sum = 0;
                // This local copy lets C be appended for the K pass while the field keeps its
                // value.
                string data = this.data;
                int len = data.Length;
                int i, w;
                BitGrids.BarcodeSymbol symbol;
                for (i = 0; i < len; i++)
                {
                    // Weights run 1, 2, ... 10 from the rightmost character and then restart at 1.
                    // For "123": 1×3 + 2×2 + 3×1 = 10, and 10 mod 11 = 10 is the value looked up
                    // for C.
                    w = (len - i) % 10;
                    if (w == 0)
                        w = 10;
                    symbol = (BitGrids.BarcodeSymbol) barcodeSymbols[data[i]];
                    // A character missing from barcodeSymbols adds nothing to the sum but still
                    // uses up its weight.
                    if (symbol != null)
                        sum += symbol.CheckValue * w;
                }
                sum %= 11;
                symbol10 = GetSymbolByValue(sum);
                if (symbol10 != '\0')
                    data += symbol10;

                // This length includes the appended C, so nine data characters are already enough
                // to get K. K uses weights 1 to 9 from the right, restarting after 9.
                if (data.Length >= 10)
                {
                    sum = 0;
                    len = data.Length;
                    for (i = 0; i < len; i++)
                    {
                        w = (len - i) % 9;
                        if (w == 0)
                            w = 9;
                        symbol = (BitGrids.BarcodeSymbol) barcodeSymbols[data[i]];
                        if (symbol != null)
                            sum += symbol.CheckValue * w;
                    }
                    sum %= 11;
                    symbol9 = GetSymbolByValue(sum);
                }
                int checkSymbolsCount = 1;
                if (symbol9 != '\0')
                    checkSymbolsCount++;

                char[] checkSymbols = new char[checkSymbolsCount];
                checkSymbols[0] = symbol10;
                if (symbol9 != '\0')
                    checkSymbols[1] = symbol9;
                return checkSymbols;
            }
            return null;
        }
    }
}

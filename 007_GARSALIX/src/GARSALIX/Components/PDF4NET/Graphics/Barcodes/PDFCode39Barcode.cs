/*
 * Fills the inherited symbol table with the Code 39 patterns and, when check sums are enabled,
 * works out the modulo 43 check character. Initialize sets the frame character, the set of
 * characters allowed in the data and one table entry per character. GetCheckSumSymbols then looks
 * each character to encode up in that same table, so the table has to be filled before a check
 * character is asked for.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 39 (3 of 9): digits, upper-case letters and - . space $ / + %, framed by '*'. Each
    /// symbol has five bars and four spaces, three of them wide (three modules).
    /// </summary>
    public class PDFCode39Barcode : PDFUnidimensionalBarcode
    {
        public PDFCode39Barcode()
        {
        }

        public PDFCode39Barcode(string data, double left, double top) : base(data, left, top)
        {
        }

        /// <summary>
        /// Places the barcode at 0, 0.
        /// </summary>
        public PDFCode39Barcode(string data) : this(data, 0d, 0d)
        {
        }

        /// <summary>
        /// The check value of each symbol is its position in the Code 39 character set, 0 to 42.
        /// </summary>
        protected override void Initialize()
        {
            // '*' is both the start and the stop symbol and is kept out of allowedSymbols.
            startSymbol = '*';
            stopSymbol = '*';
            // A character's index in this string equals the check value given to it below: digits
            // are 0 to 9, letters 10 to 35, then - . space $ / + % are 36 to 42.
            allowedSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

            // Each array holds nine widths in modules, with bars at even positions and spaces at
            // odd ones; every symbol has exactly three widths of 3, so each spans 6 + 9 = 15
            // modules.
            barcodeSymbols['0'] = new BitGrids.BarcodeSymbol('0', 0, new byte[] {1, 1, 1, 3, 3, 1, 3, 1, 1});
            barcodeSymbols['1'] = new BitGrids.BarcodeSymbol('1', 1, new byte[] {3, 1, 1, 3, 1, 1, 1, 1, 3});
            barcodeSymbols['2'] = new BitGrids.BarcodeSymbol('2', 2, new byte[] {1, 1, 3, 3, 1, 1, 1, 1, 3});
            barcodeSymbols['3'] = new BitGrids.BarcodeSymbol('3', 3, new byte[] {3, 1, 3, 3, 1, 1, 1, 1, 1});
            barcodeSymbols['4'] = new BitGrids.BarcodeSymbol('4', 4, new byte[] {1, 1, 1, 3, 3, 1, 1, 1, 3});
            barcodeSymbols['5'] = new BitGrids.BarcodeSymbol('5', 5, new byte[] {3, 1, 1, 3, 3, 1, 1, 1, 1});
            barcodeSymbols['6'] = new BitGrids.BarcodeSymbol('6', 6, new byte[] {1, 1, 3, 3, 3, 1, 1, 1, 1});
            barcodeSymbols['7'] = new BitGrids.BarcodeSymbol('7', 7, new byte[] {1, 1, 1, 3, 1, 1, 3, 1, 3});
            barcodeSymbols['8'] = new BitGrids.BarcodeSymbol('8', 8, new byte[] {3, 1, 1, 3, 1, 1, 3, 1, 1});
            barcodeSymbols['9'] = new BitGrids.BarcodeSymbol('9', 9, new byte[] {1, 1, 3, 3, 1, 1, 3, 1, 1});
            // The letters reuse the digits' bar pairs in order, 1 to 9 then 0, so A has the bars
            // of '1' and J those of '0'; only the wide space moves, from position 3 for the digits
            // to position 5 for A to J.
            barcodeSymbols['A'] = new BitGrids.BarcodeSymbol('A', 10, new byte[] {3, 1, 1, 1, 1, 3, 1, 1, 3});
            barcodeSymbols['B'] = new BitGrids.BarcodeSymbol('B', 11, new byte[] {1, 1, 3, 1, 1, 3, 1, 1, 3});
            barcodeSymbols['C'] = new BitGrids.BarcodeSymbol('C', 12, new byte[] {3, 1, 3, 1, 1, 3, 1, 1, 1});
            barcodeSymbols['D'] = new BitGrids.BarcodeSymbol('D', 13, new byte[] {1, 1, 1, 1, 3, 3, 1, 1, 3});
            barcodeSymbols['E'] = new BitGrids.BarcodeSymbol('E', 14, new byte[] {3, 1, 1, 1, 3, 3, 1, 1, 1});
            barcodeSymbols['F'] = new BitGrids.BarcodeSymbol('F', 15, new byte[] {1, 1, 3, 1, 3, 3, 1, 1, 1});
            barcodeSymbols['G'] = new BitGrids.BarcodeSymbol('G', 16, new byte[] {1, 1, 1, 1, 1, 3, 3, 1, 3});
            barcodeSymbols['H'] = new BitGrids.BarcodeSymbol('H', 17, new byte[] {3, 1, 1, 1, 1, 3, 3, 1, 1});
            barcodeSymbols['I'] = new BitGrids.BarcodeSymbol('I', 18, new byte[] {1, 1, 3, 1, 1, 3, 3, 1, 1});
            barcodeSymbols['J'] = new BitGrids.BarcodeSymbol('J', 19, new byte[] {1, 1, 1, 1, 3, 3, 3, 1, 1});
            // K to T repeat the same bar pairs, with the wide space at position 7.
            barcodeSymbols['K'] = new BitGrids.BarcodeSymbol('K', 20, new byte[] {3, 1, 1, 1, 1, 1, 1, 3, 3});
            barcodeSymbols['L'] = new BitGrids.BarcodeSymbol('L', 21, new byte[] {1, 1, 3, 1, 1, 1, 1, 3, 3});
            barcodeSymbols['M'] = new BitGrids.BarcodeSymbol('M', 22, new byte[] {3, 1, 3, 1, 1, 1, 1, 3, 1});
            barcodeSymbols['N'] = new BitGrids.BarcodeSymbol('N', 23, new byte[] {1, 1, 1, 1, 3, 1, 1, 3, 3});
            barcodeSymbols['O'] = new BitGrids.BarcodeSymbol('O', 24, new byte[] {3, 1, 1, 1, 3, 1, 1, 3, 1});
            barcodeSymbols['P'] = new BitGrids.BarcodeSymbol('P', 25, new byte[] {1, 1, 3, 1, 3, 1, 1, 3, 1});
            barcodeSymbols['Q'] = new BitGrids.BarcodeSymbol('Q', 26, new byte[] {1, 1, 1, 1, 1, 1, 3, 3, 3});
            barcodeSymbols['R'] = new BitGrids.BarcodeSymbol('R', 27, new byte[] {3, 1, 1, 1, 1, 1, 3, 3, 1});
            barcodeSymbols['S'] = new BitGrids.BarcodeSymbol('S', 28, new byte[] {1, 1, 3, 1, 1, 1, 3, 3, 1});
            barcodeSymbols['T'] = new BitGrids.BarcodeSymbol('T', 29, new byte[] {1, 1, 1, 1, 3, 1, 3, 3, 1});
            // U to Z, '-', '.', space and '*' repeat them again, with the wide space at position
            // 1.
            barcodeSymbols['U'] = new BitGrids.BarcodeSymbol('U', 30, new byte[] {3, 3, 1, 1, 1, 1, 1, 1, 3});
            barcodeSymbols['V'] = new BitGrids.BarcodeSymbol('V', 31, new byte[] {1, 3, 3, 1, 1, 1, 1, 1, 3});
            barcodeSymbols['W'] = new BitGrids.BarcodeSymbol('W', 32, new byte[] {3, 3, 3, 1, 1, 1, 1, 1, 1});
            barcodeSymbols['X'] = new BitGrids.BarcodeSymbol('X', 33, new byte[] {1, 3, 1, 1, 3, 1, 1, 1, 3});
            barcodeSymbols['Y'] = new BitGrids.BarcodeSymbol('Y', 34, new byte[] {3, 3, 1, 1, 3, 1, 1, 1, 1});
            barcodeSymbols['Z'] = new BitGrids.BarcodeSymbol('Z', 35, new byte[] {1, 3, 3, 1, 3, 1, 1, 1, 1});
            barcodeSymbols['-'] = new BitGrids.BarcodeSymbol('-', 36, new byte[] {1, 3, 1, 1, 1, 1, 3, 1, 3});
            barcodeSymbols['.'] = new BitGrids.BarcodeSymbol('.', 37, new byte[] {3, 3, 1, 1, 1, 1, 3, 1, 1});
            barcodeSymbols[' '] = new BitGrids.BarcodeSymbol(' ', 38, new byte[] {1, 3, 3, 1, 1, 1, 3, 1, 1});
            // $, /, + and % have no wide bar; their three wide elements are all spaces.
            barcodeSymbols['$'] = new BitGrids.BarcodeSymbol('$', 39, new byte[] {1, 3, 1, 3, 1, 3, 1, 1, 1});
            barcodeSymbols['/'] = new BitGrids.BarcodeSymbol('/', 40, new byte[] {1, 3, 1, 3, 1, 1, 1, 3, 1});
            barcodeSymbols['+'] = new BitGrids.BarcodeSymbol('+', 41, new byte[] {1, 3, 1, 1, 1, 3, 1, 3, 1});
            barcodeSymbols['%'] = new BitGrids.BarcodeSymbol('%', 42, new byte[] {1, 1, 1, 3, 1, 3, 1, 3, 1});
            barcodeSymbols['*'] = new BitGrids.BarcodeSymbol('*', 0, new byte[] {1, 3, 1, 1, 3, 1, 3, 1, 1});
        }

        /// <summary>
        /// The optional modulo 43 check character: the sum of the check values modulo 43.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            // With check sums off, the method returns null rather than an empty array.
            if (enableCheckSum)
            {
                int sum = 0;
                // The sum runs over the text from GetDataToEncode, not over data as given.
                string encoded = GetDataToEncode(data);
                for (int i = 0; i < encoded.Length; i++)
                {
                    BitGrids.BarcodeSymbol symbol = (BitGrids.BarcodeSymbol) barcodeSymbols[encoded[i]];
                    // A null lookup adds nothing to the sum.
                    if (symbol != null)
                        sum += symbol.CheckValue;
                }
                // For the encoded text CODE39, the values 12 + 24 + 13 + 14 + 3 + 9 give 75, and
                // 75 % 43 = 32, the check value of 'W'; GetSymbolByValue maps the value back to a
                // character.
                return new char[] {GetSymbolByValue(sum % 43)};
            }
            return null;
        }
    }
}

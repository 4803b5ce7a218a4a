/*
 * Fills the Code 128 tables of PDFCode128Barcode with a second character set: printable chars from
 * space to 127 plus a few reserved chars. Initialize runs the base setup and then sets startSymbol
 * to 253 and writes allowedSymbols. It also registers a BarcodeSymbol (code value plus bar and
 * space widths) for each listed char, for the switch and start keys, and for the char 255 stop
 * entry. The constructors forward to the base and clear isMixedBarcode, and GetDataToEncode leaves
 * the text unchanged, so it keeps the same characters this table is keyed by.
 */
using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    /// <summary>
    /// Represents a Code 128 barcode that uses code set B.
    /// <seealso cref="PDFCode128ABarcode"/>
    /// <seealso cref="PDFCode128Barcode"/>
    /// </summary>
    public class PDFCode128BBarcode : PDFCode128Barcode
    {
        /// <summary>
        /// Uses the same char 244 and value 98 as the A table. It is listed in allowedSymbols here
        /// as well, so data may contain it.
        /// </summary>
        internal const char ShiftSymbol = (char)244;
        /// <summary>
        /// Char 252 maps to value 99 in both tables. Here too it has an entry but is not listed in
        /// allowedSymbols.
        /// </summary>
        internal const char CodeCSymbol = (char)252;
        /// <summary>
        /// Key for value 101 in this table, in place of the A table's char 251, which is value 100.
        /// The widths of this entry equal those of the A table's char 243.
        /// </summary>
        internal const char CodeASymbol = (char)250;

        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type B.
        /// </summary>
        public PDFCode128BBarcode()
            : base()
        {
            // Runs after the base constructor, so this value replaces whatever the base assigned.
            // The data-and-position overload repeats the reset.
            this.isMixedBarcode = false;
        }

        
        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type B with given data to render and page coordinates.
        /// </summary>
        /// <param name="data">Data to render by Code 128 barcode type B.</param>
        /// <param name="left">Page left coordinate.</param>
        /// <param name="top">Page top coordinate.</param>
        public PDFCode128BBarcode(string data, double left, double top)
            : base(data, left, top)
        {
            // All three constructors end with isMixedBarcode false; the one-argument overload
            // reaches this line by chaining here with left and top of 0.
            this.isMixedBarcode = false;
        }


        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type B with given data to render.
        /// </summary>
        /// <param name="data">Data to render by Code 128 barcode type B.</param>
        public PDFCode128BBarcode(string data)
            : this(data, 0.0, 0.0)
        { }

        #region Overrides
        /// <summary>
        /// Initializes this PDFCode128BBarcode instance.
        /// </summary>
        protected override void Initialize()
        {
            // Runs before the assignments below, so the startSymbol and allowedSymbols values set
            // in this method are the ones kept rather than any set by the base.
            base.Initialize();

            // Char 253 is the key of the entry with value 104 near the end of this method. It
            // differs from the A table's start char 249, which is value 103, and it is not part of
            // allowedSymbols.
            this.startSymbol = (char)253;

            // Chars 32 through 127 appear in order, so a char's index in this string is its code
            // minus 32, which is also its code value; for example 'a' (97) sits at index 65. Chars
            // 240 to 243 and ShiftSymbol follow. Control chars 0 to 31 are absent, as are
            // CodeCSymbol, CodeASymbol, the start char and char 255.
            this.allowedSymbols = " " +
                                "!" +
                                "\"" +
                                "#" +
                                "$" +
                                "%" +
                                "&" +
                                "'" +
                                "(" +
                                ")" +
                                "*" +
                                "+" +
                                "," +
                                "-" +
                                "." +
                                "/" +
                                "0123456789" +
                                ":;<=>?@" +
                                "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                                "[\\]^_" +
                                "`" + 
                                "abcdefghijklmnopqrstuvwxyz" +
                                "{|}~" + ((char)127) +
                                (char)240 +
                                (char)241 +
                                (char)242 +
                                (char)243 +
                                ShiftSymbol;
            // Across the text range the value is char - 32, so '!' (33) gives 1 and '~' (126)
            // gives 94. The widths are the ones the A table assigns to the same values.
            this.barcodeSymbols[' '] =
                                new BarcodeSymbol(' ', 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            this.barcodeSymbols['!'] =
                new BarcodeSymbol('!', 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            this.barcodeSymbols['"'] =
                new BarcodeSymbol('"', 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            this.barcodeSymbols['#'] =
                new BarcodeSymbol('#', 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            this.barcodeSymbols['$'] =
                new BarcodeSymbol('$', 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            this.barcodeSymbols['%'] =
                new BarcodeSymbol('%', 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            this.barcodeSymbols['&'] =
                new BarcodeSymbol('&', 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            this.barcodeSymbols['\''] =
                new BarcodeSymbol('\'', 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            this.barcodeSymbols['('] =
                new BarcodeSymbol('(', 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            this.barcodeSymbols[')'] =
                new BarcodeSymbol(')', 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            this.barcodeSymbols['*'] =
                new BarcodeSymbol('*', 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            this.barcodeSymbols['+'] =
                new BarcodeSymbol('+', 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            this.barcodeSymbols[','] =
                new BarcodeSymbol(',', 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            this.barcodeSymbols['-'] =
                new BarcodeSymbol('-', 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            this.barcodeSymbols['.'] =
                new BarcodeSymbol('.', 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            this.barcodeSymbols['/'] =
                new BarcodeSymbol('/', 15, new byte[] { 1, 1, 3, 2, 2, 2 });

            /** Start numbers  */
            this.barcodeSymbols['0'] = new BarcodeSymbol('0', 16,
                    new byte[] { 1, 2, 3, 1, 2, 2 });
            // Digits keep the same offset, so '1' (49) is value 17 and '9' (57) is value 25,
            // exactly as in the A table.
            this.barcodeSymbols['1'] = new BarcodeSymbol('1', 17,
                    new byte[] { 1, 2, 3, 2, 2, 1 });
            this.barcodeSymbols['2'] = new BarcodeSymbol('2', 18,
                    new byte[] { 2, 2, 3, 2, 1, 1 });
            this.barcodeSymbols['3'] = new BarcodeSymbol('3', 19,
                    new byte[] { 2, 2, 1, 1, 3, 2 });
            this.barcodeSymbols['4'] = new BarcodeSymbol('4', 20,
                    new byte[] { 2, 2, 1, 2, 3, 1 });
            this.barcodeSymbols['5'] = new BarcodeSymbol('5', 21,
                    new byte[] { 2, 1, 3, 2, 1, 2 });
            this.barcodeSymbols['6'] = new BarcodeSymbol('6', 22,
                    new byte[] { 2, 2, 3, 1, 1, 2 });
            this.barcodeSymbols['7'] = new BarcodeSymbol('7', 23,
                    new byte[] { 3, 1, 2, 1, 3, 1 });
            this.barcodeSymbols['8'] = new BarcodeSymbol('8', 24,
                    new byte[] { 3, 1, 1, 2, 2, 2 });
            this.barcodeSymbols['9'] = new BarcodeSymbol('9', 25,
                    new byte[] { 3, 2, 1, 1, 2, 2 });
            this.barcodeSymbols[':'] = new BarcodeSymbol(':', 26,
                    new byte[] { 3, 2, 1, 2, 2, 1 });
            this.barcodeSymbols[';'] = new BarcodeSymbol(';', 27,
                    new byte[] { 3, 1, 2, 2, 1, 2 });
            this.barcodeSymbols['<'] = new BarcodeSymbol('<', 28,
                    new byte[] { 3, 2, 2, 1, 1, 2 });
            this.barcodeSymbols['='] = new BarcodeSymbol('=', 29,
                    new byte[] { 3, 2, 2, 2, 1, 1 });
            this.barcodeSymbols['>'] = new BarcodeSymbol('>', 30,
                    new byte[] { 2, 1, 2, 1, 2, 3 });
            this.barcodeSymbols['?'] = new BarcodeSymbol('?', 31,
                    new byte[] { 2, 1, 2, 3, 2, 1 });

            // '@' (64) through '_' (95) take values 32 to 63. These are the same pairs the A table
            // uses, since both tables share these printable chars.
            this.barcodeSymbols['@'] = new BarcodeSymbol('@', 32,
                            new byte[] { 2, 3, 2, 1, 2, 1 });
            this.barcodeSymbols['A'] = new BarcodeSymbol('A', 33,
                    new byte[] { 1, 1, 1, 3, 2, 3 });
            this.barcodeSymbols['B'] = new BarcodeSymbol('B', 34,
                    new byte[] { 1, 3, 1, 1, 2, 3 });
            this.barcodeSymbols['C'] = new BarcodeSymbol('C', 35,
                    new byte[] { 1, 3, 1, 3, 2, 1 });
            this.barcodeSymbols['D'] = new BarcodeSymbol('D', 36,
                    new byte[] { 1, 1, 2, 3, 1, 3 });
            this.barcodeSymbols['E'] = new BarcodeSymbol('E', 37,
                    new byte[] { 1, 3, 2, 1, 1, 3 });
            this.barcodeSymbols['F'] = new BarcodeSymbol('F', 38,
                    new byte[] { 1, 3, 2, 3, 1, 1 });
            this.barcodeSymbols['G'] = new BarcodeSymbol('G', 39,
                    new byte[] { 2, 1, 1, 3, 1, 3 });
            this.barcodeSymbols['H'] = new BarcodeSymbol('H', 40,
                    new byte[] { 2, 3, 1, 1, 1, 3 });
            this.barcodeSymbols['I'] = new BarcodeSymbol('I', 41,
                    new byte[] { 2, 3, 1, 3, 1, 1 });
            this.barcodeSymbols['J'] = new BarcodeSymbol('J', 42,
                    new byte[] { 1, 1, 2, 1, 3, 3 });
            this.barcodeSymbols['K'] = new BarcodeSymbol('K', 43,
                    new byte[] { 1, 1, 2, 3, 3, 1 });
            this.barcodeSymbols['L'] = new BarcodeSymbol('L', 44,
                    new byte[] { 1, 3, 2, 1, 3, 1 });
            this.barcodeSymbols['M'] = new BarcodeSymbol('M', 45,
                    new byte[] { 1, 1, 3, 1, 2, 3 });
            this.barcodeSymbols['N'] = new BarcodeSymbol('N', 46,
                    new byte[] { 1, 1, 3, 3, 2, 1 });
            this.barcodeSymbols['O'] = new BarcodeSymbol('O', 47,
                    new byte[] { 1, 3, 3, 1, 2, 1 });

            // 'P' (80) through 'Z' (90) take values 48 to 58; for example 'X' is 56 with widths
            // 3,3,1,1,2,1.
            this.barcodeSymbols['P'] = new BarcodeSymbol('P', 48,
                    new byte[] { 3, 1, 3, 1, 2, 1 });
            this.barcodeSymbols['Q'] = new BarcodeSymbol('Q', 49,
                    new byte[] { 2, 1, 1, 3, 3, 1 });
            this.barcodeSymbols['R'] = new BarcodeSymbol('R', 50,
                    new byte[] { 2, 3, 1, 1, 3, 1 });
            this.barcodeSymbols['S'] = new BarcodeSymbol('S', 51,
                    new byte[] { 2, 1, 3, 1, 1, 3 });
            this.barcodeSymbols['T'] = new BarcodeSymbol('T', 52,
                    new byte[] { 2, 1, 3, 3, 1, 1 });
            this.barcodeSymbols['U'] = new BarcodeSymbol('U', 53,
                    new byte[] { 2, 1, 3, 1, 3, 1 });
            this.barcodeSymbols['V'] = new BarcodeSymbol('V', 54,
                    new byte[] { 3, 1, 1, 1, 2, 3 });
            this.barcodeSymbols['W'] = new BarcodeSymbol('W', 55,
                    new byte[] { 3, 1, 1, 3, 2, 1 });
            this.barcodeSymbols['X'] = new BarcodeSymbol('X', 56,
                    new byte[] { 3, 3, 1, 1, 2, 1 });
            this.barcodeSymbols['Y'] = new BarcodeSymbol('Y', 57,
                    new byte[] { 3, 1, 2, 1, 1, 3 });
            this.barcodeSymbols['Z'] = new BarcodeSymbol('Z', 58,
                    new byte[] { 3, 1, 2, 3, 1, 1 });
            this.barcodeSymbols['['] = new BarcodeSymbol('[', 59,
                    new byte[] { 3, 3, 2, 1, 1, 1 });
            this.barcodeSymbols['\\'] = new BarcodeSymbol('\\', 60,
                    new byte[] { 3, 1, 4, 1, 1, 1 });
            this.barcodeSymbols[']'] = new BarcodeSymbol(']', 61,
                    new byte[] { 2, 2, 1, 4, 1, 1 });
            this.barcodeSymbols['^'] = new BarcodeSymbol('^', 62,
                    new byte[] { 4, 3, 1, 1, 1, 1 });
            this.barcodeSymbols['_'] = new BarcodeSymbol('_', 63,
                   new byte[] { 1, 1, 1, 2, 2, 4 });

            // From '`' (96) onward the chars are not in the A table. The values 64 to 95 they take
            // here belong there to control chars 0 to 31; for example '`' and char 0 both get
            // value 64 with widths 1,1,1,4,2,2.
            this.barcodeSymbols['`'] = new BarcodeSymbol('`', 64,
                new byte[] { 1, 1, 1, 4, 2, 2 });

            // Lowercase 'a' to 'z' take values 65 to 90. For example 'm' (109) becomes 77 with
            // widths 4,1,3,1,1,1, which add up to 11 like the other six-width entries.
            this.barcodeSymbols['a'] = new BarcodeSymbol('a', 65,
                new byte[] { 1, 2, 1, 1, 2, 4 });
            this.barcodeSymbols['b'] = new BarcodeSymbol('b', 66,
                new byte[] { 1, 2, 1, 4, 2, 1 });
            this.barcodeSymbols['c'] = new BarcodeSymbol('c', 67,
                new byte[] { 1, 4, 1, 1, 2, 2 });
            this.barcodeSymbols['d'] = new BarcodeSymbol('d', 68,
                new byte[] { 1, 4, 1, 2, 2, 1 });
            this.barcodeSymbols['e'] = new BarcodeSymbol('e', 69,
                new byte[] { 1, 1, 2, 2, 1, 4 });
            this.barcodeSymbols['f'] = new BarcodeSymbol('f', 70,
                new byte[] { 1, 1, 2, 4, 1, 2 });
            this.barcodeSymbols['g'] = new BarcodeSymbol('g', 71,
                new byte[] { 1, 2, 2, 1, 1, 4 });
            this.barcodeSymbols['h'] = new BarcodeSymbol('h', 72,
                new byte[] { 1, 2, 2, 4, 1, 1 });
            this.barcodeSymbols['i'] = new BarcodeSymbol('i', 73,
                new byte[] { 1, 4, 2, 1, 1, 2 });
            this.barcodeSymbols['j'] = new BarcodeSymbol('j', 74,
                new byte[] { 1, 4, 2, 2, 1, 1 });
            this.barcodeSymbols['k'] = new BarcodeSymbol('k', 75,
                new byte[] { 2, 4, 1, 2, 1, 1 });
            this.barcodeSymbols['l'] = new BarcodeSymbol('l', 76,
                new byte[] { 2, 2, 1, 1, 1, 4 });
            this.barcodeSymbols['m'] = new BarcodeSymbol('m', 77,
                new byte[] { 4, 1, 3, 1, 1, 1 });
            this.barcodeSymbols['n'] = new BarcodeSymbol('n', 78,
                new byte[] { 2, 4, 1, 1, 1, 2 });
            this.barcodeSymbols['o'] = new BarcodeSymbol('o', 79,
                new byte[] { 1, 3, 4, 1, 1, 1 });

            // 'p' (112) is value 80 with widths 1,1,1,2,4,2, the pair the A table gives to control
            // char 16.
            this.barcodeSymbols['p'] = new BarcodeSymbol('p', 80,
                new byte[] { 1, 1, 1, 2, 4, 2 });
            this.barcodeSymbols['q'] = new BarcodeSymbol('q', 81,
                new byte[] { 1, 2, 1, 1, 4, 2 });
            this.barcodeSymbols['r'] = new BarcodeSymbol('r', 82,
                new byte[] { 1, 2, 1, 2, 4, 1 });
            this.barcodeSymbols['s'] = new BarcodeSymbol('s', 83,
                new byte[] { 1, 1, 4, 2, 1, 2 });
            this.barcodeSymbols['t'] = new BarcodeSymbol('t', 84,
                new byte[] { 1, 2, 4, 1, 1, 2 });
            this.barcodeSymbols['u'] = new BarcodeSymbol('u', 85,
                new byte[] { 1, 2, 4, 2, 1, 1 });
            this.barcodeSymbols['v'] = new BarcodeSymbol('v', 86,
                new byte[] { 4, 1, 1, 2, 1, 2 });
            this.barcodeSymbols['w'] = new BarcodeSymbol('w', 87,
                new byte[] { 4, 2, 1, 1, 1, 2 });
            this.barcodeSymbols['x'] = new BarcodeSymbol('x', 88,
                new byte[] { 4, 2, 1, 2, 1, 1 });
            this.barcodeSymbols['y'] = new BarcodeSymbol('y', 89,
                new byte[] { 2, 1, 2, 1, 4, 1 });
            this.barcodeSymbols['z'] = new BarcodeSymbol('z', 90,
                new byte[] { 2, 1, 4, 1, 2, 1 });
            this.barcodeSymbols['{'] = new BarcodeSymbol('{', 91,
                new byte[] { 4, 1, 2, 1, 2, 1 }); 
            this.barcodeSymbols['|'] = new BarcodeSymbol('|', 92,
                new byte[] { 1, 1, 1, 1, 4, 3 }); 
            this.barcodeSymbols['}'] = new BarcodeSymbol('}', 93,
                new byte[] { 1, 1, 1, 3, 4, 1 });
            this.barcodeSymbols['~'] = new BarcodeSymbol('~', 94,
                new byte[] { 1, 3, 1, 1, 4, 1 });
            // Char 127 is the last text char and takes value 95, the highest value reached from
            // text in this table.
            this.barcodeSymbols[((char)127)] = new BarcodeSymbol((char)127, 95,
                new byte[] { 1, 1, 4, 1, 1, 3 });

            // Chars 240 to 242 keep the values 102, 97 and 96 they have in the A table, with the
            // same widths, so these three mean the same in either class.
            this.barcodeSymbols[(char)240] = new BarcodeSymbol((char)240, 102,
                new byte[] { 4, 1, 1, 1, 3, 1 });
            this.barcodeSymbols[(char)241] = new BarcodeSymbol((char)241, 97,
                new byte[] { 4, 1, 1, 1, 1, 3 });
            this.barcodeSymbols[(char)242] = new BarcodeSymbol((char)242, 96,
                new byte[] { 1, 1, 4, 3, 1, 1 });
            // Char 243 becomes value 100 here but value 101 in the A table. Its widths follow the
            // value and match the A table's CodeBSymbol entry.
            this.barcodeSymbols[(char)243] = new BarcodeSymbol((char)243, 100,
                new byte[] { 1, 1, 4, 1, 3, 1 });
            // ShiftSymbol must have an entry because allowedSymbols lists it. Value 98 lies above
            // every value a text char reaches here.
            this.barcodeSymbols[ShiftSymbol] = new BarcodeSymbol(ShiftSymbol, 98,
                new byte[] { 4, 1, 1, 3, 1, 1 });
            // CodeCSymbol has value 99 with widths 1,1,3,1,4,1, identical to its entry in the A
            // table.
            this.barcodeSymbols[CodeCSymbol] = new BarcodeSymbol(CodeCSymbol, 99,
                new byte[] { 1, 1, 3, 1, 4, 1 });
            // CodeASymbol takes value 101, whose widths equal the A table's char 243 entry. It is
            // not listed in allowedSymbols.
            this.barcodeSymbols[CodeASymbol] = new BarcodeSymbol(CodeASymbol, 101,
                new byte[] { 3, 1, 1, 1, 4, 1 });
            // Start entry for char 253 with value 104, the highest value in either table. The stop
            // entry after it uses char 255 with value -1 and seven widths adding up to 13, as in
            // the A table.
            this.barcodeSymbols[(char)253] = new BarcodeSymbol((char)253, 104,
                new byte[] { 2, 1, 1, 2, 1, 4 });

            /* Stop symbol */
            this.barcodeSymbols[(char)255] =
                new BarcodeSymbol((char)255,
                                  -1,
                                  new byte[] { 2, 3, 3, 1, 1, 1, 2 });
        }

        /// <summary>
        /// Gets the original barcode data to encode.
        /// </summary>
        /// <param name="originalData">The original data.</param>
        /// <returns>Original barcode data to encode.</returns>
        protected override string GetDataToEncode(string originalData)
        {
            // Returns the argument as given, including null or empty input. No character is
            // mapped, escaped or checked in this class.
            return originalData;
        }
        #endregion
    }
}

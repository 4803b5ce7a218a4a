/*
 * Builds a Code 128 barcode that uses only code set A. Initialize fills a fixed table that links
 * each accepted character, and each start, stop and special character, to a Code 128 value and a
 * width array. GetDataToEncode passes the data through unchanged. Because isMixedBarcode is false,
 * the inherited GetCheckSumSymbols sums the weighted values and turns the result back into a
 * character with GetSymbolByValue. The mixed PDFCode128Barcode also creates instances of this
 * class and copies entries from its table and AllowedSymbols whenever it writes input in set A.
 */
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Single-set subclass. Every constructor sets isMixedBarcode to false, so GetCheckSumSymbols
    /// finds the check character by value in this class's own table rather than by adding
    /// checkSumOffset.
    /// </summary>
    public class PDFCode128ABarcode : PDFCode128Barcode
    {
        public PDFCode128ABarcode()
        {
            // The implicit base constructor runs first and sets both quiet zones to 10 and
            // isMixedBarcode to true. This body only switches mixed mode off again.
            isMixedBarcode = false;
        }

        public PDFCode128ABarcode(string data, double left, double top) : base(data, left, top)
        {
            // base(data, left, top) chains to the base default constructor, which sets
            // isMixedBarcode to true. It must therefore be reset here, after that chain returns.
            isMixedBarcode = false;
        }

        /// <summary>
        /// Places the barcode at left 0, top 0 through the positioned constructor, which also
        /// switches mixed mode off.
        /// </summary>
        public PDFCode128ABarcode(string data) : this(data, 0, 0) { }

        protected override void Initialize()
        {
            // The base call must come first. It sets the stop symbol 'ÿ', turns the check sum on
            // without displaying it, and assigns the wider allowedSymbols string that the
            // assignment below then narrows.
            base.Initialize();
            // 'ù' has value 103 in this table, and GetCheckSumSymbols starts its sum from the
            // start symbol's value. For data "A" the sum is 103 + 33 × 1 = 136, and 136 % 103 =
            // 33.
            this.startSymbol = 'ù';
            // Accepts characters 0x00 through 0x5F plus ð to ô. The table keys ù, ü, û and ÿ are
            // left out. The mixed encoder reads this string to decide whether a character can be
            // written in set A.
            this.allowedSymbols = "\x00\x01\x02\x03\x04\x05\x06\x07\x08\x09\x0a\x0b\x0c\x0d\x0e\x0f\x10\x11\x12\x13\x14\x15\x16\x17\x18\x19\x1a\x1b\x1c\x1d\x1e\x1f !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_ðñòóô";
            // Each entry is keyed by the same character it holds. Characters 0x00 through 0x1F
            // take values 64 through 95 in order, so '\x05' has value 69.
            this.barcodeSymbols['\x00'] = new BarcodeSymbol('\x00', 64, new byte[] { 1, 1, 1, 4, 2, 2 });
            this.barcodeSymbols['\x01'] = new BarcodeSymbol('\x01', 65, new byte[] { 1, 2, 1, 1, 2, 4 });
            this.barcodeSymbols['\x02'] = new BarcodeSymbol('\x02', 66, new byte[] { 1, 2, 1, 4, 2, 1 });
            this.barcodeSymbols['\x03'] = new BarcodeSymbol('\x03', 67, new byte[] { 1, 4, 1, 1, 2, 2 });
            this.barcodeSymbols['\x04'] = new BarcodeSymbol('\x04', 68, new byte[] { 1, 4, 1, 2, 2, 1 });
            this.barcodeSymbols['\x05'] = new BarcodeSymbol('\x05', 69, new byte[] { 1, 1, 2, 2, 1, 4 });
            this.barcodeSymbols['\x06'] = new BarcodeSymbol('\x06', 70, new byte[] { 1, 1, 2, 4, 1, 2 });
            this.barcodeSymbols['\a'] = new BarcodeSymbol('\a', 71, new byte[] { 1, 2, 2, 1, 1, 4 });
            this.barcodeSymbols['\b'] = new BarcodeSymbol('\b', 72, new byte[] { 1, 2, 2, 4, 1, 1 });
            this.barcodeSymbols['\t'] = new BarcodeSymbol('\t', 73, new byte[] { 1, 4, 2, 1, 1, 2 });
            this.barcodeSymbols['\n'] = new BarcodeSymbol('\n', 74, new byte[] { 1, 4, 2, 2, 1, 1 });
            this.barcodeSymbols['\v'] = new BarcodeSymbol('\v', 75, new byte[] { 2, 4, 1, 2, 1, 1 });
            this.barcodeSymbols['\f'] = new BarcodeSymbol('\f', 76, new byte[] { 2, 2, 1, 1, 1, 4 });
            this.barcodeSymbols['\r'] = new BarcodeSymbol('\r', 77, new byte[] { 4, 1, 3, 1, 1, 1 });
            this.barcodeSymbols['\x0e'] = new BarcodeSymbol('\x0e', 78, new byte[] { 2, 4, 1, 1, 1, 2 });
            this.barcodeSymbols['\x0f'] = new BarcodeSymbol('\x0f', 79, new byte[] { 1, 3, 4, 1, 1, 1 });
            this.barcodeSymbols['\x10'] = new BarcodeSymbol('\x10', 80, new byte[] { 1, 1, 1, 2, 4, 2 });
            this.barcodeSymbols['\x11'] = new BarcodeSymbol('\x11', 81, new byte[] { 1, 2, 1, 1, 4, 2 });
            this.barcodeSymbols['\x12'] = new BarcodeSymbol('\x12', 82, new byte[] { 1, 2, 1, 2, 4, 1 });
            this.barcodeSymbols['\x13'] = new BarcodeSymbol('\x13', 83, new byte[] { 1, 1, 4, 2, 1, 2 });
            this.barcodeSymbols['\x14'] = new BarcodeSymbol('\x14', 84, new byte[] { 1, 2, 4, 1, 1, 2 });
            this.barcodeSymbols['\x15'] = new BarcodeSymbol('\x15', 85, new byte[] { 1, 2, 4, 2, 1, 1 });
            this.barcodeSymbols['\x16'] = new BarcodeSymbol('\x16', 86, new byte[] { 4, 1, 1, 2, 1, 2 });
            this.barcodeSymbols['\x17'] = new BarcodeSymbol('\x17', 87, new byte[] { 4, 2, 1, 1, 1, 2 });
            this.barcodeSymbols['\x18'] = new BarcodeSymbol('\x18', 88, new byte[] { 4, 2, 1, 2, 1, 1 });
            this.barcodeSymbols['\x19'] = new BarcodeSymbol('\x19', 89, new byte[] { 2, 1, 2, 1, 4, 1 });
            this.barcodeSymbols['\x1a'] = new BarcodeSymbol('\x1a', 90, new byte[] { 2, 1, 4, 1, 2, 1 });
            this.barcodeSymbols['\x1b'] = new BarcodeSymbol('\x1b', 91, new byte[] { 4, 1, 2, 1, 2, 1 });
            this.barcodeSymbols['\x1c'] = new BarcodeSymbol('\x1c', 92, new byte[] { 1, 1, 1, 1, 4, 3 });
            this.barcodeSymbols['\x1d'] = new BarcodeSymbol('\x1d', 93, new byte[] { 1, 1, 1, 3, 4, 1 });
            this.barcodeSymbols['\x1e'] = new BarcodeSymbol('\x1e', 94, new byte[] { 1, 3, 1, 1, 4, 1 });
            this.barcodeSymbols['\x1f'] = new BarcodeSymbol('\x1f', 95, new byte[] { 1, 1, 4, 1, 1, 3 });
            // Space through '_' take values 0 through 63 in character order, so each value here is
            // the character code minus 32. For 'A' that is 65 − 32 = 33.
            this.barcodeSymbols[' '] = new BarcodeSymbol(' ', 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            this.barcodeSymbols['!'] = new BarcodeSymbol('!', 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            this.barcodeSymbols['\"'] = new BarcodeSymbol('\"', 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            this.barcodeSymbols['#'] = new BarcodeSymbol('#', 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            this.barcodeSymbols['$'] = new BarcodeSymbol('$', 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            this.barcodeSymbols['%'] = new BarcodeSymbol('%', 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            this.barcodeSymbols['&'] = new BarcodeSymbol('&', 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            this.barcodeSymbols['\''] = new BarcodeSymbol('\'', 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            this.barcodeSymbols['('] = new BarcodeSymbol('(', 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            this.barcodeSymbols[')'] = new BarcodeSymbol(')', 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            this.barcodeSymbols['*'] = new BarcodeSymbol('*', 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            this.barcodeSymbols['+'] = new BarcodeSymbol('+', 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            this.barcodeSymbols[','] = new BarcodeSymbol(',', 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            this.barcodeSymbols['-'] = new BarcodeSymbol('-', 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            this.barcodeSymbols['.'] = new BarcodeSymbol('.', 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            this.barcodeSymbols['/'] = new BarcodeSymbol('/', 15, new byte[] { 1, 1, 3, 2, 2, 2 });
            this.barcodeSymbols['0'] = new BarcodeSymbol('0', 16, new byte[] { 1, 2, 3, 1, 2, 2 });
            this.barcodeSymbols['1'] = new BarcodeSymbol('1', 17, new byte[] { 1, 2, 3, 2, 2, 1 });
            this.barcodeSymbols['2'] = new BarcodeSymbol('2', 18, new byte[] { 2, 2, 3, 2, 1, 1 });
            this.barcodeSymbols['3'] = new BarcodeSymbol('3', 19, new byte[] { 2, 2, 1, 1, 3, 2 });
            this.barcodeSymbols['4'] = new BarcodeSymbol('4', 20, new byte[] { 2, 2, 1, 2, 3, 1 });
            this.barcodeSymbols['5'] = new BarcodeSymbol('5', 21, new byte[] { 2, 1, 3, 2, 1, 2 });
            this.barcodeSymbols['6'] = new BarcodeSymbol('6', 22, new byte[] { 2, 2, 3, 1, 1, 2 });
            this.barcodeSymbols['7'] = new BarcodeSymbol('7', 23, new byte[] { 3, 1, 2, 1, 3, 1 });
            this.barcodeSymbols['8'] = new BarcodeSymbol('8', 24, new byte[] { 3, 1, 1, 2, 2, 2 });
            this.barcodeSymbols['9'] = new BarcodeSymbol('9', 25, new byte[] { 3, 2, 1, 1, 2, 2 });
            this.barcodeSymbols[':'] = new BarcodeSymbol(':', 26, new byte[] { 3, 2, 1, 2, 2, 1 });
            this.barcodeSymbols[';'] = new BarcodeSymbol(';', 27, new byte[] { 3, 1, 2, 2, 1, 2 });
            this.barcodeSymbols['<'] = new BarcodeSymbol('<', 28, new byte[] { 3, 2, 2, 1, 1, 2 });
            this.barcodeSymbols['='] = new BarcodeSymbol('=', 29, new byte[] { 3, 2, 2, 2, 1, 1 });
            this.barcodeSymbols['>'] = new BarcodeSymbol('>', 30, new byte[] { 2, 1, 2, 1, 2, 3 });
            this.barcodeSymbols['?'] = new BarcodeSymbol('?', 31, new byte[] { 2, 1, 2, 3, 2, 1 });
            this.barcodeSymbols['@'] = new BarcodeSymbol('@', 32, new byte[] { 2, 3, 2, 1, 2, 1 });
            this.barcodeSymbols['A'] = new BarcodeSymbol('A', 33, new byte[] { 1, 1, 1, 3, 2, 3 });
            this.barcodeSymbols['B'] = new BarcodeSymbol('B', 34, new byte[] { 1, 3, 1, 1, 2, 3 });
            this.barcodeSymbols['C'] = new BarcodeSymbol('C', 35, new byte[] { 1, 3, 1, 3, 2, 1 });
            this.barcodeSymbols['D'] = new BarcodeSymbol('D', 36, new byte[] { 1, 1, 2, 3, 1, 3 });
            this.barcodeSymbols['E'] = new BarcodeSymbol('E', 37, new byte[] { 1, 3, 2, 1, 1, 3 });
            this.barcodeSymbols['F'] = new BarcodeSymbol('F', 38, new byte[] { 1, 3, 2, 3, 1, 1 });
            this.barcodeSymbols['G'] = new BarcodeSymbol('G', 39, new byte[] { 2, 1, 1, 3, 1, 3 });
            this.barcodeSymbols['H'] = new BarcodeSymbol('H', 40, new byte[] { 2, 3, 1, 1, 1, 3 });
            this.barcodeSymbols['I'] = new BarcodeSymbol('I', 41, new byte[] { 2, 3, 1, 3, 1, 1 });
            this.barcodeSymbols['J'] = new BarcodeSymbol('J', 42, new byte[] { 1, 1, 2, 1, 3, 3 });
            this.barcodeSymbols['K'] = new BarcodeSymbol('K', 43, new byte[] { 1, 1, 2, 3, 3, 1 });
            this.barcodeSymbols['L'] = new BarcodeSymbol('L', 44, new byte[] { 1, 3, 2, 1, 3, 1 });
            this.barcodeSymbols['M'] = new BarcodeSymbol('M', 45, new byte[] { 1, 1, 3, 1, 2, 3 });
            this.barcodeSymbols['N'] = new BarcodeSymbol('N', 46, new byte[] { 1, 1, 3, 3, 2, 1 });
            this.barcodeSymbols['O'] = new BarcodeSymbol('O', 47, new byte[] { 1, 3, 3, 1, 2, 1 });
            this.barcodeSymbols['P'] = new BarcodeSymbol('P', 48, new byte[] { 3, 1, 3, 1, 2, 1 });
            this.barcodeSymbols['Q'] = new BarcodeSymbol('Q', 49, new byte[] { 2, 1, 1, 3, 3, 1 });
            this.barcodeSymbols['R'] = new BarcodeSymbol('R', 50, new byte[] { 2, 3, 1, 1, 3, 1 });
            this.barcodeSymbols['S'] = new BarcodeSymbol('S', 51, new byte[] { 2, 1, 3, 1, 1, 3 });
            this.barcodeSymbols['T'] = new BarcodeSymbol('T', 52, new byte[] { 2, 1, 3, 3, 1, 1 });
            this.barcodeSymbols['U'] = new BarcodeSymbol('U', 53, new byte[] { 2, 1, 3, 1, 3, 1 });
            this.barcodeSymbols['V'] = new BarcodeSymbol('V', 54, new byte[] { 3, 1, 1, 1, 2, 3 });
            this.barcodeSymbols['W'] = new BarcodeSymbol('W', 55, new byte[] { 3, 1, 1, 3, 2, 1 });
            this.barcodeSymbols['X'] = new BarcodeSymbol('X', 56, new byte[] { 3, 3, 1, 1, 2, 1 });
            this.barcodeSymbols['Y'] = new BarcodeSymbol('Y', 57, new byte[] { 3, 1, 2, 1, 1, 3 });
            this.barcodeSymbols['Z'] = new BarcodeSymbol('Z', 58, new byte[] { 3, 1, 2, 3, 1, 1 });
            this.barcodeSymbols['['] = new BarcodeSymbol('[', 59, new byte[] { 3, 3, 2, 1, 1, 1 });
            this.barcodeSymbols['\\'] = new BarcodeSymbol('\\', 60, new byte[] { 3, 1, 4, 1, 1, 1 });
            this.barcodeSymbols[']'] = new BarcodeSymbol(']', 61, new byte[] { 2, 2, 1, 4, 1, 1 });
            this.barcodeSymbols['^'] = new BarcodeSymbol('^', 62, new byte[] { 4, 3, 1, 1, 1, 1 });
            this.barcodeSymbols['_'] = new BarcodeSymbol('_', 63, new byte[] { 1, 1, 1, 2, 2, 4 });
            // The entries from here to the start symbol carry values 96 through 103 in mixed
            // order. Together with the rows above, the table covers every value from 0 to 103 with
            // no gap, which GetPatternsByValue relies on.
            this.barcodeSymbols['ð'] = new BarcodeSymbol('ð', 102, new byte[] { 4, 1, 1, 1, 3, 1 });
            this.barcodeSymbols['ñ'] = new BarcodeSymbol('ñ', 97, new byte[] { 4, 1, 1, 1, 1, 3 });
            this.barcodeSymbols['ò'] = new BarcodeSymbol('ò', 96, new byte[] { 1, 1, 4, 3, 1, 1 });
            this.barcodeSymbols['ó'] = new BarcodeSymbol('ó', 101, new byte[] { 3, 1, 1, 1, 4, 1 });
            // While the mixed encoder is in set A, it uses 'ô' (value 98) before a single
            // character taken from set B. It uses 'ü' (99) to switch to set C and 'û' (100) to
            // switch to set B.
            this.barcodeSymbols['ô'] = new BarcodeSymbol('ô', 98, new byte[] { 4, 1, 1, 3, 1, 1 });
            this.barcodeSymbols['ü'] = new BarcodeSymbol('ü', 99, new byte[] { 1, 1, 3, 1, 4, 1 });
            this.barcodeSymbols['û'] = new BarcodeSymbol('û', 100, new byte[] { 1, 1, 4, 1, 3, 1 });
            // Start symbol assigned in Initialize. It has a table entry but is not in
            // allowedSymbols.
            this.barcodeSymbols['ù'] = new BarcodeSymbol('ù', 103, new byte[] { 2, 1, 1, 4, 1, 2 });
            // 'ÿ' is the stop symbol set by the base Initialize. Its value of -1 makes
            // GetPatternsByValue skip it, and its width array holds seven entries where every
            // other entry in this table holds six.
            this.barcodeSymbols['ÿ'] = new BarcodeSymbol('ÿ', -1, new byte[] { 2, 3, 3, 1, 1, 1, 2 });
        }

        /// <summary>
        /// Returns the data unchanged, so each input character is looked up directly as a key in
        /// the fixed table. The override also keeps the inherited multi-set version from running,
        /// since that version would clear this table and rebuild it with offset keys.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            return originalData;
        }
    }
}

/*
 * Supplies one fixed character table to the Code 128 machinery inherited from PDFCode128Barcode.
 * Initialize runs the base setup first and then writes shared state the base class declares:
 * startSymbol, the allowedSymbols string of characters that data may contain, and barcodeSymbols,
 * which maps a character to a BarcodeSymbol holding its code value and its bar and space widths.
 * The constructors pass data and position to the base and then set isMixedBarcode to false.
 * GetDataToEncode returns the caller's text unchanged, so the text keeps the same characters this
 * table is keyed by.
 */
using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{

    /// <summary>
    /// Represents a Code 128 barcode that uses code set A.
    /// <seealso cref="PDFCode128BBarcode"/>
    /// <seealso cref="PDFCode128Barcode"/>
    /// </summary>
    public class PDFCode128ABarcode : PDFCode128Barcode
    {
        /// <summary>
        /// Key of the entry with code value 98. It is also listed in allowedSymbols, so data may
        /// contain it directly. The B table uses the same char 244 with the same value and widths,
        /// so this key means the same thing in both classes.
        /// </summary>
        internal const char ShiftSymbol = (char)244;
        /// <summary>
        /// Key for code value 99, and char 252 has this value in the B table too. Unlike
        /// ShiftSymbol, it has a table entry but is not listed in allowedSymbols.
        /// </summary>
        internal const char CodeCSymbol = (char)252;
        /// <summary>
        /// Key for code value 100 in this table. The B table has no char 251 and uses char 250 for
        /// value 101 instead. So this key differs between the two classes, while 244 and 252 do
        /// not.
        /// </summary>
        internal const char CodeBSymbol = (char)251;


        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type A.
        /// </summary>
        public PDFCode128ABarcode()
            : base()
        {
            // Runs after the base constructor has finished, so this value replaces whatever the
            // base assigned. The data-and-position overload sets it the same way.
            this.isMixedBarcode = false;
        }

        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type A with given data to render and page coordinates.
        /// </summary>
        /// <param name="data">Data to render by Code 128 barcode type A.</param>
        /// <param name="left">Page left coordinate.</param>
        /// <param name="top">Page top coordinate.</param>
        public PDFCode128ABarcode(string data, double left, double top)
            : base(data, left, top)
        {
            // Same reset as in the parameterless constructor. The one-argument overload chains
            // here with left and top of 0, so all three constructors end with isMixedBarcode
            // false.
            this.isMixedBarcode = false;
        }


        /// <summary>
        /// Creates new instance of PDF Code 128 barcode type A with given data to render.
        /// </summary>
        /// <param name="data">Data to render by Code 128 barcode type A.</param>
        public PDFCode128ABarcode(string data)
            : this(data, 0.0f, 0.0f)
        {
        }



        #region Overrides

        /// <summary>
        /// Initializes this PDFCode128ABarcode instance.
        /// </summary>
        protected override void Initialize()
        {
            // The base setup runs before anything below is written. As a result, startSymbol and
            // allowedSymbols as assigned here replace any values the base gave them; reversing the
            // order would let the base values stand.
            base.Initialize();

            // Char 249 is the key of the entry with value 103 near the end of this method. It is
            // not part of allowedSymbols.
            this.startSymbol = (char)249;

            // Chars 0 through 95 appear in order, so for the first 96 positions a char's index
            // equals its code; for example 'Q' (81) sits at index 81. Chars 240 to 243 and
            // ShiftSymbol follow. Lowercase letters and chars 96 to 127 are absent. CodeCSymbol,
            // CodeBSymbol, the start char 249 and char 255 are also absent, even though each has
            // an entry in barcodeSymbols.
            this.allowedSymbols = "\0" + //NUL
                                (char)1 + //SOH
                                (char)2 + //STX
                                (char)3 + //ETX
                                (char)4 + //EOT
                                (char)5 + //ENQ
                                (char)6 + //ACK
                                (char)7 + //BEL
                                (char)8 + //BS
                                (char)9 + //HT
                                (char)10 + //LF
                                (char)11 + //VT
                                (char)12 + //FF
                                (char)13 + //CR
                                (char)14 + //SO
                                (char)15 + //SI
                                (char)16 + //DLE
                                (char)17 + //DC1
                                (char)18 + //DC2
                                (char)19 + //DC3
                                (char)20 + //DC4
                                (char)21 + //NAK
                                (char)22 + //SYN
                                (char)23 + //ETB
                                (char)24 + //CAN
                                (char)25 + //EM
                                (char)26 + //SUB
                                (char)27 + //ESC
                                (char)28 + //FS
                                (char)29 + //GS
                                (char)30 + //RS
                                (char)31 + //US
                                " !\"#$%&'()*+,-./" +
                                "0123456789" +
                                ":;<=>?@" +
                                "ABCDEFGHIJKLMNOPQRSTUVWXYZ" +
                                "[\\]^_" +
                                (char)240 + (char)241 + (char)242 + (char)243 + ShiftSymbol;

            // Control chars 0 to 31 take code values 64 to 95, so value = char + 64; for example
            // char 13 gives 77. Each array holds six widths, and this first one adds up to 11
            // (1+1+1+4+2+2).
            this.barcodeSymbols[(char)0] =
            new BarcodeSymbol((char)0, 64, new byte[] { 1, 1, 1, 4, 2, 2 });
            this.barcodeSymbols[(char)1] =
            new BarcodeSymbol((char)1, 65, new byte[] { 1, 2, 1, 1, 2, 4 });
            this.barcodeSymbols[(char)2] =
            new BarcodeSymbol((char)2, 66, new byte[] { 1, 2, 1, 4, 2, 1 });
            this.barcodeSymbols[(char)3] =
            new BarcodeSymbol((char)3, 67, new byte[] { 1, 4, 1, 1, 2, 2 });
            this.barcodeSymbols[(char)4] =
            new BarcodeSymbol((char)4, 68, new byte[] { 1, 4, 1, 2, 2, 1 });
            this.barcodeSymbols[(char)5] =
            new BarcodeSymbol((char)5, 69, new byte[] { 1, 1, 2, 2, 1, 4 });
            this.barcodeSymbols[(char)6] =
            new BarcodeSymbol((char)6, 70, new byte[] { 1, 1, 2, 4, 1, 2 });
            this.barcodeSymbols[(char)7] =
            new BarcodeSymbol((char)7, 71, new byte[] { 1, 2, 2, 1, 1, 4 });
            this.barcodeSymbols[(char)8] =
            new BarcodeSymbol((char)8, 72, new byte[] { 1, 2, 2, 4, 1, 1 });
            this.barcodeSymbols[(char)9] =
            new BarcodeSymbol((char)9, 73, new byte[] { 1, 4, 2, 1, 1, 2 });
            this.barcodeSymbols[(char)10] =
            new BarcodeSymbol((char)10, 74, new byte[] { 1, 4, 2, 2, 1, 1 });
            this.barcodeSymbols[(char)11] =
            new BarcodeSymbol((char)11, 75, new byte[] { 2, 4, 1, 2, 1, 1 });
            this.barcodeSymbols[(char)12] =
            new BarcodeSymbol((char)12, 76, new byte[] { 2, 2, 1, 1, 1, 4 });
            this.barcodeSymbols[(char)13] =
            new BarcodeSymbol((char)13, 77, new byte[] { 4, 1, 3, 1, 1, 1 });
            this.barcodeSymbols[(char)14] =
            new BarcodeSymbol((char)14, 78, new byte[] { 2, 4, 1, 1, 1, 2 });
            this.barcodeSymbols[(char)15] =
            new BarcodeSymbol((char)15, 79, new byte[] { 1, 3, 4, 1, 1, 1 });

            // Chars 16 to 31 continue the same +64 offset, ending at char 31 with value 95, the
            // highest value any data char reaches in this table.
            this.barcodeSymbols[(char)16] =
            new BarcodeSymbol((char)16, 80, new byte[] { 1, 1, 1, 2, 4, 2 });
            this.barcodeSymbols[(char)17] =
            new BarcodeSymbol((char)17, 81, new byte[] { 1, 2, 1, 1, 4, 2 });
            this.barcodeSymbols[(char)18] =
            new BarcodeSymbol((char)18, 82, new byte[] { 1, 2, 1, 2, 4, 1 });
            this.barcodeSymbols[(char)19] =
            new BarcodeSymbol((char)19, 83, new byte[] { 1, 1, 4, 2, 1, 2 });
            this.barcodeSymbols[(char)20] =
            new BarcodeSymbol((char)20, 84, new byte[] { 1, 2, 4, 1, 1, 2 });
            this.barcodeSymbols[(char)21] =
            new BarcodeSymbol((char)21, 85, new byte[] { 1, 2, 4, 2, 1, 1 });
            this.barcodeSymbols[(char)22] =
            new BarcodeSymbol((char)22, 86, new byte[] { 4, 1, 1, 2, 1, 2 });
            this.barcodeSymbols[(char)23] =
            new BarcodeSymbol((char)23, 87, new byte[] { 4, 2, 1, 1, 1, 2 });
            this.barcodeSymbols[(char)24] =
            new BarcodeSymbol((char)24, 88, new byte[] { 4, 2, 1, 2, 1, 1 });
            this.barcodeSymbols[(char)25] =
            new BarcodeSymbol((char)25, 89, new byte[] { 2, 1, 2, 1, 4, 1 });
            this.barcodeSymbols[(char)26] =
            new BarcodeSymbol((char)26, 90, new byte[] { 2, 1, 4, 1, 2, 1 });
            this.barcodeSymbols[(char)27] =
            new BarcodeSymbol((char)27, 91, new byte[] { 4, 1, 2, 1, 2, 1 });
            this.barcodeSymbols[(char)28] =
            new BarcodeSymbol((char)28, 92, new byte[] { 1, 1, 1, 1, 4, 3 });
            this.barcodeSymbols[(char)29] =
            new BarcodeSymbol((char)29, 93, new byte[] { 1, 1, 1, 3, 4, 1 });
            this.barcodeSymbols[(char)30] =
            new BarcodeSymbol((char)30, 94, new byte[] { 1, 3, 1, 1, 4, 1 });
            this.barcodeSymbols[(char)31] =
            new BarcodeSymbol((char)31, 95, new byte[] { 1, 1, 4, 1, 1, 3 });

            // From space (32) through '_' (95), value = char - 32, so '0' (48) maps to 16 and 'A'
            // (65) maps to 33. These entries match the B table's entries for the same characters;
            // for example 'A' is value 33 with widths 1,1,1,3,2,3 in both.
            this.barcodeSymbols[(char)32] =
            new BarcodeSymbol((char)32, 0, new byte[] { 2, 1, 2, 2, 2, 2 });
            this.barcodeSymbols[(char)33] =
            new BarcodeSymbol((char)33, 1, new byte[] { 2, 2, 2, 1, 2, 2 });
            this.barcodeSymbols[(char)34] =
            new BarcodeSymbol((char)34, 2, new byte[] { 2, 2, 2, 2, 2, 1 });
            this.barcodeSymbols[(char)35] =
            new BarcodeSymbol((char)35, 3, new byte[] { 1, 2, 1, 2, 2, 3 });
            this.barcodeSymbols[(char)36] =
            new BarcodeSymbol((char)36, 4, new byte[] { 1, 2, 1, 3, 2, 2 });
            this.barcodeSymbols[(char)37] =
            new BarcodeSymbol((char)37, 5, new byte[] { 1, 3, 1, 2, 2, 2 });
            this.barcodeSymbols[(char)38] =
            new BarcodeSymbol((char)38, 6, new byte[] { 1, 2, 2, 2, 1, 3 });
            this.barcodeSymbols[(char)39] =
            new BarcodeSymbol((char)39, 7, new byte[] { 1, 2, 2, 3, 1, 2 });
            this.barcodeSymbols[(char)40] =
            new BarcodeSymbol((char)40, 8, new byte[] { 1, 3, 2, 2, 1, 2 });
            this.barcodeSymbols[(char)41] =
            new BarcodeSymbol((char)41, 9, new byte[] { 2, 2, 1, 2, 1, 3 });
            this.barcodeSymbols[(char)42] =
            new BarcodeSymbol((char)42, 10, new byte[] { 2, 2, 1, 3, 1, 2 });
            this.barcodeSymbols[(char)43] =
            new BarcodeSymbol((char)43, 11, new byte[] { 2, 3, 1, 2, 1, 2 });
            this.barcodeSymbols[(char)44] =
            new BarcodeSymbol((char)44, 12, new byte[] { 1, 1, 2, 2, 3, 2 });
            this.barcodeSymbols[(char)45] =
            new BarcodeSymbol((char)45, 13, new byte[] { 1, 2, 2, 1, 3, 2 });
            this.barcodeSymbols[(char)46] =
            new BarcodeSymbol((char)46, 14, new byte[] { 1, 2, 2, 2, 3, 1 });
            this.barcodeSymbols[(char)47] =
            new BarcodeSymbol((char)47, 15, new byte[] { 1, 1, 3, 2, 2, 2 });

            // Digits '0' to '9' (48 to 57) take values 16 to 25, followed by ':' to '?' at 26 to
            // 31.
            this.barcodeSymbols[(char)48] =
            new BarcodeSymbol((char)48, 16, new byte[] { 1, 2, 3, 1, 2, 2 });
            this.barcodeSymbols[(char)49] =
            new BarcodeSymbol((char)49, 17, new byte[] { 1, 2, 3, 2, 2, 1 });
            this.barcodeSymbols[(char)50] =
            new BarcodeSymbol((char)50, 18, new byte[] { 2, 2, 3, 2, 1, 1 });
            this.barcodeSymbols[(char)51] =
            new BarcodeSymbol((char)51, 19, new byte[] { 2, 2, 1, 1, 3, 2 });
            this.barcodeSymbols[(char)52] =
            new BarcodeSymbol((char)52, 20, new byte[] { 2, 2, 1, 2, 3, 1 });
            this.barcodeSymbols[(char)53] =
            new BarcodeSymbol((char)53, 21, new byte[] { 2, 1, 3, 2, 1, 2 });
            this.barcodeSymbols[(char)54] =
            new BarcodeSymbol((char)54, 22, new byte[] { 2, 2, 3, 1, 1, 2 });
            this.barcodeSymbols[(char)55] =
            new BarcodeSymbol((char)55, 23, new byte[] { 3, 1, 2, 1, 3, 1 });
            this.barcodeSymbols[(char)56] =
            new BarcodeSymbol((char)56, 24, new byte[] { 3, 1, 1, 2, 2, 2 });
            this.barcodeSymbols[(char)57] =
            new BarcodeSymbol((char)57, 25, new byte[] { 3, 2, 1, 1, 2, 2 });
            this.barcodeSymbols[(char)58] =
            new BarcodeSymbol((char)58, 26, new byte[] { 3, 2, 1, 2, 2, 1 });
            this.barcodeSymbols[(char)59] =
            new BarcodeSymbol((char)59, 27, new byte[] { 3, 1, 2, 2, 1, 2 });
            this.barcodeSymbols[(char)60] =
            new BarcodeSymbol((char)60, 28, new byte[] { 3, 2, 2, 1, 1, 2 });
            this.barcodeSymbols[(char)61] =
            new BarcodeSymbol((char)61, 29, new byte[] { 3, 2, 2, 2, 1, 1 });
            this.barcodeSymbols[(char)62] =
            new BarcodeSymbol((char)62, 30, new byte[] { 2, 1, 2, 1, 2, 3 });
            this.barcodeSymbols[(char)63] =
            new BarcodeSymbol((char)63, 31, new byte[] { 2, 1, 2, 3, 2, 1 });


            // '@' (64) through '_' (95) keep the -32 offset. Together with the control-char block,
            // chars 0 to 95 cover values 0 to 95 exactly once each.
            this.barcodeSymbols[(char)64] =
            new BarcodeSymbol((char)64, 32, new byte[] { 2, 3, 2, 1, 2, 1 });
            this.barcodeSymbols[(char)65] =
            new BarcodeSymbol((char)65, 33, new byte[] { 1, 1, 1, 3, 2, 3 });
            this.barcodeSymbols[(char)66] =
            new BarcodeSymbol((char)66, 34, new byte[] { 1, 3, 1, 1, 2, 3 });
            this.barcodeSymbols[(char)67] =
            new BarcodeSymbol((char)67, 35, new byte[] { 1, 3, 1, 3, 2, 1 });
            this.barcodeSymbols[(char)68] =
            new BarcodeSymbol((char)68, 36, new byte[] { 1, 1, 2, 3, 1, 3 });
            this.barcodeSymbols[(char)69] =
            new BarcodeSymbol((char)69, 37, new byte[] { 1, 3, 2, 1, 1, 3 });
            this.barcodeSymbols[(char)70] =
            new BarcodeSymbol((char)70, 38, new byte[] { 1, 3, 2, 3, 1, 1 });
            this.barcodeSymbols[(char)71] =
            new BarcodeSymbol((char)71, 39, new byte[] { 2, 1, 1, 3, 1, 3 });
            this.barcodeSymbols[(char)72] =
            new BarcodeSymbol((char)72, 40, new byte[] { 2, 3, 1, 1, 1, 3 });
            this.barcodeSymbols[(char)73] =
            new BarcodeSymbol((char)73, 41, new byte[] { 2, 3, 1, 3, 1, 1 });
            this.barcodeSymbols[(char)74] =
            new BarcodeSymbol((char)74, 42, new byte[] { 1, 1, 2, 1, 3, 3 });
            this.barcodeSymbols[(char)75] =
            new BarcodeSymbol((char)75, 43, new byte[] { 1, 1, 2, 3, 3, 1 });
            this.barcodeSymbols[(char)76] =
            new BarcodeSymbol((char)76, 44, new byte[] { 1, 3, 2, 1, 3, 1 });
            this.barcodeSymbols[(char)77] =
            new BarcodeSymbol((char)77, 45, new byte[] { 1, 1, 3, 1, 2, 3 });
            this.barcodeSymbols[(char)78] =
            new BarcodeSymbol((char)78, 46, new byte[] { 1, 1, 3, 3, 2, 1 });
            this.barcodeSymbols[(char)79] =
            new BarcodeSymbol((char)79, 47, new byte[] { 1, 3, 3, 1, 2, 1 });

            // Letters 'P' to 'Z' take values 48 to 58; for example 'Z' (90) maps to 58 with widths
            // 3,1,2,3,1,1.
            this.barcodeSymbols[(char)80] =
            new BarcodeSymbol((char)80, 48, new byte[] { 3, 1, 3, 1, 2, 1 });
            this.barcodeSymbols[(char)81] =
            new BarcodeSymbol((char)81, 49, new byte[] { 2, 1, 1, 3, 3, 1 });
            this.barcodeSymbols[(char)82] =
            new BarcodeSymbol((char)82, 50, new byte[] { 2, 3, 1, 1, 3, 1 });
            this.barcodeSymbols[(char)83] =
            new BarcodeSymbol((char)83, 51, new byte[] { 2, 1, 3, 1, 1, 3 });
            this.barcodeSymbols[(char)84] =
            new BarcodeSymbol((char)84, 52, new byte[] { 2, 1, 3, 3, 1, 1 });
            this.barcodeSymbols[(char)85] =
            new BarcodeSymbol((char)85, 53, new byte[] { 2, 1, 3, 1, 3, 1 });
            this.barcodeSymbols[(char)86] =
            new BarcodeSymbol((char)86, 54, new byte[] { 3, 1, 1, 1, 2, 3 });
            this.barcodeSymbols[(char)87] =
            new BarcodeSymbol((char)87, 55, new byte[] { 3, 1, 1, 3, 2, 1 });
            this.barcodeSymbols[(char)88] =
            new BarcodeSymbol((char)88, 56, new byte[] { 3, 3, 1, 1, 2, 1 });
            this.barcodeSymbols[(char)89] =
            new BarcodeSymbol((char)89, 57, new byte[] { 3, 1, 2, 1, 1, 3 });
            this.barcodeSymbols[(char)90] =
            new BarcodeSymbol((char)90, 58, new byte[] { 3, 1, 2, 3, 1, 1 });
            this.barcodeSymbols[(char)91] =
            new BarcodeSymbol((char)91, 59, new byte[] { 3, 3, 2, 1, 1, 1 });
            this.barcodeSymbols[(char)92] =
            new BarcodeSymbol((char)92, 60, new byte[] { 3, 1, 4, 1, 1, 1 });
            this.barcodeSymbols[(char)93] =
            new BarcodeSymbol((char)93, 61, new byte[] { 2, 2, 1, 4, 1, 1 });
            this.barcodeSymbols[(char)94] =
            new BarcodeSymbol((char)94, 62, new byte[] { 4, 3, 1, 1, 1, 1 });
            // Char 95 gets value 63 with widths 1,1,1,2,2,4, and the B table gives '_' the same
            // pair. Value 64, however, belongs to char 0 here but to '`' there, with the same
            // widths. So widths follow the code value, not the character.
            this.barcodeSymbols[(char)95] =
            new BarcodeSymbol((char)95, 63, new byte[] { 1, 1, 1, 2, 2, 4 });

            // Chars 240 to 243 are listed in allowedSymbols but lie outside the 0 to 95 text
            // range. They map to values 102, 97, 96 and 101, not to a consecutive run.
            this.barcodeSymbols[(char)240] = new BarcodeSymbol((char)240, 102, new byte[] { 4, 1, 1, 1, 3, 1 });

            // Char 241 takes value 97, and char 242 below takes 96; the B table keeps both of
            // these pairs unchanged.
            this.barcodeSymbols[(char)241] = new BarcodeSymbol((char)241, 97, new byte[] { 4, 1, 1, 1, 1, 3 });

            this.barcodeSymbols[(char)242] = new BarcodeSymbol((char)242, 96, new byte[] { 1, 1, 4, 3, 1, 1 });

            // Char 243 is value 101 here but value 100 in the B table, each with the widths of its
            // own value. So the same input char yields a different symbol depending on the class.
            this.barcodeSymbols[(char)243] = new BarcodeSymbol((char)243, 101, new byte[] { 3, 1, 1, 1, 4, 1 });

            // This entry must exist because allowedSymbols lists ShiftSymbol. Value 98 is not used
            // by any data char in this table.
            this.barcodeSymbols[ShiftSymbol] = new BarcodeSymbol(ShiftSymbol, 98, new byte[] { 4, 1, 1, 3, 1, 1 });

            // CodeCSymbol and CodeBSymbol take values 99 and 100. Unlike ShiftSymbol, they are not
            // listed in allowedSymbols, so they exist here only as table entries.
            this.barcodeSymbols[CodeCSymbol] = new BarcodeSymbol(CodeCSymbol, 99, new byte[] { 1, 1, 3, 1, 4, 1 });

            // CodeBSymbol has value 100 and uses the same widths 1,1,4,1,3,1 that the B table
            // gives its char 243, which also has value 100.
            this.barcodeSymbols[CodeBSymbol] = new BarcodeSymbol(CodeBSymbol, 100, new byte[] { 1, 1, 4, 1, 3, 1 });

            // Entry for startSymbol (249) with value 103. The entry after it, char 255 with value
            // -1 and seven widths adding up to 13, is the only one outside the 0 to 103 value
            // range and the only one with more than six widths.
            this.barcodeSymbols[(char)249] = new BarcodeSymbol((char)249, 103, new byte[] { 2, 1, 1, 4, 1, 2 });

            /* Stop symbol */
            this.barcodeSymbols[(char)255] =
                new BarcodeSymbol((char)255, -1, new byte[] { 2, 3, 3, 1, 1, 1, 2 });

        }

        /// <summary>
        /// Gets the original barcode data to encode.
        /// </summary>
        /// <param name="originalData">The original data.</param>
        /// <returns>Original barcode data to encode.</returns>
        protected override string GetDataToEncode(string originalData)
        {
            // Returns the argument as given, including null or empty input. No character is
            // mapped, escaped or checked here.
            return originalData;
        }
        #endregion
    }
}

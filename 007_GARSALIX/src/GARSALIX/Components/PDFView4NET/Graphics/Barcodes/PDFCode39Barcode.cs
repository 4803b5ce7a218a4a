/*
 * Builds the Code 39 symbol table: Initialize names '*' as start and stop, then gives each allowed
 * character its value and a width array that AddSymbol expands from a nine-element pattern of
 * narrow and wide modules.
 */
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 39: each character is five bars and four spaces, three of the nine elements wide
    /// (three modules), framed by the '*' start and stop character.
    /// </summary>
    public class PDFCode39Barcode : PDFUnidimensionalBarcode
    {
        public PDFCode39Barcode()
        {
        }

        public PDFCode39Barcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode39Barcode(string data) : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            this.startSymbol = '*';
            this.stopSymbol = '*';
            // A character's index in this string is its value, so the pattern list below must
            // follow the same order; both hold 43 entries.
            this.allowedSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
            // The characters in value order; '1' marks a wide element, bars and spaces alternating.
            string[] patterns =
            {
                "000110100", "100100001", "001100001", "101100000", "000110001", "100110000", "001110000", "000100101", "100100100", "001100100",
                "100001001", "001001001", "101001000", "000011001", "100011000", "001011000", "000001101", "100001100", "001001100", "000011100",
                "100000011", "001000011", "101000010", "000010011", "100010010", "001010010", "000000111", "100000110", "001000110", "000010110",
                "110000001", "011000001", "111000000", "010010001", "110010000", "011010000", "010000101", "110000100", "011000100", "010101000",
                "010100010", "010001010", "000101010"
            };
            for (int value = 0; value < patterns.Length; value++)
                this.AddSymbol(this.allowedSymbols[value], value, patterns[value]);
            // '*' is not in allowedSymbols and gets value -1, outside the data range 0 to 42.
            this.AddSymbol('*', -1, "010010100");
        }

        private void AddSymbol(char character, int value, string pattern)
        {
            byte[] widths = new byte[pattern.Length];
            // Any character other than '1' gives width 1, so "000110100" becomes 1, 1, 1, 3, 3, 1,
            // 3, 1, 1.
            for (int i = 0; i < pattern.Length; i++)
                widths[i] = (byte)(pattern[i] == '1' ? 3 : 1);
            this.barcodeSymbols[character] = new BarcodeSymbol(character, value, widths);
        }
    }
}

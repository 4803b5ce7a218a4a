using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 128 restricted to set B: ASCII 32 to 127 and the function symbols. The data is encoded
    /// one symbol per character with no set switching.
    /// </summary>
    public class PDFCode128BBarcode : PDFCode128Barcode
    {
        public PDFCode128BBarcode()
        {
            isMixedBarcode = false;
        }

        public PDFCode128BBarcode(string data, double left, double top) : base(data, left, top)
        {
            isMixedBarcode = false;
        }

        public PDFCode128BBarcode(string data) : this(data, 0, 0) { }

        protected override void Initialize()
        {
            base.Initialize();
            byte[][] patterns = GetPatternsByValue();
            // Characters 32 to 127 take the values 0 to 95.
            for (char c = ' '; c <= '\x7f'; c++)
                this.barcodeSymbols[c] = new BarcodeSymbol(c, c - 32, patterns[c - 32]);
            // Values 96 to 102: the same keys as in set A for FNC3, FNC2, shift, code C and FNC1;
            // in set B, FNC4 is 100 and the switch to set A is 101.
            char[] keys = { 'ò', 'ñ', 'ô', 'ü', 'ó', 'ú', 'ð' };
            for (int i = 0; i < keys.Length; i++)
                this.barcodeSymbols[keys[i]] = new BarcodeSymbol(keys[i], 96 + i, patterns[96 + i]);
            this.barcodeSymbols['ý'] = new BarcodeSymbol('ý', 104, patterns[104]);
            this.barcodeSymbols['ÿ'] = new PDFCode128ABarcode().BarcodeSymbols['ÿ'];
            this.startSymbol = 'ý';
            this.allowedSymbols = this.allowedSymbols.Substring(32);
        }

        /// <summary>
        /// Data goes straight through; every character must be a key in the set B table.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            return originalData;
        }
    }
}

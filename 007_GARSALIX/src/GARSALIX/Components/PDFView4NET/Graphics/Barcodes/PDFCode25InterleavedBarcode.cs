using System.Text;
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Interleaved 2 of 5: the digits are encoded in pairs, the first digit in the bars and the
    /// second in the spaces. An odd count of digits, check digit included, gets a leading zero.
    /// </summary>
    public class PDFCode25InterleavedBarcode : PDFCode25Barcode
    {
        public PDFCode25InterleavedBarcode()
        {
        }

        public PDFCode25InterleavedBarcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode25InterleavedBarcode(string data) : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The pairs follow each other without a gap.
            this.intercharacterGapSize = 0;
            this.barcodeSymbols['þ'] = new BarcodeSymbol('þ', 0, new byte[] { 1, 1, 1, 1 });
            this.barcodeSymbols['ÿ'] = new BarcodeSymbol('ÿ', 0, new byte[] { 2, 1, 1 });
            // A pair is keyed by 256 plus its value, so it never meets a single digit key.
            for (int pair = 0; pair < 100; pair++)
            {
                byte[] bars = ((BarcodeSymbol)this.barcodeSymbols[(char)('0' + pair / 10)]).GetWidths();
                byte[] spaces = ((BarcodeSymbol)this.barcodeSymbols[(char)('0' + pair % 10)]).GetWidths();
                byte[] widths = new byte[10];
                for (int i = 0; i < 5; i++)
                {
                    widths[2 * i] = bars[2 * i];
                    widths[2 * i + 1] = spaces[2 * i];
                }
                this.barcodeSymbols[(char)(256 + pair)] = new BarcodeSymbol((char)(256 + pair), pair, widths);
            }
        }

        /// <summary>
        /// Start, the digit pairs of the data and check digits, then stop.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            string digits = this.data;
            char[] checkSumSymbols = this.GetCheckSumSymbols();
            if (checkSumSymbols != null)
                digits += new string(checkSumSymbols);
            if (digits.Length % 2 == 1)
                digits = "0" + digits;
            StringBuilder symbols = new StringBuilder();
            if (this.displayStartStopSymbols)
                symbols.Append(this.startSymbol);
            for (int i = 0; i < digits.Length; i += 2)
                symbols.Append((char)(256 + (digits[i] - '0') * 10 + (digits[i + 1] - '0')));
            if (this.displayStartStopSymbols)
                symbols.Append(this.stopSymbol);
            return symbols.ToString();
        }
    }
}

using System.Text;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    /// <summary>
    /// Interleaved 2 of 5: the digits are encoded in pairs, the first digit of a pair in five bars
    /// and the second in the five spaces between them. A leading zero makes an odd digit count
    /// even.
    /// </summary>
    public class PDFCode25InterleavedBarcode : PDFCode25Barcode
    {
        public PDFCode25InterleavedBarcode()
        {
        }

        public PDFCode25InterleavedBarcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode25InterleavedBarcode(string data) : this(data, 0d, 0d)
        {
        }

        /// <summary>
        /// Builds one symbol per digit pair from the bar widths of the two digits of Code 2 of 5.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The pairs follow each other without a gap.
            intercharacterGapSize = 0;
            barcodeSymbols['\xFE'] = new BitGrids.BarcodeSymbol('\xFE', 0, new byte[] {1, 1, 1, 1});
            barcodeSymbols['\xFF'] = new BitGrids.BarcodeSymbol('\xFF', 0, new byte[] {3, 1, 1});
            for (int pair = 0; pair < 100; pair++)
            {
                byte[] barDigit = ((BitGrids.BarcodeSymbol) barcodeSymbols[(char) ('0' + pair / 10)]).Bars;
                byte[] spaceDigit = ((BitGrids.BarcodeSymbol) barcodeSymbols[(char) ('0' + pair % 10)]).Bars;
                byte[] bars = new byte[10];
                for (int i = 0; i < 5; i++)
                {
                    bars[2 * i] = barDigit[2 * i];
                    bars[2 * i + 1] = spaceDigit[2 * i];
                }
                barcodeSymbols[PairSymbol(pair)] = new BitGrids.BarcodeSymbol(PairSymbol(pair), pair, bars);
            }
        }

        private static char PairSymbol(int pair)
        {
            return (char) (0x100 + pair);
        }

        /// <summary>
        /// The data digits and the check digits are encoded together in pairs.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            char[] checkSumSymbols = GetCheckSumSymbols();
            string digits = data + (checkSumSymbols != null ? new string(checkSumSymbols) : "");
            if (digits.Length % 2 == 1)
                digits = "0" + digits;

            StringBuilder symbols = new StringBuilder();
            if (displayStartStopSymbols)
                symbols.Append(startSymbol);
            for (int i = 0; i < digits.Length; i += 2)
                symbols.Append(PairSymbol((digits[i] - '0') * 10 + (digits[i + 1] - '0')));
            if (displayStartStopSymbols)
                symbols.Append(stopSymbol);
            return symbols.ToString();
        }
    }
}

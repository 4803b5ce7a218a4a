/*
 * Defines a Code 2 of 5 linear barcode for digits that sizes and draws its own symbols, with wide
 * elements drawn at a settable multiple of the narrow width. Initialize builds nine-element digit
 * patterns of alternating bars and spaces, plus start and stop patterns keyed by '\xFE' and
 * '\xFF', two characters outside allowedSymbols. GetSymbolWidth and RenderSymbol both read
 * wideToNarrowRatio, so changing WideToNarrowRatio changes measured and drawn widths together.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    public class PDFCode25Barcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// The width of a wide element in narrow units; Initialize sets it to 3.
        /// </summary>
        protected double wideToNarrowRatio;

        public PDFCode25Barcode()
        {
        }

        public PDFCode25Barcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode25Barcode(string data) : this(data, 0d, 0d)
        {
        }

        public double WideToNarrowRatio
        {
            get
            {
                return wideToNarrowRatio;
            }

            set
            {
                wideToNarrowRatio = value;
            }
        }

        protected override void Initialize()
        {
            startSymbol = '\xFE';
            stopSymbol = '\xFF';
            allowedSymbols = "0123456789";
            wideToNarrowRatio = 3;

            // In every digit pattern, wide elements occur only among the bars at even indices,
            // exactly two of the five bars, and every space is narrow. The stored 3 acts only as a
            // wide flag, because rendering tests Bars[i] > 1 and then uses wideToNarrowRatio.
            barcodeSymbols['0'] = new BitGrids.BarcodeSymbol('0', 0, new byte[] {1, 1, 1, 1, 3, 1, 3, 1, 1});
            barcodeSymbols['1'] = new BitGrids.BarcodeSymbol('1', 1, new byte[] {3, 1, 1, 1, 1, 1, 1, 1, 3});
            barcodeSymbols['2'] = new BitGrids.BarcodeSymbol('2', 2, new byte[] {1, 1, 3, 1, 1, 1, 1, 1, 3});
            barcodeSymbols['3'] = new BitGrids.BarcodeSymbol('3', 3, new byte[] {3, 1, 3, 1, 1, 1, 1, 1, 1});
            barcodeSymbols['4'] = new BitGrids.BarcodeSymbol('4', 4, new byte[] {1, 1, 1, 1, 3, 1, 1, 1, 3});
            barcodeSymbols['5'] = new BitGrids.BarcodeSymbol('5', 5, new byte[] {3, 1, 1, 1, 3, 1, 1, 1, 1});
            barcodeSymbols['6'] = new BitGrids.BarcodeSymbol('6', 6, new byte[] {1, 1, 3, 1, 3, 1, 1, 1, 1});
            barcodeSymbols['7'] = new BitGrids.BarcodeSymbol('7', 7, new byte[] {1, 1, 1, 1, 1, 1, 3, 1, 3});
            barcodeSymbols['8'] = new BitGrids.BarcodeSymbol('8', 8, new byte[] {3, 1, 1, 1, 1, 1, 3, 1, 1});
            barcodeSymbols['9'] = new BitGrids.BarcodeSymbol('9', 9, new byte[] {1, 1, 3, 1, 1, 1, 3, 1, 1});
            barcodeSymbols['\xFE'] = new BitGrids.BarcodeSymbol('\xFE', 0, new byte[] {3, 1, 3, 1, 1});
            barcodeSymbols['\xFF'] = new BitGrids.BarcodeSymbol('\xFF', 0, new byte[] {3, 1, 1, 1, 3});
        }

        /// <summary>
        /// Weights alternate 3 and 1, starting with 3 at the rightmost character, and the check
        /// digit brings the sum up to a multiple of 10. For "123": 3×3 + 2×1 + 1×3 = 14, 14 mod 10
        /// = 4, so the check is '6'. A sum already divisible by 10, including the sum for empty
        /// data, gives '0'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] checkSymbols = new char[1];
                int checkSum = 0;
                bool odd = true;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int multiplier = odd ? 3 : 1;
                    // Subtracting '0' gives the digit's value for the characters '0' through '9'.
                    int charValue = data[i] - '0';
                    checkSum += charValue * multiplier;
                    odd = !odd;
                }
                if (checkSum % 10 == 0)
                    checkSymbols[0] = '0';
                else
                    checkSymbols[0] = (char) ('0' + (10 - checkSum % 10));
                return checkSymbols;
            }
            return null;
        }

        /// <summary>
        /// An unknown character measures 0. For '0' at the default ratio 3, seven narrow elements
        /// and two wide ones give 7 + 2×3 = 13 narrow units.
        /// </summary>
        internal override double GetSymbolWidth(char symbol)
        {
            BitGrids.BarcodeSymbol barcodeSymbol = (BitGrids.BarcodeSymbol) barcodeSymbols[symbol];
            if (barcodeSymbol == null)
                return 0;
            return barcodeSymbol.GetWidth(wideToNarrowRatio);
        }
        /// <summary>
        /// Returns the width advanced, in the units of narrowBarWidth. horizontalOffset is made
        /// absolute by adding left, and the start is subtracted again at the end. An unknown
        /// character draws nothing and returns 0.
        /// </summary>
        internal override double RenderSymbol(char symbol, double horizontalOffset,
            double topPosition, double barHeight, double narrowBarWidth)
        {
            BitGrids.BarcodeSymbol barcodeSymbol = (BitGrids.BarcodeSymbol) barcodeSymbols[symbol];
            double initialLeft = horizontalOffset;
            horizontalOffset = left + horizontalOffset;
            if (barcodeSymbol != null)
            {
                for (int i = 0; i < barcodeSymbol.Bars.Length; i++)
                {
                    // Even indices are bars and odd ones spaces; any stored width above 1 is drawn
                    // as narrowBarWidth × wideToNarrowRatio.
                    if (i % 2 == 0)
                        if (barcodeSymbol.Bars[i] > 1)
                        {
                            // Each bar is drawn barWidthReduction narrower and shifted right by
                            // half of that amount. It therefore stays centred in its slot, while
                            // the offset still advances by the full slot width.
                            Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition,
                                narrowBarWidth * wideToNarrowRatio - barWidthReduction, barHeight, barColor);
                            horizontalOffset += narrowBarWidth * wideToNarrowRatio;
                        }
                        else
                        {
                            Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition,
                                narrowBarWidth - barWidthReduction, barHeight, barColor);
                            horizontalOffset += narrowBarWidth;
                        }
                    else
                    {
                        if (barcodeSymbol.Bars[i] > 1)
                            horizontalOffset += narrowBarWidth * wideToNarrowRatio;
                        else
                            horizontalOffset += narrowBarWidth;
                    }
                }
            }
            // For '1' with narrowBarWidth 1 and ratio 3, two wide bars (6) plus three narrow bars
            // and four spaces (7) return 13.
            return (horizontalOffset - left - initialLeft);
        }
    }
}

using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 2 of 5 (industrial): each digit is five bars, two of them wide, with narrow spaces.
    /// Pattern entries are 1 (narrow) or 2 (wide); a wide element is drawn WideToNarrowRatio times
    /// the narrow width.
    /// </summary>
    public class PDFCode25Barcode : PDFUnidimensionalBarcode
    {
        protected double wideToNarrowRatio;

        public PDFCode25Barcode()
        {
        }

        public PDFCode25Barcode(string data, double left, double top) : base(data, left, top)
        {
        }

        public PDFCode25Barcode(string data) : this(data, 0, 0)
        {
        }

        public double WideToNarrowRatio
        {
            get { return this.wideToNarrowRatio; }
            set { this.wideToNarrowRatio = value; }
        }

        protected override void Initialize()
        {
            this.startSymbol = 'þ';
            this.stopSymbol = 'ÿ';
            this.allowedSymbols = "0123456789";
            this.wideToNarrowRatio = 3;
            // The bars of each digit, narrow (1) or wide (2).
            string[] bars = { "11221", "21112", "12112", "22111", "11212", "21211", "12211", "11122", "21121", "12121" };
            for (int digit = 0; digit < 10; digit++)
                this.barcodeSymbols[(char)('0' + digit)] = new BarcodeSymbol((char)('0' + digit), digit, WithNarrowSpaces(bars[digit]));
            this.barcodeSymbols['þ'] = new BarcodeSymbol('þ', 0, new byte[] { 2, 1, 2, 1, 1 });
            this.barcodeSymbols['ÿ'] = new BarcodeSymbol('ÿ', 0, new byte[] { 2, 1, 1, 1, 2 });
        }

        /// <summary>
        /// The bar widths with a narrow space between each two bars.
        /// </summary>
        internal static byte[] WithNarrowSpaces(string bars)
        {
            byte[] widths = new byte[bars.Length * 2 - 1];
            for (int i = 0; i < widths.Length; i++)
                widths[i] = (byte)(i % 2 == 0 ? bars[i / 2] - '0' : 1);
            return widths;
        }

        internal override double GetSymbolWidth(char symbol)
        {
            BarcodeSymbol barcodeSymbol = (BarcodeSymbol)this.barcodeSymbols[symbol];
            return barcodeSymbol == null ? 0 : barcodeSymbol.CalculateWidth(this.wideToNarrowRatio);
        }

        /// <summary>
        /// Draws the bars of a symbol, even entries being bars and odd entries spaces, and returns
        /// its width.
        /// </summary>
        internal override double RenderCharacter(char symbol, double left, double top, double height, double dimension)
        {
            BarcodeSymbol barcodeSymbol = (BarcodeSymbol)this.barcodeSymbols[symbol];
            double offset = left;
            left += this.left;
            if (barcodeSymbol != null)
            {
                byte[] widths = barcodeSymbol.GetWidths();
                for (int i = 0; i < widths.Length; i++)
                {
                    double width = (widths[i] > 1 ? this.wideToNarrowRatio : 1) * dimension;
                    if (i % 2 == 0 && width - this.barWidthReduction > 0)
                        this.Canvas.FillBar(left + this.barWidthReduction / 2, top, width - this.barWidthReduction, height, this.barColor);
                    left += width;
                }
            }
            return left - this.left - offset;
        }
    }
}

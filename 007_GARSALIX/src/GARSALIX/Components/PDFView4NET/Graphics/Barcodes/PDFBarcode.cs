using System;
using System.Text;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes {
    /// <summary>
    ///   Represents a PDF barcode.
    /// </summary>
    public abstract class PDFBarcode {
        internal BarcodeInternals.BarcodeRenderer Canvas;

        /// <summary>
        ///   Left position of barcode.
        /// </summary>
        protected double left;

        /// <summary>
        ///   Top position of barcode.
        /// </summary>
        protected double top;

        /// <summary>
        ///   Barcode background color.
        /// </summary>
        protected PDFColor backColor;

        /// <summary>
        ///   Barcode bar color.
        /// </summary>
        protected PDFColor barColor;

        /// <summary>
        ///   Barcode text color.
        /// </summary>
        protected PDFColor textColor;

        /// <summary>
        ///   Barcode data.
        /// </summary>
        protected string data;

        /// <summary>
        ///   Left quiet zone size.
        /// </summary>
        protected double leftQuietZone;

        /// <summary>
        ///   Right quiet zone size.
        /// </summary>
        protected double rightQuietZone;

        /// <summary>
        ///   Top quiet zone size.
        /// </summary>
        protected double topQuietZone;

        /// <summary>
        ///   Bottom quiet zone size.
        /// </summary>
        protected double bottomQuietZone;

        /// <summary>
        ///   X dimension of barcode.
        /// </summary>
        protected double xDimension;

        /// <summary>
        ///   Y dimension of barcode.
        /// </summary>
        protected double yDimension;

        /// <summary>
        /// Creates a new instance of <see cref="PDFBarcode"/>.
        /// </summary>
        public PDFBarcode() {
            this.backColor = new PDFRgbColor((byte)255, (byte)255, (byte)255);
            this.barColor = new PDFRgbColor((byte)0, (byte)0, (byte)0);
            this.textColor = new PDFRgbColor((byte)0, (byte)0, (byte)0);
            this.Canvas = new BarcodeInternals.BarcodeRenderer();
            // The default bar width and bar height are in the same units as Left and Top; the
            // bidimensional and PDF 417 constructors replace them after this runs.
            this.xDimension = 0.8640000224113464;
            this.yDimension = 40.0;
            // All four quiet zones start at 2; PDF417Barcode multiplies them by the X dimension,
            // so they count in modules there.
            this.leftQuietZone = this.rightQuietZone = this.topQuietZone = this.bottomQuietZone = 2.0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void AddElement(PdfContent.ContentWriter writer) {
            // This only hands the writer to the renderer; nothing is drawn until Render runs.
            this.Canvas.SetWriter(writer);
        }

        /// <summary>
        /// Gets or sets the left margin of the barcode.
        /// </summary>
        public double Left {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// Gets or sets the top margin of the barcode.
        /// </summary>
        public double Top {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// Gets the width of the barcode.
        /// </summary>
        public double Width {
            // Width and Height are recomputed on each read from the current settings and data, so
            // they may change whenever data, rows or columns change.
            get { return this.GetActualWidth(); }
        }

        /// <summary>
        /// Gets the height of the barcode.
        /// </summary>
        public double Height {
            get { return this.GetActualHeight(); }
        }

        /// <summary>
        /// Gets or sets the background color of the barcode.
        /// </summary>
        public PDFColor BackColor {
            get { return this.backColor; }
            set { this.backColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the barcode bars.
        /// </summary>
        public PDFColor BarColor {
            get { return this.barColor; }
            set { this.barColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the barcode text.
        /// </summary>
        public PDFColor TextColor {
            get { return this.textColor; }
            set { this.textColor = value; }
        }

        /// <summary>
        /// Gets or sets the data of the barcode.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Barcode data does not meet barcode specification.</exception>
        public string Data {
            get { return this.data; }
            set {
                // Validation runs before assignment, so a rejected value leaves the previous data
                // in place.
                if (!this.ValidateData(value))
                    throw new ArgumentOutOfRangeException("Data", "Data contains characters that are not accepted by the barcode specification or the data does not have the required length.");

                this.data = value;
            }
        }

        /// <summary>
        /// Gets or sets the left quiet zone.
        /// </summary>
        public double LeftQuietZone {
            get { return this.leftQuietZone; }
            set { this.leftQuietZone = value; }
        }

        /// <summary>
        /// Gets or sets the right quiet zone.
        /// </summary>
        public double RightQuietZone {
            get { return this.rightQuietZone; }
            set { this.rightQuietZone = value; }
        }

        /// <summary>
        /// Gets or sets the top quiet zone.
        /// </summary>
        public double TopQuietZone {
            get { return this.topQuietZone; }
            set { this.topQuietZone = value; }
        }

        /// <summary>
        /// Gets or sets the bottom quiet zone.
        /// </summary>
        public double BottomQuietZone {
            get { return this.bottomQuietZone; }
            set { this.bottomQuietZone = value; }
        }

        /// <summary>
        /// Gets or sets width of the barcode bars.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">X dimension isless than or equal to zero.</exception>
        public double XDimension {
            get { return this.xDimension; }
            set {
                // Zero and negative widths are rejected because every bar offset is a multiple of
                // this value.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("XDimension", "XDimension can not be less than or equal to zero.");

                this.xDimension = value;
            }
        }

        /// <summary>
        /// Gets or sets height of the barcode bars.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Y dimension is less than or equal to zero.</exception>
        public virtual double YDimension {
            get { return this.yDimension; }
            set {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("YDimension", "YDimension can not be less than or equal to zero.");

                this.yDimension = value;
            }
        }

        /// <summary>
        /// Computes intermediate properties of the barcode.
        /// </summary>
        protected virtual void Initialize() {
        }

        /// <summary>
        /// Calculates the width of the barcode.
        /// </summary>
        /// <returns></returns>
        protected virtual double GetActualWidth() {
            // The base class has no layout, so it reports zero size until a subclass overrides
            // this.
            return 0;
        }

        /// <summary>
        /// Calculates the height of the barcode.
        /// </summary>
        /// <returns></returns>
        protected virtual double GetActualHeight() {
            return 0;
        }

        /// <summary>
        /// Verifies the barcode data against the barcode specification.
        /// </summary>
        /// <param name="rawData">Barcode data.</param>
        /// <returns><b>True</b> if the data meets barcode specification, otherwise - <b>False</b>.</returns>
        protected internal virtual bool ValidateData(string rawData) {
            return true;
        }

        /// <summary>
        /// Renders the barcode.
        /// </summary>
        protected internal virtual void Render() {
        }

        /// <summary>
        /// Draws a character of the barcode text.
        /// </summary>
        /// <param name="character">Character.</param>
        /// <param name="width">Module width.</param>
        /// <param name="height">Module height.</param>
        /// <param name="left">Left module position.</param>
        /// <param name="top">Top module position.</param>
        /// <returns>Character width.</returns>
        internal virtual double RenderCharacter(char character, double width, double height, double left, double top) {
            return 0;
        }

        /// <summary>
        /// Draws barcode bars.
        /// </summary>
        /// <param name="bars">An array of bar widths.</param>
        /// <param name="left">Barcode left position.</param>
        /// <param name="top">Barcode top position.</param>
        /// <param name="barWidth">Bar width.</param>
        /// <param name="barHeight">Bar height.</param>
        /// <param name="evenIsBar">Indicates whether even bars are drawn.</param>
        /// <returns></returns>
        protected internal double RenderBars(byte[] bars, double left, double top, double barWidth, double barHeight, bool evenIsBar) {
            // The start position is kept so the total drawn width can be returned after left has
            // moved.
            double width = left;
            // Widths alternate bar and space, so the draw flag flips after every entry, starting
            // from evenIsBar.
            bool draw = evenIsBar;

            for (int i = 0; i < bars.Length; i++) {
                if (draw)
                    this.Canvas.FillBar(left, top, bars[i] * barWidth, barHeight, this.barColor);

                // The position advances for spaces as well as bars, keeping every later bar
                // aligned.
                left += bars[i] * barWidth;
                draw = !draw;
            }

            return left - width;
        }

        /// <summary>
        /// Converts bit sequence to a set of bar widths.
        /// </summary>
        /// <param name="bitCode">Bits.</param>
        /// <param name="bitCount">Number of bits.</param>
        /// <param name="barCount">Number of bars. The default is -1.</param>
        /// <param name="stopBarWidth">Stop bar width. The default is -1.</param>
        /// <returns>An array of bar widths.</returns>
        protected internal byte[] GetBarsArray(int bitCode, byte bitCount, int barCount, byte stopBarWidth) {
            // One extra slot is reserved at the end for the stop bar when stopBarWidth is
            // positive.
            byte[] bars = new byte[(stopBarWidth > 0) ? barCount + 1 : barCount];
            // Widths are filled from the end backwards, because bit 0 is read first and it belongs
            // to the rightmost run.
            int barIndex = bars.Length - 1;

            if (stopBarWidth > 0) {
                bars[barIndex] = stopBarWidth;
                barIndex--;
            }

            byte barSize = 0;
            // Seeding the previous bit with bit 0 makes the first run count start from that bit
            // instead of ending at once.
            int revBit = bitCode & 1;

            for (int i = 0; i < bitCount; i++) {
                int bit = bitCode >> i & 1;

                if (bit == revBit)
                    barSize++;
                else {
                    // Each change of bit value closes a run; the array must have room for every
                    // run or this index goes below zero.
                    bars[barIndex] = barSize;
                    barIndex--;
                    barSize = 1;
                }

                revBit = bit;
            }

            // The last run is never closed inside the loop, so it is stored here.
            bars[barIndex] = barSize;
            return bars;
        }
    }

    /// <summary>
    ///   Represents a PDF bidimensional barcode.
    /// </summary>
    public abstract class PDFBidimensionalBarcode : PDFBarcode {
        /// <summary>
        ///   Barcode data buffer.
        /// </summary>
        protected byte[] alternateData;

        /// <summary>
        /// Creates a new instance of <see cref="PDFBidimensionalBarcode"/>.
        /// </summary>
        public PDFBidimensionalBarcode() {
            this.data = null;
            this.xDimension = 0.8640000224113464;
            this.yDimension = 9;
        }

        /// <summary>
        /// Gets or sets the alternate data of the barcode.
        /// </summary>
        public byte[] AlternateData {
            get { return this.alternateData; }
            set { this.alternateData = value; }
        }

        /// <summary>
        /// Gets data to be encoded.
        /// </summary>
        /// <returns>A byte array.</returns>
        protected byte[] GetData() {
            // AlternateData takes priority over the Data string whenever it is set.
            if (this.alternateData != null)
                return this.alternateData;

            if (this.data != null)
                return System.Text.Encoding.GetEncoding("windows-1252").GetBytes(this.data);

            // Null means there is nothing to encode; callers treat it as zero data codewords.
            return null;
        }

        /// <summary>
        /// Verifies the barcode data against the barcode specification.
        /// </summary>
        /// <param name="rawData">Barcode data.</param>
        /// <returns><b>True</b> if the data meets barcode specification, otherwise - <b>False</b>.</returns>
        protected internal override bool ValidateData(string rawData) {
            return true;
        }
    }
}

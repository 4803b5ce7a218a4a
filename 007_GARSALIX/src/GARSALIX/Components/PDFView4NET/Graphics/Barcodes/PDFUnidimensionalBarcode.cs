using System;
using System.Collections;
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Represents a generator of unidimensional bar codes.
    /// <inheritdoc/>
    /// </summary>
    public abstract class PDFUnidimensionalBarcode : PDFBarcode
    {
        /// <summary>
        /// Represents a barWidthReduction of a unidimensional bar code.
        /// </summary>
        protected double barWidthReduction;

        /// <summary>
        /// Represents a flag indicating whether checksum is appended to the bar code.
        /// </summary>
        protected bool enableCheckSum;
		
        /// <summary>
        /// Represents a font of a unidimensional bar code.
        /// </summary>
        protected GARSALIX.Components.PDFView4NET.Graphics.Fonts.PDFFontBase font;
		
        /// <summary>
        /// Represents a position of text which displays encoded data according to bar code.
        /// </summary>
        protected BarcodeTextLocation dataDisplayLocation;
		
        /// <summary>
        /// Represents a flag indicating whether to display checksum in text which displays encoded data according to bar code.
        /// </summary>
        protected bool displayCheckSum;
		
        /// <summary>
        /// Represents a flag indicating whether to display start and stop symbols in bar code.
        /// </summary>
        protected bool displayStartStopSymbols;
		
        /// <summary>
        /// Represents a required length of encoded data.
        /// </summary>
        protected int[] requiredLength;
		
        /// <summary>
        /// Represents a start symbol.
        /// </summary>
        protected char startSymbol;
		
        /// <summary>
        /// Represents a stop symbol.
        /// </summary>
        protected char stopSymbol;

        /// <summary>
        /// Represents a size of intercharacter gap.
        /// </summary>
        protected double intercharacterGapSize;

        /// <summary>
        /// Represents a list of allowed symbols.
        /// </summary>
        protected string allowedSymbols;

        /// <summary>
        /// Represents a collection of barcode symbols.
        /// </summary>
        protected System.Collections.Hashtable barcodeSymbols;

        /// <summary>
        /// Initializes a new instance of PDFUnidimensionalBarcode.
        /// </summary>
        public PDFUnidimensionalBarcode()
            : base()
        {
            this.enableCheckSum = false;
            // Sizes below are in modules and are multiplied by xDimension. The default quiet zone
            // is 2 modules on each side.
            this.xDimension = 0.864f;
            this.font = new Fonts.PDFFont(Fonts.PDFFontFace.Helvetica, 10);
            this.dataDisplayLocation = BarcodeTextLocation.Below;
            this.displayCheckSum = false;
            this.displayStartStopSymbols = true;
            this.intercharacterGapSize = 1;
            this.leftQuietZone = this.rightQuietZone = 2;
            this.requiredLength = null;
            this.startSymbol = '\0';
            this.stopSymbol = '\0';
            this.allowedSymbols = string.Empty;
            this.barcodeSymbols = new System.Collections.Hashtable();
            this.barWidthReduction = 0;

            // Initialize runs after the defaults, so an override can replace them. It is a virtual
            // call inside a constructor, so fields set in a derived constructor body are not yet
            // assigned.
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of PDFUnidimensionalBarcode.
        /// </summary>
        /// <param name="data">Data according to bar code.</param>
        /// <param name="left">X co-ordinate of left upper corner of bar code.</param>
        /// <param name="top">Y co-ordinate of left upper corner of bar code.</param>
        public PDFUnidimensionalBarcode(string data, double left, double top)
            : this()
        {
            // Data is assigned only after the chained constructor has run Initialize and filled
            // the defaults.
            this.Data = data;

            this.left = left;
            this.top = top;
        }

        /// <summary>
        /// Represents a barWidthReduction of a unidimensional bar code.
        /// </summary>
        public double BarWidthReduction
        {
            get { return this.barWidthReduction; }
            set { this.barWidthReduction = value; }
        }

        /// <summary>
        /// Represents a flag indicating whether checksum is appended to the bar code.
        /// </summary>
        public bool EnableCheckSum
        {
            get { return this.enableCheckSum; }
            set { this.enableCheckSum = value; }
        }

        /// <summary>
        /// Represents a font of a unidimensional bar code.
        /// </summary>
        public GARSALIX.Components.PDFView4NET.Graphics.Fonts.PDFFontBase Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        /// <summary>
        /// Represents a position of text which displays encoded data according to bar code.
        /// </summary>
        public BarcodeTextLocation DataDisplayLocation
        {
            get { return this.dataDisplayLocation; }
            set { this.dataDisplayLocation = value; }
        }

        /// <summary>
        /// Represents a flag indicating whether to display checksum in text which displays encoded data according to bar code.
        /// </summary>
        public bool DisplayCheckSum
        {
            get { return this.displayCheckSum; }
            set { this.displayCheckSum = value; }
        }

        /// <summary>
        /// Represents a flag indicating whether to display start and stop symbols in bar code.
        /// </summary>
        public bool DisplayStartStopSymbols
        {
            get { return this.displayStartStopSymbols; }
            set { this.displayStartStopSymbols = value; }
        }

        /// <summary>
        /// Represents a start symbol.
        /// </summary>
        internal char StartSymbol
        {
            get { return this.startSymbol; }
        }

        /// <summary>
        /// Represents a stop symbol.
        /// </summary>
        internal char StopSymbol
        {
            get { return this.stopSymbol; }
        }

        /// <summary>
        /// Represents a list of allowed symbols.
        /// </summary>
        internal string AllowedSymbols
        {
            get { return this.allowedSymbols; }
        }

        /// <summary>
        /// Represents a collection of barcode symbols.
        /// </summary>
        internal System.Collections.Hashtable BarcodeSymbols
        {
            get { return this.barcodeSymbols; }
        }

        /// <summary>
        /// Performs the initialization of the unidimensional bar code.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// Calculates the width of the bar code,
        /// scaled by the X dimension.
        /// </summary>
        /// <returns>The width of the bar code.</returns>
        protected override double GetActualWidth()
        {
            return GetBarcodeWidth() * this.xDimension;
        }

        /// <summary>
        /// Calculates the height of the bar code.
        /// </summary>
        /// <returns>The height of the bar code.</returns>
        protected override double GetActualHeight()
        {
            // Top and bottom quiet zones are in modules, while yDimension is already in page
            // units. Only the Above and Below captions add height, because the embedded placements
            // draw inside the bar area.
            double actualHeight = this.yDimension + (this.topQuietZone + this.bottomQuietZone) * this.xDimension;
            if (this.dataDisplayLocation == BarcodeTextLocation.Above ||
                this.dataDisplayLocation == BarcodeTextLocation.Below)
            {
                if (this.font != null)
                {
                    actualHeight += this.font.Size;
                }
            }
            return actualHeight;
        }

        /// <summary>
        /// Allows the specific bar code to validate the given data.
        /// </summary>
        /// <param name="rawData">Data to validate.</param>
        /// <returns>A value indicating whether the given data is valid.</returns>
        protected internal override bool ValidateData(string rawData)
        {
            // Null or empty data counts as valid. Otherwise every character must appear in
            // allowedSymbols, and if lengths are listed the length must match one of them.
            if (rawData == null || rawData.Length == 0)
            {
                return true;
            }

            for (int i = 0; i < rawData.Length; i++)
            {
                if (this.allowedSymbols.IndexOf(rawData[i]) == -1)
                {
                    return false;
                }
            }

            if (this.requiredLength != null)
            {
                for (int i = 0; i < requiredLength.Length; i++)
                {
                    if (rawData.Length == requiredLength[i])
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Renders the bar code on the PDF page at the specified coordinates.
        /// </summary>
        protected internal override void Render()
        {
            string barcodeSymbols = GetBarcodeSymbols();
            double width = this.GetBarcodeWidth() * this.xDimension;
            // Nothing is drawn when the total width, including quiet zones, comes to zero.
            if (width == 0) return;
            double textWidth = 0, textHeight = 0, totalHeight = this.Height;

            double symbolTop = this.top + this.topQuietZone * this.xDimension, symbolHeight = this.Height;
            string dataText = this.GetBarcodeText();
            if (this.dataDisplayLocation != BarcodeTextLocation.None)
            {
                textWidth = this.font.MeasureString(dataText);

                textHeight = this.font.Size;
            }

            if (this.backColor != null)
            {
                Canvas.FillBar(this.left, this.top, this.Width, this.Height, this.backColor);
            }

            // totalHeight leaves out the top and bottom quiet zones, so bars and caption share
            // only the inner height.
            totalHeight = this.Height - (this.topQuietZone + this.bottomQuietZone) * this.xDimension;
            symbolHeight = totalHeight;

            if (this.dataDisplayLocation != BarcodeTextLocation.None)
            {
                if (this.dataDisplayLocation == BarcodeTextLocation.Above || this.dataDisplayLocation == BarcodeTextLocation.Below)
                {
                    // A one-unit gap separates the bars from the caption. With Above, the bars
                    // move down by the same amount.
                    symbolHeight = totalHeight - textHeight - 1;
                    if (this.dataDisplayLocation == BarcodeTextLocation.Above)
                    symbolTop += textHeight + 1;
                }
            }

            double hOffset = this.leftQuietZone * this.xDimension;

            for (int i = 0; i < barcodeSymbols.Length; i++)
            {
                double symbolWidth = this.RenderCharacter(barcodeSymbols[i], hOffset, symbolTop, symbolHeight, this.xDimension);
                // hOffset stays relative to this.left, because RenderCharacter adds this.left
                // itself.
                hOffset += symbolWidth + this.intercharacterGapSize * this.xDimension;
            }

            if (this.dataDisplayLocation != BarcodeTextLocation.None)
            {
                PdfContent.TextAlignment textOptions;

                if (this.dataDisplayLocation == BarcodeTextLocation.Above || this.dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
                {
                    textOptions = PdfContent.TextAlignment.TopCenter;
                }
                else
                    textOptions = PdfContent.TextAlignment.BottomCenter;

                // The caption is laid out across the full width, quiet zones included, and over
                // the inner height.
                Canvas.DrawTextAligned(dataText, this.font, this.left, this.top + this.topQuietZone * this.xDimension, width, totalHeight, textWidth, textOptions, this.textColor, this.backColor);
            }
        }

        /// <summary>
        /// Draws the bars of a single symbol and returns the width it takes.
        /// </summary>
        internal override double RenderCharacter(char symbol, double left, double top, double height, double dimension)
        {
            // Characters missing from the table draw nothing and take zero width.
            BarcodeSymbol barcodeSymbol = (BarcodeSymbol)barcodeSymbols[symbol];
            double offset = left;
            left += this.left;
            if (barcodeSymbol != null)
            {
                for (int i = 0; i < barcodeSymbol.GetWidths().Length; i++)
                {
                    int barWidth = barcodeSymbol.GetWidths()[i];
                    // Even indexes are bars and odd indexes are spaces. Each bar loses
                    // barWidthReduction, half from each edge, and a bar that would shrink to zero
                    // or less is skipped. The position still advances by the full width.
                    if (i % 2 == 0)
                    {
                        if (barWidth * dimension - barWidthReduction > 0)
                            Canvas.FillBar(left + barWidthReduction / 2, top, barWidth * dimension - barWidthReduction, height, this.barColor);
                    }
                    left += barWidth * dimension;
                }
            }

            return left - this.left - offset;
        }

        internal virtual double GetSymbolWidth(char symbol)
        {
            BarcodeSymbol barcodeSymbol = (BarcodeSymbol)barcodeSymbols[symbol];
            if (barcodeSymbol == null)
            {
                return 0;
            }

            return barcodeSymbol.CalculateWidth(1);
        }

        /// <summary>
        /// Width in modules is the left quiet zone, plus each symbol, plus one gap between
        /// neighbours, plus the right quiet zone. Three 11-module symbols with 2-module quiet zones
        /// give 2 + 33 + 2 + 2 = 39, which is 33.696 at the default xDimension.
        /// </summary>
        protected internal virtual double GetBarcodeWidth()
        {
            double width = this.leftQuietZone;
            string barcodeSymbols = this.GetBarcodeSymbols();

            for (int i = 0; i < barcodeSymbols.Length; i++)
            {
                width += this.GetSymbolWidth(barcodeSymbols[i]);

                if (i != barcodeSymbols.Length - 1)
                {
                    width += this.intercharacterGapSize;
                }
            }
            width += this.rightQuietZone;

            return width;
        }
        
        /// <summary>
        /// Returns the first match in Hashtable order, which is unspecified, so values must be
        /// unique. Returns '\0' when nothing matches.
        /// </summary>
        protected char GetSymbolByValue(int checkValue)
        {

            foreach (DictionaryEntry de in barcodeSymbols)
            {
                BarcodeSymbol barcodeSymbol = (BarcodeSymbol)de.Value;
                if (barcodeSymbol.GetValue() == checkValue)
                {
                    return barcodeSymbol.GetCharacter();
                }
            }

            return '\0';
        }
        
        protected internal virtual char[] GetCheckSumSymbols()
        {
            return null;
        }

        protected virtual string GetBarcodeSymbols()
        {
            char[] checkSumSymbols = null;
            string checkSumValue = string.Empty;
            
			checkSumSymbols = this.GetCheckSumSymbols();
            if (checkSumSymbols != null)
            {
                for (int i = 0; i < checkSumSymbols.Length; i++)
                {
                    checkSumValue += checkSumSymbols[i];
                }
            }

            string startSymbol = this.startSymbol != '\0' && this.displayStartStopSymbols ? new string(this.startSymbol, 1) : string.Empty;
            string stopSymbol = this.stopSymbol != '\0' && this.displayStartStopSymbols ? new string(this.stopSymbol, 1) : string.Empty;

            // The order is start, encoded data, check symbols, stop. Start and stop are left out
            // when unset ('\0') or hidden.
            return startSymbol + this.GetDataToEncode(this.data) + checkSumValue + stopSymbol;
        }

        /// <summary>
        /// The caption uses the raw data rather than GetDataToEncode. It never shows start or stop
        /// symbols, and check symbols only when displayCheckSum is set.
        /// </summary>
        protected virtual string GetBarcodeText()
        {
            string barcodeText = this.data;
            char[] checkSumSymbols = this.GetCheckSumSymbols();
            
			if (this.displayCheckSum && checkSumSymbols != null)
			{
				for(int i=0; i < checkSumSymbols.Length; i++)
				{
					barcodeText += checkSumSymbols[i];
				}
			}

            return barcodeText;
        }

        protected virtual string GetDataToEncode(string originalData)
        {
            return originalData;
        }
    }
}

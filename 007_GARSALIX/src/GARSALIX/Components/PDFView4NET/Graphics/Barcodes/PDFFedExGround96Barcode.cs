/*
 * Defines a set of barcode symbologies as small subclasses of shared barcode bases, most of them
 * configuring rather than drawing. Their Initialize overrides set allowed characters, accepted
 * input lengths, start and stop characters, checksum flags and, for several, a per-character width
 * table in barcodeSymbols. Overrides of GetCheckSumSymbols, GetDataForChecksum, GetBarcodeSymbols
 * and GetBarcodeText add check characters and build the encoded symbol string and the caption.
 * PDFHeightModulatedBarcode replaces rendering with bars that differ in height and vertical
 * position. The postal subclasses build on it, and the Pharmacode class draws wide and narrow bars
 * from a number converted to a bar sequence.
 */
namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 128 set C variant for a 21-digit input, where a mod 10 check digit over part of the
    /// input is appended before encoding and the caption is grouped as 7, 7 and 8 characters.
    /// </summary>
    public class PDFFedExGround96Barcode : PDFCode128CBarcode
    {
        public PDFFedExGround96Barcode()
        {
        }

        public PDFFedExGround96Barcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFFedExGround96Barcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Accepts exactly 21 decimal digits, and both computes and shows the check digit, on top
        /// of whatever the Code 128 C base set up first.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            this.requiredLength = new int[] { 21 };
            this.displayCheckSum = true;
            this.enableCheckSum = true;
        }

        /// <summary>
        /// GetDataForChecksum returns 23 characters (one leading character, the 21 digits, the
        /// check digit), so dropping the first leaves 22. Example: input "123456789012345678901"
        /// with check digit 7 gives "(1234567) 8901234 56789017".
        /// </summary>
        protected override string GetBarcodeText()
        {
            string text = GetDataForChecksum().Substring(1);
            string text2 = string.Concat(new string[]
            {
                "(",
                text.Substring(0,7),
                ") ",
                text.Substring(7,7),
                " ",
                text.Substring(14)
            });

            return text2;
        }

        protected internal override string GetDataForChecksum()
        {
            // Only the 14 characters from index 7 take part in the check digit, that is positions
            // 7 through 20 of the 21-digit input; the first 7 digits do not affect it. A shorter
            // input makes Substring throw here.
            string text = data.Substring(7, 14);
            int num = 0;
            int num2 = 0;
            for (int i = 0; i < text.Length; i++)
            {
                // Within the slice, even indexes count once and odd indexes count three times,
                // counted from the left of the slice.
                if (i % 2 == 0)
                {
                    num += text[i] - '0';
                }
                else
                {
                    num2 += (text[i] - '0') * 3;
                }
            }
            // Example: for "123456789012345678901" the slice is "89012345678901". Even positions
            // sum to 28 and odd positions to 35, giving 28 + 105 = 133, 133 % 10 = 3, and (10 - 3)
            // % 10 = 7, so the check character is '7'. The outer % 10 turns a remainder of 0 into
            // check digit 0 instead of 10.
            int num3 = (num + num2) % 10;
            num3 = (10 - num3) % 10;

            // The returned string is FNC1, the whole 21-digit input and the check character, not
            // just the 14-digit slice.
            return "ð" + data + (char)(num3 + 48);
        }

        /// <summary>
        /// Start and stop characters are left out when they are '\0' or when
        /// displayStartStopSymbols is false.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            string text = (startSymbol == '\0' || !displayStartStopSymbols) ? "" : new string(startSymbol, 1);
            string text2 = (stopSymbol == '\0' || !displayStartStopSymbols) ? "" : new string(stopSymbol, 1);
            char[] checkSumSymbols = GetCheckSumSymbols();
            // Checksummed data is encoded here, so FNC1, right after the start symbol, and the
            // check digit are part of the encoded data. checkSumSymbols[0] then follows as a
            // further symbol before the stop symbol.
            string dataForChecksum = GetDataForChecksum();

            text = text + GetDataToEncode(dataForChecksum) + checkSumSymbols[0] + text2;

            return text;
        }
    }

    /// <summary>
    /// Base for postal barcodes whose bars all have the same width but differ in height and
    /// vertical offset. Each entry in barcodeSymbols is a HeightBarSymbol whose width array holds
    /// bar-type codes rather than widths.
    /// </summary>
    public abstract class PDFHeightModulatedBarcode : PDFUnidimensionalBarcode
    {
        public PDFHeightModulatedBarcode()
        {
        }

        public PDFHeightModulatedBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFHeightModulatedBarcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Sets only enableCheckSum; subclasses call this first and then fill in their own symbols
        /// and lengths.
        /// </summary>
        protected override void Initialize()
        {
            this.enableCheckSum = true;
        }

        /// <summary>
        /// Draws background, bars and optional caption. Bars use GetBarcodeSymbols for the
        /// character sequence and RenderCharacter for each character, and positions are kept
        /// relative to left until RenderCharacter adds it.
        /// </summary>
        protected internal override void Render()
        {
            string barcodeSymbols = GetBarcodeSymbols();
            double barcodeWidth = GetBarcodeWidth();
            // A zero total width means there is nothing to draw, so even the background fill is
            // skipped.
            if (barcodeWidth == 0.0)
            {
                return;
            }
            double a = 0.0;
            double num = 0.0;
            double num2 = this.Height;
            // Bar area height is the full Height minus the top and bottom quiet zones, which are
            // given in multiples of xDimension. Example: Height 40, quiet zones 2 and 2,
            // xDimension 1 gives 36.
            double num3 = num2 - (this.topQuietZone + this.bottomQuietZone) * this.xDimension;
            double width = this.Width;
            double y = this.top + this.topQuietZone * this.xDimension;
            string barcodeText = GetBarcodeText();
            // With a caption, the bar height loses the font size plus one unit. Example: 36 with a
            // font of size 10 gives 25. The measured text width is passed to DrawTextAligned
            // later.
            if (this.dataDisplayLocation != BarcodeTextLocation.None)
            {
                a = this.font.MeasureString(barcodeText);
                num = (double)this.font.Size;
                num3 -= num + 1.0;
                // For a caption above the bars, the bars start lower by the same font size plus
                // one, so text and bars do not overlap.
                if (this.dataDisplayLocation == BarcodeTextLocation.Above || this.dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
                {
                    y = this.top + this.topQuietZone * this.xDimension + num + 1.0;
                }
            }
            // The background covers the whole Width by Height box from left, top and is drawn
            // before the bars so the bars paint over it.
            if (this.backColor != null)
            {
                this.Canvas.FillBar(this.left, this.top, width, num2, this.backColor);
            }
            // Drawing starts after the left quiet zone; this offset is relative to left.
            double num4 = this.leftQuietZone * this.xDimension;
            for (int i = 0; i < barcodeSymbols.Length; i++)
            {
                double num5 = RenderCharacter(barcodeSymbols[i], num4, y, num3, this.xDimension);
                // Each character advances by the width RenderCharacter reports plus the
                // intercharacter gap, which is also in multiples of xDimension.
                num4 += num5 + this.intercharacterGapSize * this.xDimension;
            }
            if (this.dataDisplayLocation != BarcodeTextLocation.None)
            {
                // Captions above the bars align to the top of the box and all others to the
                // bottom.
                PdfContent.TextAlignment horizAlign = this.dataDisplayLocation == BarcodeTextLocation.Above || this.dataDisplayLocation == BarcodeTextLocation.AboveEmbedded ? PdfContent.TextAlignment.TopCenter : PdfContent.TextAlignment.BottomCenter;
                // The text box is the quiet-zone-inset area of the whole barcode, not the reduced
                // bar area, so the caption sits in the space that was taken from the bars.
                this.Canvas.DrawTextAligned(barcodeText, this.font, this.left, this.top + this.topQuietZone * this.xDimension, this.Width, num2 - (this.topQuietZone + this.bottomQuietZone) * this.xDimension, a, horizAlign, this.textColor, this.backColor);
            }
        }

        /// <summary>
        /// Draws one character's bars and returns the horizontal space it used. Codes in the width
        /// array select bar shape: 2 is full height, 1 is the lower half, 3 is the top 62.5%, 0 is
        /// a 25% band starting 37.5% down, and 6 is the lower 62.5% from that same point. Any other
        /// code draws nothing but still takes up space.
        /// </summary>
        internal override double RenderCharacter(char symbol, double x, double y, double height, double barWidth)
        {
            // If the looked-up entry is null, nothing is drawn and the method returns 0.
            BarcodeInternals.HeightBarSymbol heightSymbol = (BarcodeInternals.HeightBarSymbol)barcodeSymbols[symbol];
            // The starting position relative to left is kept so the return value is just the width
            // used by this character.
            double num = x;
            x += this.left;
            if (heightSymbol != null)
            {
                for (int i = 0; i < heightSymbol.GetWidths().Length; i++)
                {
                    if (heightSymbol.GetWidths()[i] == 1)
                    {
                        // barWidthReduction narrows every bar and is split evenly on both sides so
                        // the bar stays centred in its slot.
                        this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y + height / 2.0, barWidth - this.barWidthReduction, height / 2.0, this.barColor);
                    }
                    if (heightSymbol.GetWidths()[i] == 2)
                    {
                        this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y, barWidth - this.barWidthReduction, height, this.barColor);
                    }
                    if (heightSymbol.GetWidths()[i] == 3)
                    {
                        this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y, barWidth - this.barWidthReduction, 0.625 * height, this.barColor);
                    }
                    if (heightSymbol.GetWidths()[i] == 0)
                    {
                        this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y + 0.375 * height, barWidth - this.barWidthReduction, 0.25 * height, this.barColor);
                    }
                    if (heightSymbol.GetWidths()[i] == 6)
                    {
                        this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y + 0.375 * height, barWidth - this.barWidthReduction, 0.625 * height, this.barColor);
                    }
                    // Every bar takes one barWidth, and a gap of one barWidth follows each bar
                    // except the last. Example: five bars use 5 + 4 = 9 barWidths.
                    x += barWidth;
                    if (i != heightSymbol.GetWidths().Length - 1)
                    {
                        x += barWidth;
                    }
                }
            }
            // Both left and the starting offset are removed, leaving only the width drawn by this
            // call.
            return x - this.left - num;
        }
    }

    /// <summary>
    /// Two-of-five variant with its own nine-element digit patterns and distinct start and stop
    /// characters.
    /// </summary>
    public class PDFIATA25Barcode : PDFCode25Barcode
    {
        public PDFIATA25Barcode()
        {
        }

        public PDFIATA25Barcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFIATA25Barcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Sets every field itself instead of calling base.Initialize, so nothing the Code 25 base
        /// would set here carries over.
        /// </summary>
        protected override void Initialize()
        {
            // 'þ' and 'ÿ' are only keys into barcodeSymbols; their entries are added at the end of
            // this method.
            this.startSymbol = 'þ';
            this.stopSymbol = 'ÿ';
            this.allowedSymbols = "0123456789";
            // Scales the elements marked 2 in the width arrays relative to the elements marked 1.
            this.wideToNarrowRatio = 2.0;
            // Each digit entry holds the character, its numeric value and nine width elements made
            // of 1s and 2s.
            this.barcodeSymbols['0'] = new BarcodeInternals.BarcodeSymbol('0', 0, new byte[]
            {
                1,
                1,
                1,
                1,
                2,
                1,
                2,
                1,
                1
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.BarcodeSymbol('1', 1, new byte[]
            {
                2,
                1,
                1,
                1,
                1,
                1,
                1,
                1,
                2
            });
            this.barcodeSymbols['2'] = new BarcodeInternals.BarcodeSymbol('2', 2, new byte[]
            {
                1,
                1,
                2,
                1,
                1,
                1,
                1,
                1,
                2
            });
            this.barcodeSymbols['3'] = new BarcodeInternals.BarcodeSymbol('3', 3, new byte[]
            {
                2,
                1,
                2,
                1,
                1,
                1,
                1,
                1,
                1
            });
            this.barcodeSymbols['4'] = new BarcodeInternals.BarcodeSymbol('4', 4, new byte[]
            {
                1,
                1,
                1,
                1,
                2,
                1,
                1,
                1,
                2
            });
            this.barcodeSymbols['5'] = new BarcodeInternals.BarcodeSymbol('5', 5, new byte[]
            {
                2,
                1,
                1,
                1,
                2,
                1,
                1,
                1,
                1
            });
            this.barcodeSymbols['6'] = new BarcodeInternals.BarcodeSymbol('6', 6, new byte[]
            {
                1,
                1,
                2,
                1,
                2,
                1,
                1,
                1,
                1
            });
            this.barcodeSymbols['7'] = new BarcodeInternals.BarcodeSymbol('7', 7, new byte[]
            {
                1,
                1,
                1,
                1,
                1,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['8'] = new BarcodeInternals.BarcodeSymbol('8', 8, new byte[]
            {
                2,
                1,
                1,
                1,
                1,
                1,
                2,
                1,
                1
            });
            this.barcodeSymbols['9'] = new BarcodeInternals.BarcodeSymbol('9', 9, new byte[]
            {
                1,
                1,
                2,
                1,
                1,
                1,
                2,
                1,
                1
            });
            // Start and stop entries have value 0 and three width elements each, so they add no
            // checksum weight through the value field.
            this.barcodeSymbols['þ'] = new BarcodeInternals.BarcodeSymbol('þ', 0, new byte[]
            {
                1,
                1,
                1
            });
            this.barcodeSymbols['ÿ'] = new BarcodeInternals.BarcodeSymbol('ÿ', 0, new byte[]
            {
                2,
                1,
                1
            });
        }
    }

    /// <summary>
    /// Interleaved 2 of 5 with an 11-digit input, a weighted mod 10 check digit and a dotted
    /// caption.
    /// </summary>
    public class PDFIdentcodeBarcode : PDFCode25InterleavedBarcode
    {
        public PDFIdentcodeBarcode()
        {
        }

        public PDFIdentcodeBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFIdentcodeBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Only 11 digits are accepted; the check digit makes 12, an even count as interleaving
            // of digit pairs needs.
            this.requiredLength = new int[] { 11 };
            this.displayCheckSum = true;
        }

        /// <summary>
        /// Weights alternate 4 and 9 from the left, the first digit getting 4. Example:
        /// "12345678901" sums to 284, 284 % 10 = 4, and (10 - 4) % 10 = 6, so the check digit is
        /// '6'. Returns a single character, unlike the null return of several other overrides.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            char[] array = new char[1];
            int num = 0;
            int[] array2 = new int[]
            {
                4,
                9
            };
            for (int i = 0; i < data.Length; i++)
            {
                num += (data[i] - '0') * array2[i % 2];
            }
            num %= 10;
            // The outer % 10 keeps a remainder of 0 at check digit 0 instead of 10.
            num = (10 - num) % 10;
            array[0] = (char)(48 + num);
            return array;
        }

        /// <summary>
        /// Needs a base caption of at least 12 characters, data plus check digit. Example:
        /// "123456789016" becomes "12.345 678.901 6".
        /// </summary>
        protected override string GetBarcodeText()
        {
            string text = base.GetBarcodeText();
            text = text.Substring(0, 2) + "." + text.Substring(2, 3) + " " + text.Substring(5, 3) + "." + text.Substring(8, 3) + " " + text.Substring(11, 1);
            return text;
        }
    }

    /// <summary>
    /// EAN-based code that takes 9 digits and fills the front from GetDataPrefix.
    /// </summary>
    public class PDFISBNBarcode : PDFEANBarcode
    {
        public PDFISBNBarcode()
        {
        }

        public PDFISBNBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFISBNBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Sets the base's EAN layout flags: check digit not separated, data split, groups of
            // six for encoding and display.
            this.separateCheckDigit = false;
            this.splitData = true;
            this.requiredLength = new int[] { 9 };
            this.groupEncodeCount = 6;
            this.groupDisplayCount = 6;
        }

        /// <summary>
        /// Three prefix digits plus the 9 required digits give 12 characters.
        /// </summary>
        protected override string GetDataPrefix()
        {
            return "978";
        }
    }

    /// <summary>
    /// Same setup as the ISBN class with a different prefix.
    /// </summary>
    public class PDFISMNBarcode : PDFEANBarcode
    {
        public PDFISMNBarcode()
        {
        }

        public PDFISMNBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFISMNBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.separateCheckDigit = false;
            this.splitData = true;
            this.requiredLength = new int[] { 9 };
            this.groupEncodeCount = 6;
            this.groupDisplayCount = 6;
        }

        /// <summary>
        /// Three prefix digits plus the 9 required digits give 12 characters.
        /// </summary>
        protected override string GetDataPrefix()
        {
            return "979";
        }
    }

    /// <summary>
    /// Same setup as the ISBN class with a different prefix.
    /// </summary>
    public class PDFISSNBarcode : PDFEANBarcode
    {
        public PDFISSNBarcode()
        {
        }

        public PDFISSNBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFISSNBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.separateCheckDigit = false;
            this.splitData = true;
            this.requiredLength = new int[]
            {
                9
            };
            this.groupEncodeCount = 6;
            this.groupDisplayCount = 6;
        }

        /// <summary>
        /// Three prefix digits plus the 9 required digits give 12 characters.
        /// </summary>
        protected override string GetDataPrefix()
        {
            return "977";
        }
    }

    /// <summary>
    /// EAN-based code with a two-digit prefix, so it accepts 10 digits instead of 9.
    /// </summary>
    public class PDFJAN13Barcode : PDFEANBarcode
    {
        public PDFJAN13Barcode()
        {
        }

        public PDFJAN13Barcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFJAN13Barcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.separateCheckDigit = false;
            this.splitData = true;
            this.requiredLength = new int[]
            {
                10
            };
            this.groupEncodeCount = 6;
            this.groupDisplayCount = 6;
        }

        /// <summary>
        /// Two prefix digits plus the 10 required digits give 12 characters, the same total as the
        /// three-digit prefix classes.
        /// </summary>
        protected override string GetDataPrefix()
        {
            return "49";
        }
    }

    /// <summary>
    /// Height-modulated code whose check character comes from a lookup table, not from arithmetic
    /// on digits.
    /// </summary>
    public class PDFRM4SCCBarcode : PDFHeightModulatedBarcode
    {
        /// <summary>
        /// Lookup table for the check character, indexed by row and column sums each reduced mod 6,
        /// so it needs at least 6 rows of 6 characters.
        /// </summary>
        private char[][] checkSumTable;
        public PDFRM4SCCBarcode()
        {
        }

        public PDFRM4SCCBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFRM4SCCBarcode(string data)
            : this(data, 0, 0)
        {
        }

        /// <summary>
        /// Each symbol value carries two numbers: the bits above the low 8 feed the row sum and the
        /// low 8 bits feed the column sum. Example: a value of 0x0203 adds 2 to the row sum and 3
        /// to the column sum.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] array = new char[1];
                int num = 0;
                int num2 = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    // The cast expects every character of data to have a HeightBarSymbol entry in
                    // barcodeSymbols.
                    BarcodeInternals.HeightBarSymbol heightSymbol = (BarcodeInternals.HeightBarSymbol)barcodeSymbols[data[i]];
                    num += heightSymbol.GetValue() >> 8;
                    num2 += (heightSymbol.GetValue() & 255);
                }
                // Both sums are reduced mod 6 before the lookup, so the indexes always stay in 0
                // to 5.
                num %= 6;
                num2 %= 6;
                array[0] = checkSumTable[num][num2];
                return array;
            }
            // With checksums disabled, null signals that no check character exists.
            return null;
        }
    }

    /// <summary>
    /// RM4SCC-based variant without start or stop characters and without a check character.
    /// </summary>
    public class PDFKixBarcode : PDFRM4SCCBarcode
    {
        public PDFKixBarcode()
        {
        }

        public PDFKixBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFKixBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // '\0' start and stop characters are left out by the symbol-building code shown in
            // this file, which tests for '\0' first.
            startSymbol = '\0';
            stopSymbol = '\0';
        }

        /// <summary>
        /// Always returns null, so the table lookup inherited from RM4SCC never runs for this
        /// class.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            return null;
        }
    }

    /// <summary>
    /// Interleaved 2 of 5 with a 13-digit input, the same 4 and 9 weighted check digit as the
    /// Identcode class, and its own caption grouping.
    /// </summary>
    public class PDFLeitcodeBarcode : PDFCode25InterleavedBarcode
    {
        public PDFLeitcodeBarcode()
        {
        }

        public PDFLeitcodeBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFLeitcodeBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // 13 digits plus the check digit make 14, an even count for interleaving.
            this.requiredLength = new int[]
            {
                13
            };
            this.displayCheckSum = true;
        }

        /// <summary>
        /// Same weighting as the Identcode class: 4 on even indexes and 9 on odd, from the left,
        /// then (10 - sum % 10) % 10.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            char[] array = new char[1];
            int num = 0;
            int[] array2 = new int[]
            {
                4,
                9
            };
            for (int i = 0; i < data.Length; i++)
            {
                num += (data[i] - '0') * array2[i % 2];
            }
            num %= 10;
            num = (10 - num) % 10;
            array[0] = (char)(48 + num);
            return array;
        }

        /// <summary>
        /// Needs a base caption of at least 14 characters. Example: "12345678901234" becomes
        /// "12345.678 901.23 4".
        /// </summary>
        protected override string GetBarcodeText()
        {
            string text = base.GetBarcodeText();
            text = string.Concat(new string[]
            {
                text.Substring(0,5),
                ".",
                text.Substring(5,3),
                " ",
                text.Substring(8,3),
                ".",
                text.Substring(11,2),
                " ",
                text.Substring(13,1)
            });
            return text;
        }

    }

    /// <summary>
    /// Two-of-five variant with five-element digit patterns and one character used as both start
    /// and stop.
    /// </summary>
    public class PDFMatrix25Barcode : PDFCode25Barcode
    {
        public PDFMatrix25Barcode()
        {
        }

        public PDFMatrix25Barcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFMatrix25Barcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            // The same key serves as start and stop, so both ends draw the pattern stored under
            // 'ÿ'. Like the IATA class, this does not call base.Initialize.
            this.startSymbol = (this.stopSymbol = 'ÿ');
            this.allowedSymbols = "0123456789";
            this.wideToNarrowRatio = 2.0;
            // Each digit maps to five width elements of 1s and 2s, with the same 2.0
            // wide-to-narrow ratio as the IATA class.
            this.barcodeSymbols['0'] = new BarcodeInternals.BarcodeSymbol('0', 0, new byte[]
            {
                1,
                1,
                2,
                2,
                1
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.BarcodeSymbol('1', 1, new byte[]
            {
                2,
                1,
                1,
                1,
                2
            });
            this.barcodeSymbols['2'] = new BarcodeInternals.BarcodeSymbol('2', 2, new byte[]
            {
                1,
                2,
                1,
                1,
                2
            });
            this.barcodeSymbols['3'] = new BarcodeInternals.BarcodeSymbol('3', 3, new byte[]
            {
                2,
                2,
                1,
                1,
                1
            });
            this.barcodeSymbols['4'] = new BarcodeInternals.BarcodeSymbol('4', 4, new byte[]
            {
                1,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['5'] = new BarcodeInternals.BarcodeSymbol('5', 5, new byte[]
            {
                2,
                1,
                2,
                1,
                1
            });
            this.barcodeSymbols['6'] = new BarcodeInternals.BarcodeSymbol('6', 6, new byte[]
            {
                1,
                2,
                2,
                1,
                1
            });
            this.barcodeSymbols['7'] = new BarcodeInternals.BarcodeSymbol('7', 7, new byte[]
            {
                1,
                1,
                1,
                2,
                2
            });
            this.barcodeSymbols['8'] = new BarcodeInternals.BarcodeSymbol('8', 8, new byte[]
            {
                2,
                1,
                1,
                2,
                1
            });
            this.barcodeSymbols['9'] = new BarcodeInternals.BarcodeSymbol('9', 9, new byte[]
            {
                1,
                2,
                1,
                2,
                1
            });
            this.barcodeSymbols['ÿ'] = new BarcodeInternals.BarcodeSymbol('ÿ', 0, new byte[]
            {
                2,
                1,
                1,
                1,
                1
            });
        }
    }

    /// <summary>
    /// MSI Plessey barcode with eight-element digit patterns, no gap between characters and a mod
    /// 11 check digit.
    /// </summary>
    public class PDFMSIPlesseyBarcode : PDFUnidimensionalBarcode
    {
        public PDFMSIPlesseyBarcode()
        {
        }

        public PDFMSIPlesseyBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFMSIPlesseyBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            this.startSymbol = 'þ';
            this.stopSymbol = 'ÿ';
            this.enableCheckSum = true;
            this.allowedSymbols = "0123456789";
            // Zero gap means character patterns follow each other directly in Render.
            this.intercharacterGapSize = 0.0;
            this.barcodeSymbols['0'] = new BarcodeInternals.BarcodeSymbol('0', 0, new byte[]
            {
                1,
                2,
                1,
                2,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.BarcodeSymbol('1', 1, new byte[]
            {
                1,
                2,
                1,
                2,
                1,
                2,
                2,
                1
            });
            this.barcodeSymbols['2'] = new BarcodeInternals.BarcodeSymbol('2', 2, new byte[]
            {
                1,
                2,
                1,
                2,
                2,
                1,
                1,
                2
            });
            this.barcodeSymbols['3'] = new BarcodeInternals.BarcodeSymbol('3', 3, new byte[]
            {
                1,
                2,
                1,
                2,
                2,
                1,
                2,
                1
            });
            this.barcodeSymbols['4'] = new BarcodeInternals.BarcodeSymbol('4', 4, new byte[]
            {
                1,
                2,
                2,
                1,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['5'] = new BarcodeInternals.BarcodeSymbol('5', 5, new byte[]
            {
                1,
                2,
                2,
                1,
                1,
                2,
                2,
                1
            });
            this.barcodeSymbols['6'] = new BarcodeInternals.BarcodeSymbol('6', 6, new byte[]
            {
                1,
                2,
                2,
                1,
                2,
                1,
                1,
                2
            });
            this.barcodeSymbols['7'] = new BarcodeInternals.BarcodeSymbol('7', 7, new byte[]
            {
                1,
                2,
                2,
                1,
                2,
                1,
                2,
                1
            });
            this.barcodeSymbols['8'] = new BarcodeInternals.BarcodeSymbol('8', 8, new byte[]
            {
                2,
                1,
                1,
                2,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['9'] = new BarcodeInternals.BarcodeSymbol('9', 9, new byte[]
            {
                2,
                1,
                1,
                2,
                1,
                2,
                2,
                1
            });
            // The start entry has two width elements and the stop entry three, both with value 0.
            this.barcodeSymbols['þ'] = new BarcodeInternals.BarcodeSymbol('þ', 0, new byte[]
            {
                2,
                1
            });
            this.barcodeSymbols['ÿ'] = new BarcodeInternals.BarcodeSymbol('ÿ', 0, new byte[]
            {
                1,
                2,
                1
            });
        }

        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] array = new char[1];
                int num = 0;
                // Weights run 2,3,4,5,6,7 from the rightmost digit and then wrap back to 2. The
                // check digit is 11 minus the remainder mod 11, or '0' when the remainder is 0. A remainder
                // of 1 gives the check value 10, written as the digits '1' and '0'.
                // For "1234": 4*2+3*3+2*4+1*5=30, 30 % 11 = 8, so the check digit is '3'.
                int num2 = 2;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int num3 = data[i] - '0';
                    num += num3 * num2;
                    num2++;
                    if (num2 > 7)
                    {
                        num2 = 2;
                    }
                }
                if (num % 11 == 0)
                {
                    array[0] = '0';
                }
                else if (num % 11 == 1)
                {
                    // Only this case returns two characters; every other path returns a
                    // one-element array.
                    array = new char[] { '1', '0' };
                }
                else
                {
                    array[0] = (char)(48 + (11 - num % 11));
                }
                return array;
            }
            return null;
        }
    }

    /// <summary>
    /// Pharmacode: a number from 3 to 131070 drawn as a row of wide and narrow bars, with no start,
    /// stop or check character.
    /// </summary>
    public class PDFPharmacodeBarcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// Width of a wide bar in multiples of the narrow bar width; RenderCharacter reads it
        /// directly.
        /// </summary>
        protected double wideToNarrowRatio;
        public PDFPharmacodeBarcode()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor and assigns through the Data property, not
        /// through the base constructor that takes data and position.
        /// </summary>
        public PDFPharmacodeBarcode(string data, double left, double top)
            : this()
        {
            this.Data = data;
            this.left = left;
            this.top = top;
        }

        public PDFPharmacodeBarcode(string data)
            : this(data, 0, 0)
        {
        }

        public double WideToNarrowRatio
        {
            get
            {
                return this.wideToNarrowRatio;
            }
            set
            {
                this.wideToNarrowRatio = value;
            }
        }

        /// <summary>
        /// Another name for intercharacterGapSize, which sets the space between bars because each
        /// bar is one character here.
        /// </summary>
        public double BarSpacing
        {
            get
            {
                return this.intercharacterGapSize;
            }
            set
            {
                this.intercharacterGapSize = value;
            }
        }

        /// <summary>
        /// Sets its own defaults instead of calling base.Initialize: no start or stop, narrow bar
        /// 1.44 units, wide bars three times as wide and a gap of 2.8 units.
        /// </summary>
        protected override void Initialize()
        {
            this.startSymbol = (this.stopSymbol = '\0');
            this.xDimension = 1.440000057220459;
            this.wideToNarrowRatio = 3.0;
            this.intercharacterGapSize = 2.799999952316284;
            this.allowedSymbols = "0123456789";
            // Only '0' and '1' have entries because GetDataToEncode produces only those two
            // characters. Their stored widths only choose wide or narrow; the real wide width
            // comes from wideToNarrowRatio.
            this.barcodeSymbols['0'] = new BarcodeInternals.BarcodeSymbol('0', 0, new byte[]
            {
                3
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.BarcodeSymbol('1', 1, new byte[]
            {
                1
            });
        }

        /// <summary>
        /// Draws a single bar, wide when the first width element is above 1 and narrow otherwise,
        /// and returns its width. The gap after it is added by the caller.
        /// </summary>
        internal override double RenderCharacter(char symbol, double x, double y, double height, double barWidth)
        {
            BarcodeInternals.BarcodeSymbol barcodeSymbol = (BarcodeInternals.BarcodeSymbol)barcodeSymbols[symbol];
            double result = x;
            x += this.left;
            // Example: with barWidth 1.44 and ratio 3, '0' draws a 4.32-wide bar and '1' a
            // 1.44-wide bar, each reduced by barWidthReduction.
            if (barcodeSymbol.GetWidths()[0] > 1)
            {
                this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y, barWidth * this.wideToNarrowRatio - this.barWidthReduction, height, this.barColor);
                x += barWidth * this.wideToNarrowRatio;
            }
            else
            {
                this.Canvas.FillBar(x + this.barWidthReduction / 2.0, y, barWidth - this.barWidthReduction, height, this.barColor);
                x += barWidth;
            }
            return x - this.left - result;
        }

        /// <summary>
        /// Converts the number to a bar sequence by repeatedly taking its parity: even gives '0'
        /// (wide) and subtracts 2, odd gives '1' (narrow) and subtracts 1, then halves. Each new
        /// character is inserted at the front, so the last one found comes first.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int num = int.Parse(originalData);
            // Example: 4 is even, giving "0" and leaving 1; 1 is odd, giving "10" and leaving 0,
            // so a wide bar comes before a narrow one. 3 gives "11". 131070 gives sixteen '0's, so
            // valid input yields 2 to 16 bars.
            while (num != 0)
            {
                if (num % 2 == 0)
                {
                    stringBuilder.Insert(0, "0");
                    num = (num - 2) / 2;
                }
                else
                {
                    stringBuilder.Insert(0, "1");
                    num = (num - 1) / 2;
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Range check after the base check, so int.Parse only runs on input the base accepted.
        /// </summary>
        protected internal override bool ValidateData(string rawData)
        {
            bool flag = base.ValidateData(rawData);
            if (flag)
            {
                int num = int.Parse(rawData);
                // 3 and 131070 are the values whose bar sequences are two narrow bars and sixteen
                // wide bars.
                flag = (num >= 3 && num <= 131070);
            }
            return flag;
        }
    }

    /// <summary>
    /// Height-modulated code whose digits are five bars of full or half height, with a single
    /// full-height bar at each end and a digit-sum check digit.
    /// </summary>
    public class PDFPlanetBarcode : PDFHeightModulatedBarcode
    {
        public PDFPlanetBarcode()
        {
        }

        public PDFPlanetBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFPlanetBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The '*' entry is one code-2 bar, which RenderCharacter draws at full height.
            this.startSymbol = (this.stopSymbol = '*');
            this.enableCheckSum = true;
            this.allowedSymbols = "0123456789";
            // Only 11- or 13-digit inputs are accepted. The check digit makes 12 or 14.
            this.requiredLength = new int[]
            {
                11,
                13
            };
            // Each digit entry holds five bar codes of 1 and 2, drawn by RenderCharacter as
            // half-height and full-height bars.
            this.barcodeSymbols['0'] = new BarcodeInternals.HeightBarSymbol('0', 0, new byte[]
            {
                1,
                1,
                2,
                2,
                2
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.HeightBarSymbol('1', 1, new byte[]
            {
                2,
                2,
                2,
                1,
                1
            });
            this.barcodeSymbols['2'] = new BarcodeInternals.HeightBarSymbol('2', 2, new byte[]
            {
                2,
                2,
                1,
                2,
                1
            });
            this.barcodeSymbols['3'] = new BarcodeInternals.HeightBarSymbol('3', 3, new byte[]
            {
                2,
                2,
                1,
                1,
                2
            });
            this.barcodeSymbols['4'] = new BarcodeInternals.HeightBarSymbol('4', 4, new byte[]
            {
                2,
                1,
                2,
                2,
                1
            });
            this.barcodeSymbols['5'] = new BarcodeInternals.HeightBarSymbol('5', 5, new byte[]
            {
                2,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['6'] = new BarcodeInternals.HeightBarSymbol('6', 6, new byte[]
            {
                2,
                1,
                1,
                2,
                2
            });
            this.barcodeSymbols['7'] = new BarcodeInternals.HeightBarSymbol('7', 7, new byte[]
            {
                1,
                2,
                2,
                2,
                1
            });
            this.barcodeSymbols['8'] = new BarcodeInternals.HeightBarSymbol('8', 8, new byte[]
            {
                1,
                2,
                2,
                1,
                2
            });
            this.barcodeSymbols['9'] = new BarcodeInternals.HeightBarSymbol('9', 9, new byte[]
            {
                1,
                2,
                1,
                2,
                2
            });
            this.barcodeSymbols['*'] = new BarcodeInternals.HeightBarSymbol('*', 0, new byte[]
            {
                2
            });
        }

        /// <summary>
        /// The check digit brings the digit sum to a multiple of 10; weights are all 1, so the
        /// reverse loop order does not change the result. Example: "12345678901" sums to 46, 46 %
        /// 10 = 6, giving '4'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] array = new char[1];
                int num = 0;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int num2 = data[i] - '0';
                    num += num2;
                }
                if (num % 10 == 0)
                {
                    array[0] = '0';
                }
                else
                {
                    array[0] = (char)(48 + (10 - num % 10));
                }
                return array;
            }
            return null;
        }
    }

    /// <summary>
    /// Height-modulated code with the same construction and check rule as the Planet class but its
    /// own digit patterns and accepted lengths.
    /// </summary>
    public class PDFPostNetBarcode : PDFHeightModulatedBarcode
    {
        public PDFPostNetBarcode()
        {
        }

        public PDFPostNetBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFPostNetBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.startSymbol = (this.stopSymbol = '*');
            this.enableCheckSum = true;
            this.allowedSymbols = "0123456789";
            // Accepts 5, 9 or 11 digits; any other length is rejected by the base length check.
            this.requiredLength = new int[]
            {
                5,
                9,
                11
            };
            // Like the Planet entries, five bar codes per digit of 1 (half height) and 2 (full
            // height).
            this.barcodeSymbols['0'] = new BarcodeInternals.HeightBarSymbol('0', 0, new byte[]
            {
                2,
                2,
                1,
                1,
                1
            });
            this.barcodeSymbols['1'] = new BarcodeInternals.HeightBarSymbol('1', 1, new byte[]
            {
                1,
                1,
                1,
                2,
                2
            });
            this.barcodeSymbols['2'] = new BarcodeInternals.HeightBarSymbol('2', 2, new byte[]
            {
                1,
                1,
                2,
                1,
                2
            });
            this.barcodeSymbols['3'] = new BarcodeInternals.HeightBarSymbol('3', 3, new byte[]
            {
                1,
                1,
                2,
                2,
                1
            });
            this.barcodeSymbols['4'] = new BarcodeInternals.HeightBarSymbol('4', 4, new byte[]
            {
                1,
                2,
                1,
                1,
                2
            });
            this.barcodeSymbols['5'] = new BarcodeInternals.HeightBarSymbol('5', 5, new byte[]
            {
                1,
                2,
                1,
                2,
                1
            });
            this.barcodeSymbols['6'] = new BarcodeInternals.HeightBarSymbol('6', 6, new byte[]
            {
                1,
                2,
                2,
                1,
                1
            });
            this.barcodeSymbols['7'] = new BarcodeInternals.HeightBarSymbol('7', 7, new byte[]
            {
                2,
                1,
                1,
                1,
                2
            });
            this.barcodeSymbols['8'] = new BarcodeInternals.HeightBarSymbol('8', 8, new byte[]
            {
                2,
                1,
                1,
                2,
                1
            });
            this.barcodeSymbols['9'] = new BarcodeInternals.HeightBarSymbol('9', 9, new byte[]
            {
                2,
                1,
                2,
                1,
                1
            });
            this.barcodeSymbols['*'] = new BarcodeInternals.HeightBarSymbol('*', 0, new byte[]
            {
                2
            });
        }

        /// <summary>
        /// Same digit-sum rule as the Planet class. Example: "12345" sums to 15, 15 % 10 = 5,
        /// giving '5'; a sum of 20 gives '0'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] array = new char[1];
                int num = 0;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int num2 = data[i] - '0';
                    num += num2;
                }
                if (num % 10 == 0)
                {
                    array[0] = '0';
                }
                else
                {
                    array[0] = (char)(48 + (10 - num % 10));
                }
                return array;
            }
            return null;
        }
    }

    /// <summary>
    /// Code 39 variant for a six-digit number with a mod 11 check digit, a '-' inserted after the
    /// first encoded character and a "PZN-" caption.
    /// </summary>
    public class PDFPZNBarcode : PDFCode39Barcode
    {
        public PDFPZNBarcode()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor and sets Data through its property rather than
        /// using the base constructor.
        /// </summary>
        public PDFPZNBarcode(string data, double left, double top)
            : this()
        {
            this.Data = data;
            this.left = left;
            this.top = top;
        }

        public PDFPZNBarcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            // Exactly six digits; the check character makes seven.
            this.requiredLength = new int[] { 6 };
            this.displayCheckSum = true;
        }

        /// <summary>
        /// Weights start at 2 and rise by one per encoded character, using each symbol's stored
        /// value, not its character code. The sum is reduced mod 11. Example: a weighted sum of 112
        /// leaves 2, which is looked up with GetSymbolByValue.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            int num = 0;
            int num2 = 2;
            // Works on the encoded form of data, so the sum follows whatever GetDataToEncode in
            // the Code 39 base produces.
            string dataToEncode = GetDataToEncode(data);
            for (int num3 = 0; num3 < dataToEncode.Length; num3++)
            {
                BarcodeInternals.BarcodeSymbol barcodeSymbol = (BarcodeInternals.BarcodeSymbol)barcodeSymbols[dataToEncode[num3]];
                num += barcodeSymbol.GetValue() * num2;
                num2++;
            }
            num %= 11;
            // A remainder of 10 yields null, as does a value with no matching symbol, so such
            // input gets no check character.
            if (num != 10)
            {
                char symbolByValue = GetSymbolByValue(num);
                if (symbolByValue != '\0')
                {
                    char[] array = new char[1];
                    array[0] = symbolByValue;
                    return array;
                }
            }
            return null;
        }

        /// <summary>
        /// Index 1 is right after the first character of the base result, which is the start
        /// character when one is shown.
        /// </summary>
        protected override string GetBarcodeSymbols()
        {
            string text = base.GetBarcodeSymbols();
            text = text.Insert(1, "-");
            return text;
        }

        /// <summary>
        /// Caption is "PZN-", the data and, when displayed and available, the check character.
        /// Example: data "123456" with check '2' shows "PZN-1234562".
        /// </summary>
        protected override string GetBarcodeText()
        {
            char c = '\0';
            if (displayCheckSum)
            {
                char[] checkSumSymbols = GetCheckSumSymbols();
                if (checkSumSymbols != null)
                {
                    c = checkSumSymbols[0];
                }
            }
            string text = "PZN-" + data;
            if (c != 0)
            {
                text += c;
            }
            return text;
        }
    }

    /// <summary>
    /// Code 128 set C variant for a 13-digit input with the "01" identifier and a mod 10 check
    /// digit weighted 3 and 1 from the right.
    /// </summary>
    public class PDFSCC14Barcode : PDFCode128CBarcode
    {
        public PDFSCC14Barcode()
        {
        }

        public PDFSCC14Barcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFSCC14Barcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.allowedSymbols = "0123456789";
            // 13 data digits plus the check digit give 14; with "01" in front, the digit count
            // stays even, as set C digit pairs need.
            this.requiredLength = new int[]
            {
                13
            };
            this.displayCheckSum = true;
            this.enableCheckSum = true;
        }

        /// <summary>
        /// Weights alternate 3 and 1 starting with 3 on the rightmost digit. Example:
        /// "0001234567890" sums to 85, 85 % 10 = 5, giving '5'.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (enableCheckSum)
            {
                char[] array = new char[1];
                int num = 0;
                bool flag = true;
                for (int i = data.Length - 1; i >= 0; i--)
                {
                    int num2 = flag ? 3 : 1;
                    int num3 = data[i] - '0';
                    num += num3 * num2;
                    flag = !flag;
                }
                if (num % 10 == 0)
                {
                    array[0] = '0';
                }
                else
                {
                    array[0] = (char)(48 + (10 - num % 10));
                }
                return array;
            }
            return null;
        }

        /// <summary>
        /// Example: data "0001234567890" is shown as "(01)00012345678905"; without a check
        /// character the caption ends with the data.
        /// </summary>
        protected override string GetBarcodeText()
        {
            string text = "";
            if (displayCheckSum)
            {
                char[] checkSumSymbols = GetCheckSumSymbols();
                if (checkSumSymbols != null)
                {
                    text = new string(checkSumSymbols[0], 1);
                }
            }
            return "(01)" + data + text;
        }

        protected override string GetBarcodeSymbols()
        {
            string text = (startSymbol == '\0' || !displayStartStopSymbols) ? "" : new string(startSymbol, 1);
            string text2 = (stopSymbol == '\0' || !displayStartStopSymbols) ? "" : new string(stopSymbol, 1);
            // FNC1, "01", the 13 data digits and the check digit are encoded as set C digit
            // pairs, followed by the Code 128 check symbol over them. This matches the "(01)"
            // shown in the caption. It is read without a null check, so it relies on
            // enableCheckSum staying true as Initialize sets it.
            return text + GetDataToEncode(GetDataForChecksum()) + base.GetCheckSumSymbols()[0] + text2;
        }

        /// <summary>
        /// Replaces the base version so the checksummed string carries the identifier and this
        /// class's own mod 10 digit, which GetBarcodeSymbols then encodes. It indexes the result
        /// without a null check, so it also relies on enableCheckSum being true.
        /// </summary>
        protected internal override string GetDataForChecksum()
        {
            // FNC1, the "01" identifier, the data and its mod 10 check digit
            return "ð" + "01" + data + GetCheckSumSymbols()[0];
        }
    }

    /// <summary>
    /// Adds nothing to the RM4SCC class, so its symbols, check character table and rendering are
    /// exactly those of that class.
    /// </summary>
    public class PDFSingaporePostBarcode : PDFRM4SCCBarcode
    {
        public PDFSingaporePostBarcode()
        {
        }

        public PDFSingaporePostBarcode(string data, double left, double top)
            : base(data, left, top)
        {
        }

        public PDFSingaporePostBarcode(string data)
            : this(data, 0, 0)
        {
        }
    }
}

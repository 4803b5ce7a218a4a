using System;
using MicroPDF417SymbolSize = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.MicroPDF417SymbolSize;
using PDF417DataCompactionMode = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDF417DataCompactionMode;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    /// <summary>
    /// Draws a Micro PDF417 symbol: rows of codewords framed by left and right row address
    /// patterns, and a center pattern in wider sizes.
    /// </summary>
    public class PDFMicroPDF417Barcode : PDFBasePDF417Barcode
    {
        private static short[] rapPatterns;

        private static short[] centerRapPatterns;

        private static App.Utilities.ClusterTableEntry[] symbolTable;

        private static int[][] eccCoefficients;

        private MicroPDF417SymbolSize symbolSize;

        public PDFMicroPDF417Barcode()
        {
            // This variant does not carry a leading length symbol.
            includesLengthSymbol = false;
        }

        public MicroPDF417SymbolSize SymbolSize
        {
            get
            {
                return symbolSize;
            }

            set
            {
                symbolSize = value;
            }
        }

        protected override double GetActualWidth()
        {
            double computedWidth = 0d;
            App.Utilities.ClusterTableEntry symbol = FindSymbol(null);
            if (symbol != null)
            {
                double extraW = 0;
                // 255 in CenterRAPStartIndex means the size has no center pattern; otherwise 10
                // modules are added for it.
                if (symbol.CenterRAPStartIndex != 255)
                    extraW = 10;
                // 17 modules per codeword column, 20 for the two side patterns and 1 for the stop
                // bar.
                computedWidth = (17 * symbol.SymbolColumns + 20 + 1 + extraW + leftQuietZone + rightQuietZone) * xDimension;
            }

            return computedWidth;
        }

        protected override double GetActualHeight()
        {
            double computedHeight = 0d;
            App.Utilities.ClusterTableEntry symbol = FindSymbol(null);
            if (symbol != null)
                computedHeight = symbol.SymbolRows * yDimension + (topQuietZone + bottomQuietZone) * xDimension;
            return computedHeight;
        }

        /// <summary>
        /// A fixed size is returned without checking the data fits; Auto takes the first table
        /// entry with enough capacity, compacting the data itself when none is given.
        /// </summary>
        private App.Utilities.ClusterTableEntry FindSymbol(short[] dataCodewords)
        {
            App.Utilities.ClusterTableEntry symbol = null;
            if (symbolSize != MicroPDF417SymbolSize.Auto)
                symbol = symbolTable[(int) symbolSize];
            else
            {
                if (dataCodewords == null)
                    dataCodewords = GetCompactedData();

                for (int i = 0; i < symbolTable.Length; i++)
                {
                    if (dataCodewords.Length <= symbolTable[i].DataCodewords)
                    {
                        symbol = symbolTable[i];
                        break;
                    }
                }
            }
            return symbol;
        }

        protected internal override short[] GetCompactedData()
        {
            short[] codewords = base.GetCompactedData();
            if (compactionMode == PDF417DataCompactionMode.Numeric)
            {
                short[] tmpCodewords = new short[codewords.Length + 1];
                // Numeric compaction gets a leading 900 codeword.
                tmpCodewords[0] = 900;
                Array.Copy(codewords, 0, tmpCodewords, 1, codewords.Length);

                codewords = null;
                codewords = tmpCodewords;
                tmpCodewords = null;
            }
            return codewords;
        }

        protected internal override int ComputeActualRows(short[] codewords)
        {
            App.Utilities.ClusterTableEntry symbol = FindSymbol(codewords);
            if (symbol != null)
                return symbol.SymbolRows;
            return -1;
        }

        protected internal override int ComputeActualColumns(short[] codewords)
        {
            App.Utilities.ClusterTableEntry symbol = FindSymbol(codewords);
            if (symbol != null)
                return symbol.SymbolColumns;
            return -1;
        }

        protected internal override int GetEccCount(short[] dataCodewords)
        {
            App.Utilities.ClusterTableEntry symbol = FindSymbol(dataCodewords);
            if (symbol == null)
                return -1;
            else
                return symbol.ErrorCorrectionCodewords;
        }

        protected internal override int[] GetErrorCorrectionCoefficients(short[] dataCodewords)
        {
            App.Utilities.ClusterTableEntry symbol = FindSymbol(dataCodewords);
            if (symbol == null)
                return null;
            else
                return eccCoefficients[symbol.EccIndex];
        }

        protected internal override int GetMaxDataCodewords(short[] dataCodewords)
        {
            App.Utilities.ClusterTableEntry symbol = FindSymbol(dataCodewords);
            if (symbol == null)
                return 0;
            else
                return symbol.DataCodewords;
        }

        /// <summary>
        /// Turns a 10-bit pattern into run lengths, filling from index 5 down from the least
        /// significant bit; a stop bar adds a final width-1 bar.
        /// </summary>
        private byte[] GetRapBars(short rap, bool includeStopBar)
        {
            byte[] codewordBars = new byte[includeStopBar ? 7 : 6];
            int currPos = 5;
            byte currRun = 0;
            int currBarState = 0;
            for (int i = 0; i < 10; i++)
            {
                int currVal = (rap >> i) & 0x1;
                if (currVal == currBarState)
                    currRun++;
                else
                {
                    codewordBars[currPos] = currRun;
                    currPos--;
                    currRun = 1;
                }
                currBarState = currVal;
            }
            codewordBars[currPos] = currRun;
            if (includeStopBar)
                codewordBars[codewordBars.Length - 1] = 1;
            return codewordBars;
        }

        protected internal override void Render()
        {
            short[] codewords = GetCompactedData();
            if (!ValidateBarcode(codewords, this.includesLengthSymbol))
                throw new BarcodeEncodingException(
                    "The data can not be encoded as a Micro PDF 417 barcode.");

            int rows = ComputeActualRows(codewords);
            int columns = ComputeActualColumns(codewords);
            short[] codewordsStream = GetCodewordsStream(codewords, rows, columns);

            // Not null here, because validation passed for the same codewords.
            App.Utilities.ClusterTableEntry symbol = FindSymbol(codewords);

            double extraLeftQuietZone = 0d;
            if (symbol.CenterRAPStartIndex != 255)
                extraLeftQuietZone = 10d;

            double actualBarWidth = yDimension;

            if (backColor != null)
                Renderer.FillRectangle(left, top, Width, Height, backColor);

            // The rendered origin uses a fixed two-module offset rather than the quiet zone
            // fields.
            const int leftQuietZonePixels = 2;
            const int topQuietZonePixels = 2;

            double currX = left + leftQuietZonePixels * xDimension;
            double currY = top + topQuietZonePixels * xDimension;

            int currentCluster = symbol.StartClusterIndex;
            for (int i = 0; i < rows; i++)
            {
                // Row clusters cycle through the three PDF417 cluster tables from the size's start
                // cluster.
                int[] clusterPattern = PDFBasePDF417Barcode.clusters[currentCluster % 3];
                currentCluster++;

                // render left rap row indicator
                byte[] codewordBars = GetRapBars(rapPatterns[(symbol.LeftRAPStartIndex + i) % 52],
                    false);
                
                RenderCodeword(currX, currY + i * actualBarWidth, xDimension, actualBarWidth,
                    codewordBars, barColor);

                if (symbol.CenterRAPStartIndex != 255)
                {
                    codewordBars = GetRapBars(centerRapPatterns[(symbol.CenterRAPStartIndex + i) % 52],
                        false);
                    RenderCodeword(currX + (10 + 17 * (int) (columns / 2)) * xDimension,
                        currY + i * actualBarWidth,
                        xDimension, actualBarWidth,
                        codewordBars, barColor);
                }

                //render right rap row indicator
                codewordBars = GetRapBars(rapPatterns[(symbol.RightRAPStartIndex + i) % 52],
                    true);
                RenderCodeword(currX + (10 + 17 * columns + extraLeftQuietZone) * xDimension,
                    currY + i * actualBarWidth,
                    xDimension, actualBarWidth,
                    codewordBars, barColor);

                //render row codewords
                for (int j = 0; j < columns; j++)
                {
                    double extraLeftMargin = 0;
                    if (symbol.CenterRAPStartIndex != 255)
                    {
                        // Codewords in the right half shift 10 modules to leave room for the
                        // center pattern.
                        if (j >= columns / 2)
                            extraLeftMargin = (double) 10 * xDimension;
                    }

                    int cwIndex = codewordsStream[i * columns + j];
                    RenderCodeword(currX + 17 * xDimension * j + (double) 10 *
                        xDimension + extraLeftMargin,
                        currY + i * actualBarWidth,
                        xDimension, actualBarWidth,
                        GetCodewordBars(clusterPattern[cwIndex]),
                        barColor);
                }
            }
        }
    }
}

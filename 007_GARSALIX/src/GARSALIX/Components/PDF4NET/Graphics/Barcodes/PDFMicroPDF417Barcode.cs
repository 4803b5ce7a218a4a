/*
 * Draws a Micro PDF417 symbol, reusing the base class's GetCompactedData, ValidateBarcode and
 * GetCodewordsStream. FindSymbol returns the symbolTable entry that a fixed SymbolSize names or,
 * in Auto, the first entry whose data capacity holds the compacted codewords. The size, ECC and
 * coefficient overrides all derive from that entry. Render draws each row as a left row address
 * pattern, then the data codewords with an optional center pattern between their halves, then a
 * right pattern with a closing bar.
 */
using System;
using MicroPDF417SymbolSize = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.MicroPDF417SymbolSize;
using PDF417DataCompactionMode = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDF417DataCompactionMode;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    public class PDFMicroPDF417Barcode : PDFBasePDF417Barcode
    {
        /// <summary>
        /// The 52 left and right row address patterns of ISO/IEC 24728, in row address order: ten
        /// modules each, bar first, the leftmost module in the most significant bit.
        /// </summary>
        internal static short[] rapPatterns = new short[52] {
            0x322, 0x3A2, 0x3B2, 0x332, 0x372, 0x37A, 0x33A, 0x3BA, 0x39A, 0x3DA, 0x3CA, 0x38A, 0x30A,
            0x31A, 0x312, 0x392, 0x3D2, 0x3D6, 0x3D4, 0x394, 0x3B4, 0x3A4, 0x3A6, 0x3AE, 0x3AC, 0x3A8,
            0x328, 0x32C, 0x32E, 0x326, 0x336, 0x3B6, 0x396, 0x316, 0x314, 0x334, 0x374, 0x364, 0x366,
            0x36E, 0x36C, 0x368, 0x348, 0x358, 0x35C, 0x35E, 0x34E, 0x34C, 0x344, 0x346, 0x342, 0x362
        };

        /// <summary>
        /// The 52 center row address patterns, written as rapPatterns.
        /// </summary>
        internal static short[] centerRapPatterns = new short[52] {
            0x2CE, 0x24E, 0x26E, 0x22E, 0x226, 0x236, 0x216, 0x212, 0x21A, 0x23A, 0x232, 0x222, 0x262,
            0x272, 0x27A, 0x2FA, 0x2F2, 0x2F6, 0x276, 0x274, 0x264, 0x266, 0x246, 0x242, 0x2C2, 0x2E2,
            0x2E6, 0x2E4, 0x2EC, 0x26C, 0x22C, 0x228, 0x268, 0x2E8, 0x2C8, 0x2CC, 0x2C4, 0x2C6, 0x286,
            0x28E, 0x28C, 0x29C, 0x298, 0x2B8, 0x2B0, 0x290, 0x2D0, 0x250, 0x258, 0x25C, 0x2DC, 0x2DE
        };

        /// <summary>
        /// The sizes of ISO/IEC 24728 in MicroPDF417SymbolSize order: columns, rows, error
        /// correction codewords, the row address patterns of the first row (left, center or 255 for
        /// none, right; counted from 0), the cluster of the first row (0, 1, 2 for clusters 0, 3, 6)
        /// and the index into eccCoefficients, which is the error correction codeword count.
        /// </summary>
        internal static App.Utilities.ClusterTableEntry[] symbolTable = new App.Utilities.ClusterTableEntry[] {
            new App.Utilities.ClusterTableEntry(1, 11, 7, 0, 255, 8, 0, 7),
            new App.Utilities.ClusterTableEntry(1, 14, 7, 7, 255, 7, 1, 7),
            new App.Utilities.ClusterTableEntry(1, 17, 7, 35, 255, 35, 2, 7),
            new App.Utilities.ClusterTableEntry(1, 20, 8, 18, 255, 18, 0, 8),
            new App.Utilities.ClusterTableEntry(1, 24, 8, 8, 255, 16, 2, 8),
            new App.Utilities.ClusterTableEntry(1, 28, 8, 24, 255, 32, 0, 8),
            new App.Utilities.ClusterTableEntry(2, 8, 8, 0, 255, 0, 0, 8),
            new App.Utilities.ClusterTableEntry(2, 11, 9, 0, 255, 8, 0, 9),
            new App.Utilities.ClusterTableEntry(2, 14, 9, 7, 255, 7, 1, 9),
            new App.Utilities.ClusterTableEntry(2, 17, 10, 35, 255, 35, 2, 10),
            new App.Utilities.ClusterTableEntry(2, 20, 11, 18, 255, 18, 0, 11),
            new App.Utilities.ClusterTableEntry(2, 23, 13, 8, 255, 16, 2, 13),
            new App.Utilities.ClusterTableEntry(2, 26, 15, 26, 255, 34, 2, 15),
            new App.Utilities.ClusterTableEntry(3, 6, 12, 0, 0, 0, 0, 12),
            new App.Utilities.ClusterTableEntry(3, 8, 14, 6, 6, 6, 0, 14),
            new App.Utilities.ClusterTableEntry(3, 10, 16, 14, 14, 14, 2, 16),
            new App.Utilities.ClusterTableEntry(3, 12, 18, 24, 24, 24, 0, 18),
            new App.Utilities.ClusterTableEntry(3, 15, 21, 36, 36, 36, 0, 21),
            new App.Utilities.ClusterTableEntry(3, 20, 26, 0, 16, 32, 0, 26),
            new App.Utilities.ClusterTableEntry(3, 26, 32, 0, 8, 16, 0, 32),
            new App.Utilities.ClusterTableEntry(3, 32, 38, 20, 28, 36, 2, 38),
            new App.Utilities.ClusterTableEntry(3, 38, 44, 14, 30, 46, 2, 44),
            new App.Utilities.ClusterTableEntry(3, 44, 50, 0, 24, 48, 0, 50),
            new App.Utilities.ClusterTableEntry(4, 4, 8, 46, 18, 42, 1, 8),
            new App.Utilities.ClusterTableEntry(4, 6, 12, 0, 0, 0, 0, 12),
            new App.Utilities.ClusterTableEntry(4, 8, 14, 6, 6, 6, 0, 14),
            new App.Utilities.ClusterTableEntry(4, 10, 16, 14, 14, 14, 2, 16),
            new App.Utilities.ClusterTableEntry(4, 12, 18, 24, 24, 24, 0, 18),
            new App.Utilities.ClusterTableEntry(4, 15, 21, 36, 36, 36, 0, 21),
            new App.Utilities.ClusterTableEntry(4, 20, 26, 0, 16, 32, 0, 26),
            new App.Utilities.ClusterTableEntry(4, 26, 32, 0, 8, 16, 0, 32),
            new App.Utilities.ClusterTableEntry(4, 32, 38, 20, 28, 36, 2, 38),
            new App.Utilities.ClusterTableEntry(4, 38, 44, 14, 30, 46, 2, 44),
            new App.Utilities.ClusterTableEntry(4, 44, 50, 0, 24, 48, 0, 50)
        };

        /// <summary>
        /// Indexed by error correction codeword count; the 51 entries cover counts 0 to 50, and 50
        /// is the largest count in symbolTable.
        /// </summary>
        internal static int[][] eccCoefficients;

        private MicroPDF417SymbolSize symbolSize;

        static PDFMicroPDF417Barcode()
        {
            // eccCoefficients[n] holds the generator polynomial (x - 3)(x - 9)...(x - 3^n) modulo
            // 929, lowest coefficient first, without its leading 1: each one is the one before
            // times (x - 3^n).
            eccCoefficients = new int[51][];
            eccCoefficients[0] = new int[0];
            int root = 1;
            // Worked for n = 2 with a modulus of 929: the entry for n = 1 is {926}, meaning −3.
            // With root 9 it becomes {926 × 920 mod 929, (926 + 920) mod 929} = {27, 917}, that is
            // x² − 12x + 27.
            for (int n = 1; n < eccCoefficients.Length; n++)
            {
                root = root * 3 % PrimeModulusPolynomial;
                int[] previous = eccCoefficients[n - 1];
                eccCoefficients[n] = new int[n];
                // The 1 used past the end of previous stands for that polynomial's leading
                // coefficient, which is not stored.
                for (int j = 0; j < n; j++)
                    eccCoefficients[n][j] = ((j > 0 ? previous[j - 1] : 0) +
                        (j < n - 1 ? previous[j] : 1) * (PrimeModulusPolynomial - root)) % PrimeModulusPolynomial;
            }
        }

        /// <summary>
        /// Clears the length-descriptor flag, which Render passes to ValidateBarcode.
        /// </summary>
        public PDFMicroPDF417Barcode()
        {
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

        /// <summary>
        /// Width in modules: 17 per data column, 10 each for the left and right row address
        /// patterns, 1 for the right pattern's closing bar, 10 more for a center pattern, plus both
        /// quiet zones. Four columns with a center pattern give 68 + 20 + 1 + 10 = 99 modules
        /// before the quiet zones; when no size fits, the width is 0.
        /// </summary>
        protected override double GetActualWidth()
        {
            double computedWidth = 0d;
            App.Utilities.ClusterTableEntry symbol = FindSymbol(null);
            if (symbol != null)
            {
                double extraW = 0;
                if (symbol.CenterRAPStartIndex != 255)
                    extraW = 10;
                computedWidth = (17 * symbol.SymbolColumns + 20 + 1 + extraW + leftQuietZone + rightQuietZone) * xDimension;
            }

            return computedWidth;
        }

        /// <summary>
        /// Rows are yDimension tall, while the quiet zones are measured in xDimension.
        /// </summary>
        protected override double GetActualHeight()
        {
            double computedHeight = 0d;
            App.Utilities.ClusterTableEntry symbol = FindSymbol(null);
            if (symbol != null)
                computedHeight = symbol.SymbolRows * yDimension + (topQuietZone + bottomQuietZone) * xDimension;
            return computedHeight;
        }

        /// <summary>
        /// A fixed size is returned without checking the data length. In Auto, null data is
        /// compacted here, and the scan takes the first entry in table order that holds the
        /// codewords, trying one-column sizes first, or returns null if none does.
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

        /// <summary>
        /// In Numeric compaction, codeword 900 is put before the base class's codewords, so it
        /// counts toward the capacity lookups; other modes are returned unchanged.
        /// </summary>
        protected internal override short[] GetCompactedData()
        {
            short[] codewords = base.GetCompactedData();
            if (compactionMode == PDF417DataCompactionMode.Numeric)
            {
                short[] tmpCodewords = new short[codewords.Length + 1];
                tmpCodewords[0] = 900;
                Array.Copy(codewords, 0, tmpCodewords, 1, codewords.Length);

                codewords = null;
                codewords = tmpCodewords;
                tmpCodewords = null;
            }
            return codewords;
        }

        /// <summary>
        /// This override and the four after it each look the symbol up again from the same
        /// codewords, and they report no fit as −1, −1, −1, null or 0 respectively.
        /// </summary>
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

        /// <summary>
        /// Returns the eccCoefficients polynomial for the symbol's EccIndex, which has as many
        /// coefficients as the symbol has ECC codewords.
        /// </summary>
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
        /// Turns a ten-bit pattern into six run lengths. Bits are read from the least significant,
        /// which is the rightmost module, and each completed run is stored from index 5 downward,
        /// so index 0 is the leftmost run. With includeStopBar, a seventh element of width 1 is
        /// appended. A pattern of 1110011010, read left to right, gives the runs 3, 2, 2, 1, 1, 1.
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

        /// <summary>
        /// Throws BarcodeEncodingException when validation fails. The stream from
        /// GetCodewordsStream is read row by row, with one entry per data column in each row.
        /// </summary>
        protected internal override void Render()
        {
            short[] codewords = GetCompactedData();
            if (!ValidateBarcode(codewords, this.includesLengthSymbol))
                throw new BarcodeEncodingException(
                    "The data can not be encoded as a Micro PDF 417 barcode.");

            int rows = ComputeActualRows(codewords);
            int columns = ComputeActualColumns(codewords);
            short[] codewordsStream = GetCodewordsStream(codewords, rows, columns);

            App.Utilities.ClusterTableEntry symbol = FindSymbol(codewords);

            double extraLeftQuietZone = 0d;
            if (symbol.CenterRAPStartIndex != 255)
                extraLeftQuietZone = 10d;

            double actualBarWidth = yDimension;

            if (backColor != null)
                Renderer.FillRectangle(left, top, Width, Height, backColor);

            // Placement uses these fixed two-module offsets rather than the leftQuietZone and
            // topQuietZone fields that GetActualWidth and GetActualHeight add.
            const int leftQuietZonePixels = 2;
            const int topQuietZonePixels = 2;

            double currX = left + leftQuietZonePixels * xDimension;
            double currY = top + topQuietZonePixels * xDimension;

            // Row i uses cluster (StartClusterIndex + i) mod 3 and row address pattern (start + i)
            // mod 52, so both sequences wrap around.
            int currentCluster = symbol.StartClusterIndex;
            for (int i = 0; i < rows; i++)
            {
                int[] clusterPattern = PDFBasePDF417Barcode.clusters[currentCluster % 3];
                currentCluster++;

                // render left rap row indicator
                byte[] codewordBars = GetRapBars(rapPatterns[(symbol.LeftRAPStartIndex + i) % 52],
                    false);
                
                RenderCodeword(currX, currY + i * actualBarWidth, xDimension, actualBarWidth,
                    codewordBars, barColor);

                // The center pattern follows the first columns / 2 data columns, at 10 + 17 ×
                // (columns / 2) modules; with three columns it comes after column 0, at 27.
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
                // The right pattern starts after the left pattern, all the data columns and, when
                // present, the 10-module center pattern held in extraLeftQuietZone. With four
                // columns and a center pattern it starts at 88 and ends at 99, as GetActualWidth
                // counts.
                RenderCodeword(currX + (10 + 17 * columns + extraLeftQuietZone) * xDimension,
                    currY + i * actualBarWidth,
                    xDimension, actualBarWidth,
                    codewordBars, barColor);

                //render row codewords
                for (int j = 0; j < columns; j++)
                {
                    // Column j starts at 10 + 17j modules, plus 10 once j reaches the center
                    // pattern; with four columns and a center pattern, the columns start at 10,
                    // 27, 54 and 71.
                    double extraLeftMargin = 0;
                    if (symbol.CenterRAPStartIndex != 255)
                    {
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

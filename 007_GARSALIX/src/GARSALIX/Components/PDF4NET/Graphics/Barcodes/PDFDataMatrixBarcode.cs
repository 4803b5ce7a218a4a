/*
 * Draws an ECC 200 Data Matrix symbol. Render first encodes the data into codewords through
 * SelectEncoding, CreateEncoder and EncodeData. FindSymbol then picks the fixed SymbolSize or the
 * first size in symbolTable that fits, and AddErrorCorrection pads the codewords and appends
 * block-interleaved Reed-Solomon codewords. Finally each data region's border is painted, along
 * with every module whose bit is set according to a ModulePlacer matrix. GetActualWidth and
 * GetActualHeight repeat the encoding and size lookup instead of caching a result, so every size
 * query re-encodes the current data.
 */
using System;
using DataMatrixSymbolSize = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.DataMatrixSymbolSize;
using DataMatrixEncoding = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.DataMatrixEncoding;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
    using ColorSpaces = global::ColorSpaces;

    public class PDFDataMatrixBarcode : PDFBidimensionalBarcode
    {
        /// <summary>
        /// This is the field generator x^8 + x^5 + x^3 + x^2 + 1 (256 + 32 + 8 + 4 + 1 = 301),
        /// passed with field size 256 to every Reed-Solomon call.
        /// </summary>
        private const int PrimitivePolynomial = 301;

        private DataMatrixSymbolSize symbolSize;

        private DataMatrixEncoding encodingMode;

        /// <summary>
        /// By default the size is chosen from the data, the encoding is ASCII, and each side has a
        /// quiet zone of one module.
        /// </summary>
        public PDFDataMatrixBarcode()
        {
            symbolSize = DataMatrixSymbolSize.Auto;
            encodingMode = DataMatrixEncoding.ASCII;
            leftQuietZone = rightQuietZone = topQuietZone = bottomQuietZone = 1;
        }

        public DataMatrixSymbolSize SymbolSize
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

        public DataMatrixEncoding Encoding
        {
            get
            {
                return encodingMode;
            }

            set
            {
                encodingMode = value;
            }
        }

        /// <summary>
        /// Returns 0 when no size fits. Otherwise it returns the symbol's columns plus both quiet
        /// zones, in xDimension units: a 10 × 10 symbol with the default one-module zones and
        /// xDimension 1 is 12 wide.
        /// </summary>
        protected override double GetActualWidth()
        {
            double computedWidth = 0;
            byte[] dataCodewordsStream = EncodeData();
            ColorSpaces.SymbolAttributes symbol = FindSymbol(dataCodewordsStream);
            if (symbol != null)
                computedWidth = symbol.SymbolColumns * xDimension + (leftQuietZone + rightQuietZone) * xDimension;

            return computedWidth;
        }

        /// <summary>
        /// The height is built like the width, from the rows and the top and bottom zones; modules
        /// are square, so xDimension serves both axes.
        /// </summary>
        protected override double GetActualHeight()
        {
            double computedHeight = 0;
            byte[] dataCodewordsStream = EncodeData();
            ColorSpaces.SymbolAttributes symbol = FindSymbol(dataCodewordsStream);
            if (symbol != null)
                computedHeight = symbol.SymbolRows * xDimension + (topQuietZone + bottomQuietZone) * xDimension;
            return computedHeight;
        }

        /// <summary>
        /// Randomises a pad codeword over 253 states. Position is the codeword's zero-based index,
        /// so 1 is added first. At index 5 the pseudo-random value is 149 × 6 mod 253 + 1 = 136,
        /// and 129 + 136 = 265 exceeds 254, giving 265 − 254 = 11.
        /// </summary>
        public byte Randomize253State(int padCodeword, int position)
        {
            int pseudoRandomCodeword = 149 * (position + 1) % 253 + 1;
            int tempVariable = padCodeword + pseudoRandomCodeword;
            if (tempVariable <= 254)
            {
                return (byte) tempVariable;
            }
            return (byte) (tempVariable - 254);
        }

        /// <summary>
        /// An explicit mode is returned as set. In Auto, data in which every byte is a digit,
        /// including empty data, selects Numeric.
        /// </summary>
        private DataMatrixEncoding SelectEncoding()
        {
            DataMatrixEncoding encoding = DataMatrixEncoding.ASCII;
            if (this.encodingMode != DataMatrixEncoding.Auto)
                encoding = this.encodingMode;
            else
            {
                bool isAllNumeric = true;
                bool needsBase256 = false;
                int highAsciiCount = 0;

                byte[] data = GetData();
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] < '0' || data[i] > '9')
                        isAllNumeric = false;
                    else if (data[i] > 127)
                    {
                        highAsciiCount++;
                        if (highAsciiCount > 3)
                        {
                            needsBase256 = true;
                            break;
                        }
                    }
                }
                if (isAllNumeric)
                    encoding = DataMatrixEncoding.Numeric;
                else if (needsBase256)
                    encoding = DataMatrixEncoding.Base256;
                else
                    encoding = DataMatrixEncoding.ASCII;
            }

            return encoding;
        }

        /// <summary>
        /// Numeric and Base256 get their own encoders; every other value, ASCII included, uses the
        /// ASCII encoder.
        /// </summary>
        private BarcodeInternals.BarcodeDataEncoder CreateEncoder(DataMatrixEncoding dataEncoding)
        {
            BarcodeInternals.BarcodeDataEncoder encoder = null;
            switch (dataEncoding)
            {
                case DataMatrixEncoding.Numeric:
                    encoder = new BarcodeInternals.NumericEncoder();
                    break;
                case DataMatrixEncoding.Base256:
                    encoder = new BarcodeInternals.Base256Encoder();
                    break;
                default:
                    encoder = new BarcodeInternals.DataMatrixAsciiEncoder();
                    break;
            }
            return encoder;
        }

        /// <summary>
        /// Produces the data codewords that FindSymbol sizes and AddErrorCorrection pads; it runs
        /// again for every Render, width and height call.
        /// </summary>
        private byte[] EncodeData()
        {
            DataMatrixEncoding encoding = SelectEncoding();
            BarcodeInternals.BarcodeDataEncoder encoder = CreateEncoder(encoding);
            byte[] dataCodewordsStream = encoder.Transform(GetData());
            return dataCodewordsStream;
        }

        /// <summary>
        /// A fixed size indexes symbolTable by its enum value and yields null if the data codewords
        /// exceed that entry's capacity. In Auto, data too long for every size also yields null.
        /// </summary>
        private ColorSpaces.SymbolAttributes FindSymbol(byte[] dataCodewordsStream)
        {
            ColorSpaces.SymbolAttributes symbol = null;
            if (symbolSize != DataMatrixSymbolSize.Auto)
            {
                symbol = symbolTable[(int) symbolSize];
                if (dataCodewordsStream.Length > symbol.DataCodewords)
                    symbol = null;
            }
            else
            {
                // Auto takes the first entry in table order that has room, so empty data gets 10 ×
                // 10. Each rectangle's capacity (5, 10, 16, 22, 32, 49) is matched by an earlier
                // square from 12 × 12 to 32 × 32. The scan therefore always stops among the
                // squares, and a rectangle is used only when SymbolSize is fixed.
                for (int i = 0; i < symbolTable.Length; i++)
                {
                    if (dataCodewordsStream.Length <= symbolTable[i].DataCodewords)
                    {
                        symbol = symbolTable[i];
                        break;
                    }
                }
            }

            return symbol;
        }

        /// <summary>
        /// Pads the codewords up to the symbol's capacity: the first pad codeword is 129 unchanged,
        /// and each later one is 129 randomised by its index. Data already at capacity is returned
        /// as the same array, unpadded.
        /// </summary>
        private byte[] PadDataCodewords(byte[] dataCodewordsStream, ColorSpaces.SymbolAttributes symbol)
        {
            byte[] newCodewordsStream = dataCodewordsStream;
            if (dataCodewordsStream.Length < symbol.DataCodewords)
            {
                newCodewordsStream = new byte[symbol.DataCodewords];
                Array.Copy(dataCodewordsStream, 0, newCodewordsStream, 0, dataCodewordsStream.Length);
                for (int i = dataCodewordsStream.Length; i < newCodewordsStream.Length; i++)
                    if (i == dataCodewordsStream.Length)
                        newCodewordsStream[i] = 129;
                    else
                        newCodewordsStream[i] = Randomize253State(129, i);
            }

            return newCodewordsStream;
        }

        private byte[] AddErrorCorrection(byte[] dataCodewordsStream, ColorSpaces.SymbolAttributes symbol)
        {
            byte[] codewordsStreamWithErrorCorrection = null;

            byte[] dataCodewords = PadDataCodewords(dataCodewordsStream, symbol);
            // With a single block the check bytes come from one call, and only the first Length −
            // 1 entries of the returned array are appended after the data.
            if (symbol.InterleavedBlocks == 1)
            {
                byte[] ecPolynomial = BarcodeInternals.ReedSolomonChecksum.ComputeCheckBytes(dataCodewords, symbol.ErrorCorrectionCodewords, 256, PrimitivePolynomial);
                codewordsStreamWithErrorCorrection = new byte[dataCodewords.Length + ecPolynomial.Length - 1];
                Array.Copy(dataCodewords, 0, codewordsStreamWithErrorCorrection, 0, dataCodewords.Length);
                Array.Copy(ecPolynomial, 0, codewordsStreamWithErrorCorrection, dataCodewords.Length, ecPolynomial.Length - 1);
            }
            else
            {
                // A 144 × 144 symbol holds 1558 data codewords in 10 blocks of nominally 156,
                // which is 1560 slots, so its last two blocks are one codeword short: 8 × 156 + 2
                // × 155 = 1558. Their dataLen is reduced to 155 below, and the k < Length test
                // leaves their final slots empty.
                bool symbolSingular = symbol.SymbolRows == 144 && symbol.SymbolColumns == 144;

                byte[][] dataBlocks = new byte[symbol.InterleavedBlocks][];
                byte[][] ecBlocks = new byte[symbol.InterleavedBlocks][];

                int interleavedDataBlock = symbol.InterleavedDataBlock;
                int interleavedEccBlock = (int) (symbol.ErrorCorrectionCodewords / symbol.InterleavedBlocks);

                int blockIndex;
                for (blockIndex = 0; blockIndex < symbol.InterleavedBlocks; blockIndex++)
                    dataBlocks[blockIndex] = new byte[interleavedDataBlock];

                int i, j, k;
                // Codeword k goes to block k mod InterleavedBlocks, at position k /
                // InterleavedBlocks: with two blocks, codewords 0, 2, 4 fill block 0 and codewords
                // 1, 3, 5 fill block 1.
                for (i = 0; i < interleavedDataBlock; i++)
                {
                    j = 0;
                    for (; j < symbol.InterleavedBlocks; j++)
                    {
                        k = i * symbol.InterleavedBlocks + j;
                        if (k < dataCodewords.Length)
                            dataBlocks[j][i] = dataCodewords[k];
                    }
                }

                int data_block;
                for (data_block = 0; data_block < symbol.InterleavedBlocks; data_block++)
                {
                    int dataLen = dataBlocks[data_block].Length;
                    if (symbolSingular && data_block >= symbol.InterleavedBlocks - 2)
                        dataLen--;

                    ecBlocks[data_block] = BarcodeInternals.ReedSolomonChecksum.ComputeCheckBytes(dataBlocks[data_block], dataLen, interleavedEccBlock,
                        256, PrimitivePolynomial);
                }
                byte[] errEscBlock = new byte[symbol.ErrorCorrectionCodewords];
                // Check codewords are interleaved the same way, taking the l-th codeword of each
                // block in turn, and they follow all the data codewords.
                for (int l = 0; l < interleavedEccBlock; l++)
                {
                    for (int d_block = 0; d_block < symbol.InterleavedBlocks; d_block++)
                        errEscBlock[l * symbol.InterleavedBlocks + d_block] = (ecBlocks[d_block][l]);
                }

                codewordsStreamWithErrorCorrection = new byte[dataCodewords.Length + errEscBlock.Length];
                Array.Copy(dataCodewords, 0, codewordsStreamWithErrorCorrection, 0, dataCodewords.Length);
                Array.Copy(errEscBlock, 0, codewordsStreamWithErrorCorrection, dataCodewords.Length, errEscBlock.Length);
            }
            return codewordsStreamWithErrorCorrection;
        }

        /// <summary>
        /// Throws BarcodeEncodingException when no size can hold the data. The placer's matrix
        /// holds one int per mapping cell: 0 is left undrawn, 1 is always dark, and larger values
        /// name a codeword bit, decoded below.
        /// </summary>
        protected internal override void Render()
        {
            byte[] dataCodewordsStream = EncodeData();
            ColorSpaces.SymbolAttributes symbol = FindSymbol(dataCodewordsStream);
            if (symbol == null)
                throw new BarcodeEncodingException("The data can not be encoded as a DataMatrix barcode.");
            byte[] codewordStreamWithEcc = AddErrorCorrection(dataCodewordsStream, symbol);
            BarcodeInternals.ModulePlacer placer = new BarcodeInternals.ModulePlacer();
            int[] mappingMatrix = placer.BuildModuleMatrix(
                symbol.MappingMatrixRows, symbol.MappingMatrixColumns);
            placer = null;
            double cellWidth = xDimension;
            double cellHeight = xDimension;
            double initialLeft = left;
            double initialTop = top;

            if (backColor != null)
                Renderer.FillRectangle(initialLeft, initialTop, Width, Height, backColor);

            initialLeft += leftQuietZone * xDimension;
            initialTop += topQuietZone * xDimension;

            // Each data region is framed by one extra cell on every side. The left column and
            // bottom row are solid, while the top row and right column alternate dark and light.
            // Regions are placed side by side at this framed size.
            double regionWidth = (symbol.DataRegionColumns + 2) * cellWidth;
            double regionHeight = (symbol.DataRegionRows + 2) * cellHeight;
            for (int v = 0; v < symbol.VerticalDataRegions; v++)
            {
                for (int u = 0; u < symbol.HorizontalDataRegions; u++)
                {
                    // draw region
                    Renderer.FillRectangle(initialLeft + u * regionWidth, initialTop + v * regionHeight,
                        cellWidth, regionHeight, barColor);
                    Renderer.FillRectangle(initialLeft + u * regionWidth, initialTop + v * regionHeight +
                        regionHeight - cellHeight, regionWidth, cellHeight, barColor);
                    for (int w = 0; w < symbol.DataRegionColumns; w++)
                        if (w % 2 == 1)
                            Renderer.FillRectangle(initialLeft + u * regionWidth + cellWidth + w * cellWidth,
                                initialTop + v * regionHeight, cellWidth, cellHeight, barColor);
                    for (int w = 0; w < symbol.DataRegionRows; w++)
                        if (w % 2 == 1)
                            Renderer.FillRectangle(initialLeft + u * regionWidth + regionWidth - cellWidth,
                                initialTop + v * regionHeight + w * cellHeight, cellWidth, cellHeight, barColor);
                }
            }

            // draw modules
            initialLeft = left + leftQuietZone * xDimension + cellWidth;
            // Module drawing starts one cell right of and below the quiet-zone corner, inside the
            // first region's left column and top row.
            initialTop = top + topQuietZone * xDimension + cellHeight;
            for (int r = 0; r < symbol.MappingMatrixRows; r++)
            {
                for (int c = 0; c < symbol.MappingMatrixColumns; c++)
                {
                    int val = mappingMatrix[r * symbol.MappingMatrixColumns + c];
                    if (val != 0)
                    {
                        double tmpLeft = initialLeft + c * cellWidth;
                        double tmpTop = initialTop + r * cellHeight;

                        // Each full data region passed adds the two frame cells that lie between
                        // regions. With DataRegionColumns 14, for example, mapping column 15
                        // shifts right by 2 cells.
                        tmpLeft += ((int) (c / symbol.DataRegionColumns)) * 2 * cellWidth;
                        tmpTop += ((int) (r / symbol.DataRegionRows)) * 2 * cellHeight;

                        if (val == 1)
                            Renderer.FillRectangle(tmpLeft, tmpTop, cellWidth, cellHeight, barColor);
                        else
                        {
                            // A codeword bit is coded as (codeword index + 1) × 10 + bit position,
                            // where positions 1 to 8 count from the most significant bit. For 23
                            // this means codeword 1, bit 3, so the byte is shifted right by 5 and
                            // its low bit decides dark or light.
                            int bitOrder = (int) (val / 10) - 1;
                            int bitPos = val % 10;
                            byte bitValue = codewordStreamWithEcc[bitOrder];
                            bitValue >>= 8 - bitPos;
                            if ((bitValue & 1) == 1)
                                Renderer.FillRectangle(tmpLeft, tmpTop, cellWidth, cellHeight, barColor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lists the ECC 200 sizes, the 24 squares in increasing size followed by the six
        /// rectangles. FindSymbol's Auto scan relies on this order, and a fixed SymbolSize relies
        /// on each entry's index.
        /// </summary>
        private static ColorSpaces.SymbolAttributes[] symbolTable =
            {
                new ColorSpaces.SymbolAttributes(10, 10, 1, 1, 3, 5, 1, 3),
                new ColorSpaces.SymbolAttributes(12, 12, 1, 1, 5, 7, 1, 5),
                new ColorSpaces.SymbolAttributes(14, 14, 1, 1, 8, 10, 1, 8),
                new ColorSpaces.SymbolAttributes(16, 16, 1, 1, 12, 12, 1, 12),
                new ColorSpaces.SymbolAttributes(18, 18, 1, 1, 18, 14, 1, 18),
                new ColorSpaces.SymbolAttributes(20, 20, 1, 1, 22, 18, 1, 22),
                new ColorSpaces.SymbolAttributes(22, 22, 1, 1, 30, 20, 1, 30),
                new ColorSpaces.SymbolAttributes(24, 24, 1, 1, 36, 24, 1, 32),
                new ColorSpaces.SymbolAttributes(26, 26, 1, 1, 44, 28, 1, 44),
                new ColorSpaces.SymbolAttributes(32, 32, 2, 2, 62, 36, 1, 62),
                new ColorSpaces.SymbolAttributes(36, 36, 2, 2, 86, 42, 1, 86),
                new ColorSpaces.SymbolAttributes(40, 40, 2, 2, 114, 48, 1, 114),
                new ColorSpaces.SymbolAttributes(44, 44, 2, 2, 144, 56, 1, 144),
                new ColorSpaces.SymbolAttributes(48, 48, 2, 2, 174, 68, 1, 174),
                new ColorSpaces.SymbolAttributes(52, 52, 2, 2, 204, 84, 2, 102),
                new ColorSpaces.SymbolAttributes(64, 64, 4, 4, 280, 112, 2, 140),
                new ColorSpaces.SymbolAttributes(72, 72, 4, 4, 368, 144, 4, 92),
                new ColorSpaces.SymbolAttributes(80, 80, 4, 4, 456, 192, 4, 114),
                new ColorSpaces.SymbolAttributes(88, 88, 4, 4, 576, 224, 4, 144),
                new ColorSpaces.SymbolAttributes(96, 96, 4, 4, 696, 272, 4, 174),
                new ColorSpaces.SymbolAttributes(104, 104, 4, 4, 816, 336, 6, 136),
                new ColorSpaces.SymbolAttributes(120, 120, 6, 6, 1050, 408, 6, 175),
                new ColorSpaces.SymbolAttributes(132, 132, 6, 6, 1304, 496, 8, 163),
                new ColorSpaces.SymbolAttributes(144, 144, 6, 6, 1558, 620, 10, 156),

                new ColorSpaces.SymbolAttributes(8, 18, 1, 1, 5, 7, 1, 5), // symbolTable[24]
                new ColorSpaces.SymbolAttributes(8, 32, 2, 1, 10, 11, 1, 10),
                new ColorSpaces.SymbolAttributes(12, 26, 1, 1, 16, 14, 1, 16),
                new ColorSpaces.SymbolAttributes(12, 36, 2, 1, 22, 18, 1, 22), // symbolTable[27]
                new ColorSpaces.SymbolAttributes(16, 36, 2, 1, 32, 24, 1, 32),// symbolTable[28]
                new ColorSpaces.SymbolAttributes(16, 48, 2, 1, 49, 28, 1, 49)
            };
    }
}

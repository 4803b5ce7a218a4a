/*
 * Draws Data Matrix and MicroPDF417 symbols onto a canvas, and defines small internal bit, byte
 * and cell containers. For Data Matrix, the input bytes are encoded as ASCII, numeric or Base256,
 * a geometry that fits is taken from a static table, and the codewords are padded and extended
 * with Reed-Solomon check bytes. Render then walks the module map from ModulePlacer and draws each
 * dark module between the finder patterns of the regions. For MicroPDF417, the base class's
 * compacted codewords select a row and column layout from a table, and Render draws each row's
 * address patterns and its codewords from a rotating cluster. The size queries re-encode the data
 * on every call, and both Render methods throw BarcodeEncodingException when the data does not
 * fit.
 */
using System;
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes {

    /// <summary>
    /// Data Matrix barcode: the encoding and symbol size settings decide which codewords and which
    /// geometry entry Render and the size queries use.
    /// </summary>
    public class PDFDataMatrixBarcode : PDFBidimensionalBarcode 
    {
        private DataMatrixSymbolSize symbolSize;
        private DataMatrixEncoding encoding;

        public PDFDataMatrixBarcode()
        {
            this.symbolSize = DataMatrixSymbolSize.Auto;
            this.encoding = DataMatrixEncoding.ASCII;
            // Each side gets a quiet zone one module wide; the size queries and Render scale it by
            // xDimension.
            this.leftQuietZone = this.rightQuietZone = this.topQuietZone = this.bottomQuietZone = 1;
        }

        public DataMatrixSymbolSize SymbolSize
        {
            get { return symbolSize; }
            set { symbolSize = value; }
        }

        public DataMatrixEncoding Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        /// <summary>
        /// Re-encodes the data to find the geometry, so the result follows the current data and
        /// settings. The result is zero when nothing fits. For example, a reported size of 10 with
        /// quiet zones of 1 gives (10 + 2) * xDimension.
        /// </summary>
        protected override double GetActualWidth()
        {
            double width = 0;
            byte[] data = getEncodedData();
            SymbolGeometry dmInfo;
            dmInfo = getDataMatrixInfo(data);
            if (dmInfo != null)
                width = dmInfo.GetTotalHeight() * xDimension + (leftQuietZone + rightQuietZone) * xDimension;
            return width;
        }

        protected override double GetActualHeight()
        {
            double height = 0;
            byte[] data = getEncodedData();
            SymbolGeometry dmInfo;
            dmInfo = getDataMatrixInfo(data);
            if (dmInfo != null)
                height = dmInfo.GetTotalWidth() * xDimension + (topQuietZone + bottomQuietZone) * xDimension;
            return height;
        }

        /// <summary>
        /// Pad scrambling for positions after the first pad codeword: adds a pseudo-random value to
        /// the pad and wraps into 1..254. For pad 129 at position 4: (149 * 5) % 253 + 1 = 240, and
        /// 129 + 240 = 369 &gt; 254, so the result is 115. At position 1 the sum is 129 + 46 = 175,
        /// which is returned as it is.
        /// </summary>
        public byte Randomize253State(int padCodeword, int position)
        {
            int pseudoRandomCodeword;
            int tmpCodeword;
            pseudoRandomCodeword = (149 * (position + 1)) % 253 + 1;
            tmpCodeword = padCodeword + pseudoRandomCodeword;

            if (tmpCodeword <= 254)
                return (byte)tmpCodeword;
            else
                return (byte)(tmpCodeword - 254);
        }

        /// <summary>
        /// A fixed Encoding setting is returned unchanged; only Auto inspects the raw data.
        /// </summary>
        private DataMatrixEncoding getEncoding()
        {
            DataMatrixEncoding encoding = DataMatrixEncoding.ASCII;
            if (this.encoding != DataMatrixEncoding.Auto)
                encoding = this.encoding;
            else
            {
                bool isDigitsOnly = true;
                bool isBynaryData = false;
                int extBinaryCount = 0;
                byte[] data = GetData();

                // Scanning stops at the fourth byte above 127. isDigitsOnly is already false by
                // then, because such bytes are not ASCII digits.
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i] < 48 || data[i] > 57)
                        isDigitsOnly = false;
                    if (data[i] > 127)
                    {
                        extBinaryCount++;
                        if (extBinaryCount > 3)
                        {
                            isBynaryData = true;
                            break;
                        }
                    }
                }

                // Digits take priority over binary. Empty data leaves isDigitsOnly true and so
                // selects Numeric; "12A" selects ASCII.
                if (isDigitsOnly)
                    encoding = DataMatrixEncoding.Numeric;
                else if (isBynaryData)
                    encoding = DataMatrixEncoding.Base256;
                else
                    encoding = DataMatrixEncoding.ASCII;
            }
            return encoding;
        }

        /// <summary>
        /// ASCII and every value not listed fall to the ASCII encoder. getEncoding never returns
        /// Auto.
        /// </summary>
        private BarcodeDataEncoder getBarcodeEncoding(DataMatrixEncoding encoding)
        {
            BarcodeDataEncoder barcodeEncoding = null;
            switch (encoding)
            {
                case DataMatrixEncoding.Numeric:
                    barcodeEncoding = new NumericEncoder();
                    break;
                case DataMatrixEncoding.Base256:
                    barcodeEncoding = new Base256Encoder();
                    break;
                default:
                    barcodeEncoding = new DataMatrixAsciiEncoder();
                    break;
            }
            return barcodeEncoding;
        }

        /// <summary>
        /// Each call builds a new encoder and transforms GetData() again, so Render and the size
        /// queries all encode independently.
        /// </summary>
        private byte[] getEncodedData()
        {
            DataMatrixEncoding encoding = getEncoding();
            BarcodeDataEncoder barcodeEncoding = getBarcodeEncoding(encoding);
            return barcodeEncoding.Transform(GetData());
        }


        /// <summary>
        /// A fixed size indexes the table by the enum's integer value and gives null when the data
        /// exceeds that entry's data codeword count. Auto takes the first entry, in table order,
        /// that is large enough, and gives null if none is.
        /// </summary>
        private SymbolGeometry getDataMatrixInfo(byte[] data)
        {
            SymbolGeometry dataMatrixInfo = null;
            if (symbolSize != DataMatrixSymbolSize.Auto)
            {
                dataMatrixInfo = dataMatrixInfos[(int)symbolSize];
                if (data.Length > dataMatrixInfo.GetDataCodewordCount())
                    dataMatrixInfo = null;
            }
            else
            {
                for (int i = 0; i < dataMatrixInfos.Length; i++)
                {
                    if (data.Length <= dataMatrixInfos[i].GetDataCodewordCount())
                    {
                        dataMatrixInfo = dataMatrixInfos[i];
                        break;
                    }
                }
            }
            return dataMatrixInfo;
        }

        /// <summary>
        /// When the data already fills the capacity, the same array is returned with no padding.
        /// Otherwise the first pad byte is 0x81 and later ones are scrambled by position. For data
        /// of length 3 and capacity 5, the payload ends 0x81, 115.
        /// </summary>
        private byte[] preparePayload(byte[] data, SymbolGeometry info)
        {
            byte[] payload = data;

            if (data.Length < info.GetDataCodewordCount())
            {
                payload = new byte[info.GetDataCodewordCount()];
                Array.Copy(data, 0, payload, 0, data.Length);
                for (int i = data.Length; i < payload.Length; i++)
                {

                    if (i == data.Length)
                        payload[i] = 0x81;
                    else
                        payload[i] = Randomize253State(129, i);
                }
            }
            return payload;
        }

        /// <summary>
        /// Returns the padded payload followed by its check bytes. The check bytes are computed
        /// over GF(256) with the field polynomial 0x12D.
        /// </summary>
        private byte[] generateErrorCorrectionCodewords(byte[] data, SymbolGeometry info)
        {
            byte[] cCodeWords = null;
            byte[] payload = preparePayload(data, info);
            if (info.GetBlockCount() == 1)
            {
                byte[] ecc = ReedSolomonChecksum.ComputeCheckBytes(payload, info.GetErrorCodewordCount(), 256, 0x12D);
                cCodeWords = new byte[payload.Length + ecc.Length - 1];
                Array.Copy(payload, 0, cCodeWords, 0, payload.Length);
                Array.Copy(ecc, 0, cCodeWords, payload.Length, ecc.Length - 1);
            }
            else
            {
                // halfErrors is true only for the 144 x 144 geometry, where the last two blocks
                // carry one data codeword fewer.
                bool halfErrors = (info.GetTotalWidth() == 144 && info.GetTotalHeight() == 144);

                byte[][] dataBlocks = new byte[info.GetBlockCount()][];
                byte[][] eccs = new byte[info.GetBlockCount()][];
                // The multi-block path splits the payload by interleaving: payload index j *
                // blockCount + i goes to block i, slot j. With 2 blocks, bytes 0, 2, 4 go to block
                // 0 and bytes 1, 3, 5 go to block 1. Slots past the payload length stay zero.
                int dataCodewordCount = info.GetBlockIndex();
                int eccPerBlock = info.GetErrorCodewordCount() / info.GetBlockCount();

                for (int i = 0; i < info.GetBlockCount(); i++)
                    dataBlocks[i] = new byte[dataCodewordCount];

                for (int j = 0; j < dataCodewordCount; j++)
                {
                    for (int i = 0; i < info.GetBlockCount(); i++)
                    {
                        int index = (j * info.GetBlockCount() + i);
                        if (index < payload.Length)
                            dataBlocks[i][j] = payload[index];
                    }
                }

                for (int i = 0; i < info.GetBlockCount(); i++)
                {
                    int length = dataBlocks[i].Length;
                    // The shortened length is passed to the checksum, so for those blocks the last
                    // slot is left out of the check byte computation.
                    if (halfErrors && i >= info.GetBlockCount() - 2)
                        length--;

                    eccs[i] = ReedSolomonChecksum.ComputeCheckBytes(dataBlocks[i], length, eccPerBlock, 256, 0x12D);
                }

                byte[] codewords = new byte[info.GetErrorCodewordCount()];
                // The check bytes are interleaved the same way as the data, so byte j of block i
                // lands at j * blockCount + i after the payload.
                for (int j = 0; j < eccPerBlock; j++)
                {
                    for (int i = 0; i < info.GetBlockCount(); i++)
                        codewords[j * info.GetBlockCount() + i] = eccs[i][j];
                }

                cCodeWords = new byte[payload.Length + codewords.Length];
                Array.Copy(payload, 0, cCodeWords, 0, payload.Length);
                Array.Copy(codewords, 0, cCodeWords, payload.Length, codewords.Length);
            }
            return cCodeWords;
        }

        /// <summary>
        /// Encodes the data, picks the geometry, builds the codewords, then paints the background,
        /// the finder patterns of each region, and the mapped modules, in that order.
        /// </summary>
        protected internal override void Render()
        {
            byte[] data = getEncodedData();
            SymbolGeometry info = getDataMatrixInfo(data);
            if (info == null)
                throw new BarcodeEncodingException("The data can not be encoded as a DataMatrix barcode.");
            byte[] cCodeWords = generateErrorCorrectionCodewords(data, info);
            ModulePlacer encoder = new ModulePlacer();
            // The map is read row-major with GetMappingHeight entries per row. A value of 0 means
            // light and 1 means always dark; any other value is a codeword reference.
            int[] map = encoder.BuildModuleMatrix(info.GetMappingWidth(), info.GetMappingHeight());
            encoder = null;

            double dotW = xDimension;
            double dotH = xDimension;
            double startX = left;
            double startY = top;

            // The background covers the whole control, quiet zones included. Everything after this
            // is drawn over it.
            if (backColor != null)
                this.Canvas.FillBar(startX, startY, Width, Height, backColor);

            startX += leftQuietZone * dotW;
            startY += topQuietZone * dotH;
            // One region's outer size in modules is its interior count plus 2 for the border on
            // each axis.
            double w = (info.GetVerticalRegionCount() + 2) * dotW;
            double h = (info.GetHorizontalRegionCount() + 2) * dotH;
            for (int i = 0; i < info.GetRegionWidth(); i++)
            {
                for (int j = 0; j < info.GetRegionHeight(); j++)
                {
                    // Each region gets a solid left column of full height and a solid bottom row
                    // of full width.
                    this.Canvas.FillBar(startX + j * w, startY + i * h, dotW, h, barColor);
                    this.Canvas.FillBar(startX + j * w, startY + i * h + h - dotH, w, dotH, barColor);

                    for (int k = 0; k < info.GetVerticalRegionCount(); k++)
                    {
                        // Along the top row, odd interior positions are dark and even ones are
                        // left light. This gives the alternating timing border.
                        if (k % 2 == 1)
                            this.Canvas.FillBar(startX + j * w + dotW + k * dotW, startY + i * h, dotW, dotH, barColor);
                    }

                    // Down the right column, odd rows from the top are dark, which alternates with
                    // the light rows.
                    for (int k = 0; k < info.GetHorizontalRegionCount(); k++)
                    {
                        if (k % 2 == 1)
                            this.Canvas.FillBar(startX + j * w + w - dotW, startY + i * h + k * dotH, dotW, dotH, barColor);
                    }
                }
            }

            // The module grid starts one module past the quiet zone, inside the finder border.
            startX = left + (leftQuietZone + 1) * dotW;
            startY = top + (topQuietZone + 1) * dotH;

            for (int i = 0; i < info.GetMappingWidth(); i++)
            {
                for (int j = 0; j < info.GetMappingHeight(); j++)
                {
                    int element = map[i * info.GetMappingHeight() + j];
                    if (element == 0)
                        continue;
                    double horPosition = startX + j * dotW;
                    double verPosition = startY + i * dotH;

                    // Integer division counts how many region interiors lie before this module and
                    // shifts it 2 modules for each border pair crossed. For example, with a count
                    // of 14, j = 15 moves right by 2 modules.
                    horPosition += j / info.GetVerticalRegionCount() * 2 * dotW;
                    verPosition += i / info.GetHorizontalRegionCount() * 2 * dotH;

                    if (element == 1)
                        this.Canvas.FillBar(horPosition, verPosition, dotW, dotH, barColor);
                    else
                    {
                        // Tens minus one give the codeword index, and the last digit gives the
                        // bit, with 1 as the most significant. Element 23 tests bit 3 of codeword
                        // 1 by shifting right 5 and masking 1.
                        int k = element / 10 - 1;
                        int m = element % 10;
                        byte b = cCodeWords[k];
                        b >>= (8 - m);
                        if ((b & 0x01) == 0x01)
                            this.Canvas.FillBar(horPosition, verPosition, dotW, dotH, barColor);
                    }
                }
            }
        }

        /// <summary>
        /// Geometry table. The index in it must match the integer value of DataMatrixSymbolSize,
        /// and Auto mode searches it from first to last.
        /// </summary>
        private static SymbolGeometry[] dataMatrixInfos = new SymbolGeometry[]{
                new SymbolGeometry(10, 10, 1, 1, 3, 5, 1, 3),
                new SymbolGeometry(12, 12, 1, 1, 5, 7, 1, 5),
                new SymbolGeometry(14, 14, 1, 1, 8, 10, 1, 8),
                new SymbolGeometry(16, 16, 1, 1, 12, 12, 1, 12),
                new SymbolGeometry(18, 18, 1, 1, 18, 14, 1, 18),
                new SymbolGeometry(20, 20, 1, 1, 22, 18, 1, 22),
                new SymbolGeometry(22, 22, 1, 1, 30, 20, 1, 30),
                new SymbolGeometry(24, 24, 1, 1, 36, 24, 1, 32),
                new SymbolGeometry(26, 26, 1, 1, 44, 28, 1, 44),
                new SymbolGeometry(32, 32, 2, 2, 62, 36, 1, 62),
                new SymbolGeometry(36, 36, 2, 2, 86, 42, 1, 86),
                new SymbolGeometry(40, 40, 2, 2, 114, 48, 1, 114),
                new SymbolGeometry(44, 44, 2, 2, 144, 56, 1, 144),
                new SymbolGeometry(48, 48, 2, 2, 174, 68, 1, 174),
                new SymbolGeometry(52, 52, 2, 2, 204, 84, 2, 102),
                new SymbolGeometry(64, 64, 4, 4, 280, 112, 2, 140),
                new SymbolGeometry(72, 72, 4, 4, 368, 144, 4, 92),
                new SymbolGeometry(80, 80, 4, 4, 456, 192, 4, 114),
                new SymbolGeometry(88, 88, 4, 4, 576, 224, 4, 144),
                new SymbolGeometry(96, 96, 4, 4, 696, 272, 4, 174),
                new SymbolGeometry(104, 104, 4, 4, 816, 336, 6, 136),
                new SymbolGeometry(120, 120, 6, 6, 1050, 408, 6, 175),
                new SymbolGeometry(132, 132, 6, 6, 1304, 496, 8, 163),
                new SymbolGeometry(144, 144, 6, 6, 1558, 620, 10, 156),
                new SymbolGeometry(8, 18, 1, 1, 5, 7, 1, 5),
                new SymbolGeometry(8, 32, 2, 1, 10, 11, 1, 10),
                new SymbolGeometry(12, 26, 1, 1, 16, 14, 1, 16),
                new SymbolGeometry(12, 36, 2, 1, 22, 18, 1, 22),
                new SymbolGeometry(16, 36, 2, 1, 32, 24, 1, 32),
                new SymbolGeometry(16, 48, 2, 1, 49, 28, 1, 49)
            };
    }
}

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes {
    /// <summary>
    /// MicroPDF417 variant. Its layout comes from a fixed table, and no length symbol is included
    /// (the constructor clears includesLengthSymbol).
    /// </summary>
    public class PDFMicroPDF417Barcode : PDFBasePDF417Barcode {
        private MicroPDF417SymbolSize symbolSize;
        public PDFMicroPDF417Barcode() => includesLengthSymbol = false;
        public MicroPDF417SymbolSize SymbolSize {
            get => symbolSize;
            set => symbolSize = value;
        }
        /// <summary>
        /// Width in modules is 17 per codeword column, plus 20 and 1 for the outer patterns, plus
        /// 10 when there is a center pattern, plus the quiet zones. Two columns without a center
        /// give 55 modules before the quiet zones.
        /// </summary>
        protected override double GetActualWidth() {
            double result = 0;
            EccBlockSpec info = GetInfo(null);
            if (info != null) {
                double rightIndicators = 0;
                if (info.GetDataBlockLength() != 255)
                    rightIndicators = 10;
                result = (17 * info.GetCodewordsPerBlock() + 20 + 1 + rightIndicators + leftQuietZone + rightQuietZone) * xDimension;
            }
            return result;
        }

        /// <summary>
        /// Each row is yDimension tall, while the quiet zones are measured in xDimension.
        /// </summary>
        protected override double GetActualHeight() {
            double result = 0;
            EccBlockSpec info = GetInfo(null);
            if (info != null)
                result = info.GetBlockCount() * yDimension + (topQuietZone + bottomQuietZone) * xDimension;
            return result;
        }
        /// <summary>
        /// A fixed size indexes the table directly without checking capacity. Auto takes the first
        /// entry whose total data codewords cover the codeword count, and gives null if none does.
        /// </summary>
        private EccBlockSpec GetInfo(short[] codewords) {
            EccBlockSpec info = null;
            if (symbolSize != MicroPDF417SymbolSize.Auto)
                info = microPDF417Infos[(int)symbolSize];
            else {
                // With no codewords supplied, Auto mode compacts the data itself. GetActualWidth
                // and GetActualHeight rely on this.
                if (codewords == null)
                    codewords = GetCompactedData();

                for (int i = 0; i < microPDF417Infos.Length; i++)
                    if (codewords.Length <= microPDF417Infos[i].GetTotalDataCodewords()) {
                        info = microPDF417Infos[i];
                        break;
                    }
            }

            return info;
        }

        /// <summary>
        /// In Byte compaction mode, the codeword 900 is put in front of the base output, so the
        /// length grows by one.
        /// </summary>
        internal protected override short[] GetCompactedData() {
            short[] codewords = base.GetCompactedData();
            if (compactionMode == PDF417DataCompactionMode.Byte) {
                short[] temp = new short[codewords.Length + 1];
                temp[0] = 900;
                Array.Copy(codewords, 0, temp, 1, codewords.Length);
                codewords = null;

                codewords = temp;
                temp = null;
            }
            return codewords;
        }

        /// <summary>
        /// These overrides each re-run GetInfo and report -1, null or 0 when no layout fits, which
        /// the base class receives in place of a size.
        /// </summary>
        internal protected override int ComputeActualRows(short[] codewords) {
            EccBlockSpec info = GetInfo(codewords);
            if (info != null)
                return info.GetBlockCount();
            return -1;
        }
        internal protected override int ComputeActualColumns(short[] codewords) {
            EccBlockSpec info = GetInfo(codewords);
            if (info != null)
                return info.GetCodewordsPerBlock();
            return -1;
        }

        internal protected override int GetEccCount(short[] dataCodewords) {
            EccBlockSpec info = GetInfo(dataCodewords);
            if (info == null)
                return -1;
            return info.GetReservedCodewords();
        }

        internal protected override int[] GetErrorCorrectionCoefficients(short[] dataCodewords) {
            EccBlockSpec info = GetInfo(dataCodewords);
            if (info == null)
                return null;
            return errorCorrectionCoefficients[(int)info.GetBlockOffset()];
        }

        internal protected override int GetMaxDataCodewords(short[] dataCodewords) {
            EccBlockSpec info = GetInfo(dataCodewords);
            if (info == null)
                return 0;
            return info.GetTotalDataCodewords();
        }
        // PDF4NET's tables. Its row address patterns are written as GetCodeword reads them; its sizes
        // go into EccBlockSpec in the same order: columns, rows, error correction codewords, the left,
        // center (255 for none) and right row address patterns, the first cluster, the coefficient index.
        private static short[] lrindics = PDF4NET.Graphics.Barcodes.PDFMicroPDF417Barcode.rapPatterns;
        private static short[] rindics = PDF4NET.Graphics.Barcodes.PDFMicroPDF417Barcode.centerRapPatterns;
        private static EccBlockSpec[] microPDF417Infos = Array.ConvertAll(PDF4NET.Graphics.Barcodes.PDFMicroPDF417Barcode.symbolTable, e =>
            new EccBlockSpec((byte)e.SymbolColumns, (byte)e.SymbolRows, (byte)e.ErrorCorrectionCodewords, (byte)e.LeftRAPStartIndex,
                (byte)e.CenterRAPStartIndex, (byte)e.RightRAPStartIndex, (byte)e.StartClusterIndex, (byte)e.EccIndex));
        private static int[][] errorCorrectionCoefficients = PDF4NET.Graphics.Barcodes.PDFMicroPDF417Barcode.eccCoefficients;

        /// <summary>
        /// Turns a 10-bit pattern, read from the least significant bit, into run lengths stored
        /// from index 5 downward. For 796 (binary 1100011100) the runs 2, 3, 3, 2 give [0, 0, 2, 3,
        /// 3, 2].
        /// </summary>
        private byte[] GetCodeword(short codeword, bool isDouble) {
            byte[] codewordBars = new byte[isDouble ? 7 : 6];
            int j = 5;
            byte currentValue = 0;
            int signaledValue = 0;
            for (int i = 0; i < 10; i++) {
                int bit = ((codeword >> i) & 0x01);
                if (bit == signaledValue)
                    currentValue++;
                else {
                    codewordBars[j] = currentValue;
                    j--;
                    currentValue = 1;
                }
                signaledValue = bit;
            }

            codewordBars[j] = currentValue;

            // The double form adds a final element of width 1 after the six runs.
            if (isDouble)
                codewordBars[codewordBars.Length - 1] = 1;

            return codewordBars;
        }

        /// <summary>
        /// Validates the compacted codewords, lays them out in rows and columns, then draws each
        /// row in turn: left pattern, optional center pattern, right pattern, then the data
        /// codewords.
        /// </summary>
        internal protected override void Render() {
            short[] codewords = GetCompactedData();
            if (!ValidateBarcode(codewords, includesLengthSymbol))
                throw new BarcodeEncodingException("The data can not be encoded as a Micro PDF 417 barcode.");
            int rows = ComputeActualRows(codewords);
            int columns = ComputeActualColumns(codewords);

            short[] codewordsStream = GetCodewordsStream(codewords, rows, columns);
            EccBlockSpec info = GetInfo(codewords);
            double h2 = 0; 
            if (info.GetDataBlockLength() != 255)
                h2 = 10;
            double h = yDimension;

            if (backColor != null)
                this.Canvas.FillBar(left, top, Width, Height, backColor);

            // Drawing starts two modules in from the control's top-left corner.
            double x = left + 2 * xDimension;
            double y = top + 2 * xDimension;

            // The cluster cycles through the three tables row by row, starting at the offset given
            // by GetLongBlockCount.
            int j = info.GetLongBlockCount();
            for (int i = 0; i < rows; i++) {
                int[] cluster = PDFBasePDF417Barcode.clusters[j % 3];
                j++;

                // The row address patterns step by one per row through a 52-entry table, each
                // starting at its own offset from the layout entry.
                var codewordBars = GetCodeword(lrindics[(info.GetEcCodewordsPerBlock() + i) % 52], false);
                RenderCodeword(x, y + i * h, xDimension, h, codewordBars, barColor);
                if (info.GetDataBlockLength() != 255) {
                    codewordBars = GetCodeword(rindics[(info.GetDataBlockLength() + i) % 52], false);
                    // The center pattern sits after the first columns / 2 codewords. With 4
                    // columns it begins at module 10 + 34 = 44.
                    RenderCodeword(x + (10 + 17 * (columns / 2)) * xDimension, y + i * h, xDimension, h, codewordBars, barColor);
                }
                codewordBars = GetCodeword(lrindics[(info.GetShortBlockCount() + i) % 52], true);
                RenderCodeword(x + (10 + 17 * columns + h2) * xDimension, y + i * h, xDimension, h, codewordBars, barColor);

                for (int k = 0; k < columns; k++) {
                    double v2 = 0;
                    // Codewords in the right half move 10 modules further to clear the center
                    // pattern. With 4 columns, columns 2 and 3 start at modules 54 and 71.
                    if (info.GetDataBlockLength() != 255 &&
                    k >= columns / 2)
                        v2 = 10 * xDimension;

                    int codeword = codewordsStream[i * columns + k];
                    RenderCodeword(x + 17 * xDimension * k
                        + 10 * xDimension+v2,
                        y + i * h, xDimension, h, GetCodewordBars(cluster[codeword]), barColor);
                }
            }
        }
    }
}

namespace BarcodeInternals {
    /// <summary>
    /// Growable bit sequence packed most significant bit first within each byte. It starts with 32
    /// bytes and doubles its array when full.
    /// </summary>
    internal sealed class BitBuffer {
        private int length;
        private byte[] bits;
        internal BitBuffer() {
            length = 0;
            bits = new byte[32];
        }
        /// <summary>
        /// Bit 0 is the top bit of byte 0. Reading at or past Length() throws even if the array has
        /// room.
        /// </summary>
        internal int GetBit(int index) {
            if (index < 0 || index >= length) throw new System.IndexOutOfRangeException("index");
            int value = bits[index >> 3] & 255;
            return value >> 7 - (index & 7) & 1;
        }
        internal int Length() => length;
        internal int ByteLength() => length + 7 >> 3;
        /// <summary>
        /// Only 0 and 1 are accepted; any other value throws.
        /// </summary>
        internal void AppendBit(int bit) {
            switch (bit) {
            case 0:
            case 1:
                int offset = length & 7;
                // At a byte boundary, AppendByte adds a zero byte (growing the array if needed),
                // and length is then moved back 8 so that the bit is set into the new byte.
                if (offset == 0) {
                    AppendByte(0);
                    length -= 8;
                }
                bits[length >> 3] |= (byte)(bit << 7 - offset);
                length++;
                return;
            }
            throw new System.ArgumentOutOfRangeException("bit");
        }
        /// <summary>
        /// Appends the low numberOfBits of value, highest first, a whole byte at a time when
        /// aligned. For 0xABC with 12 bits at offset 0, 0xAB goes in as one byte, then the bits 1,
        /// 1, 0, 0.
        /// </summary>
        internal void AppendBits(int value, int numberOfBits) {
            if (numberOfBits < 0 || numberOfBits > 32) throw new System.ArgumentOutOfRangeException("numberOfBits");
            int remaining = numberOfBits;
            while (remaining > 0) if ((length & 7) == 0 && remaining >= 8) {
                int octet = value >> remaining - 8 & 255;
                AppendByte(octet);
                remaining -= 8;
            } else {
                int bit = value >> remaining - 1 & 1;
                AppendBit(bit);
                remaining--;
            }
        }
        internal void AppendBuffer(BitBuffer other) {
            int count = other.Length();
            for (int i = 0; i < count; i++) AppendBit(other.GetBit(i));
        }
        /// <summary>
        /// XORs every byte in this buffer's used length. other's array must be at least that long,
        /// and its length is not checked.
        /// </summary>
        internal void XorWith(BitBuffer other) {
            int byteCount = length + 7 >> 3;
            for (int i = 0; i < byteCount; i++) bits[i] ^= other.bits[i];
        }
        public override string ToString() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(length);
            for (int i = 0; i < length; i++) if (GetBit(i) == 0) builder.Append('0'); else if (GetBit(i) == 1) builder.Append('1');
            return builder.ToString();
        }
        /// <summary>
        /// Returns the internal array itself, which may be longer than ByteLength(). Changes to it
        /// affect this buffer.
        /// </summary>
        internal byte[] GetBytes() => bits;
        /// <summary>
        /// Callers use this only at byte boundaries, because it overwrites the whole byte at length
        /// &gt;&gt; 3.
        /// </summary>
        private void AppendByte(int value) {
            if (length >> 3 == bits.Length) {
                byte[] grown = new byte[bits.Length << 1];
                System.Array.Copy(bits, 0, grown, 0, bits.Length);
                bits = grown;
            }
            bits[length >> 3] = (byte)value;
            length += 8;
        }
    }
    /// <summary>
    /// Holds two ByteBlocks.
    /// </summary>
    internal sealed class BufferPair {
        private ByteBlock first;
        private ByteBlock second;
        internal BufferPair(ByteBlock first, ByteBlock second) {
            this.first = first;
            this.second = second;
        }
        internal ByteBlock First() => first;
        internal ByteBlock Second() => second;
    }
    /// <summary>
    /// Fixed-size byte array that reads bytes back as unsigned values from 0 to 255.
    /// </summary>
    internal sealed class ByteBlock {
        private byte[] bytes;
        private int size;
        /// <summary>
        /// With this constructor the array is null until the three-argument SetByte assigns one.
        /// </summary>
        internal ByteBlock() {
            bytes = null;
            size = 0;
        }
        internal ByteBlock(int size) {
            bytes = new byte[size];
            this.size = size;
        }
        internal int GetByte(int index) => bytes[index] & 255;
        internal void SetByte(int index, int value) {
            bytes[index] = (byte)value;
        }
        internal int Size() => size;
        /// <summary>
        /// Replaces the whole contents and size with a copy of count bytes starting at offset.
        /// </summary>
        internal void SetByte(byte[] source, int offset, int count) {
            bytes = new byte[count];
            size = count;
            for (int i = 0; i < count; i++) bytes[i] = source[offset + i];
        }
    }
    /// <summary>
    /// Grid of signed cells stored as rows, so cells[y][x] matches GetCell(x, y).
    /// </summary>
    internal sealed class CellMatrix {
        private sbyte[][] cells;
        private int width;
        private int height;
        internal CellMatrix(int width, int height) {
            cells = new sbyte[height][];
            for (int i = 0; i < height; i++) cells[i] = new sbyte[width];
            this.width = width;
            this.height = height;
        }
        internal int Height() => height;
        internal int Width() => width;
        internal sbyte GetCell(int x, int y) => cells[y][x];
        /// <summary>
        /// Returns the internal row arrays themselves, not a copy.
        /// </summary>
        internal sbyte[][] Cells() => cells;
        internal void SetCell(int x, int y, int value) {
            cells[y][x] = (sbyte)value;
        }
        internal void Fill(sbyte value) {
            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) cells[y][x] = value;
            }
        }
        /// <summary>
        /// Shows 0 and 1 as " 0" and " 1", any other value as two spaces, with one line per row.
        /// </summary>
        public override string ToString() {
            var builder = new System.Text.StringBuilder(2 * width * height + 2);
            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    switch (cells[y][x]) {
                    case 0:
                        builder.Append(" 0");
                        continue;
                    case 1:
                        builder.Append(" 1");
                        continue;
                    }
                    builder.Append("  ");
                }
                builder.Append('\n');
            }
            return builder.ToString();
        }
    }
    /// <summary>
    /// The private constructor means these two sentinel objects are the only instances, so each can
    /// be told apart by reference.
    /// </summary>
    internal sealed class Marker {
        private Marker() {
        }
        internal static readonly Marker PrimaryInstance = new Marker();
        internal static readonly Marker SecondaryInstance = new Marker();
    }
}

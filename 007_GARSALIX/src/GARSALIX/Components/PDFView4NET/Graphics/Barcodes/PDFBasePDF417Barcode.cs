using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes {
    /// <summary>
    ///   Represents a base PDF 417 barcode.
    /// </summary>
    public abstract class PDFBasePDF417Barcode : PDFBidimensionalBarcode {
        #region Constants and Fields

        /// <summary>
        ///   Maximum number of data codewords
        /// </summary>
        protected internal static short MaxDataCodewords;

        /// <summary>
        ///   Prime modulus polynomial
        /// </summary>
        protected internal static short PrimeModulusPolynomial;

        protected internal static short ByteShiftMode;

        protected internal static byte ByteShift;

        protected internal static byte PadValue;

        protected internal static byte LowerLatch;

        protected internal static byte MixedLatch;

        protected internal static byte PunctuationShift;

        protected internal static byte AlphaShift;

        protected internal static byte MixedAlphaLatch;

        protected internal static byte PunctuationAlphaLatch;

        protected internal static byte[] alphaModeChars;

        protected internal static byte[] lowerModeChars;

        protected internal static byte[] mixedModeChars;

        protected internal static byte[] punctuationModeChars;

        protected internal static int[][] clusters;

        /// <summary>
        ///   Indicates whether beginning symbol is included in codeword stream
        /// </summary>
        protected internal bool includesLengthSymbol;

        /// <summary>
        ///   The data compaction mode
        /// </summary>
        protected internal PDF417DataCompactionMode compactionMode;

        #endregion

        #region Constructors and Destructors

        // The constants, the text submode tables and the codeword clusters are PDF4NET's.
        static PDFBasePDF417Barcode() {
            MaxDataCodewords = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.MaxDataCodewords;
            PrimeModulusPolynomial = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.PrimeModulusPolynomial;
            ByteShiftMode = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.ByteShiftMode;
            ByteShift = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.ByteShift;
            PadValue = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.PadValue;
            LowerLatch = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.LowerLatch;
            MixedLatch = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.MixedLatch;
            PunctuationShift = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.PunctuationShift;
            AlphaShift = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.AlphaShift;
            MixedAlphaLatch = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.MixedAlphaLatch;
            PunctuationAlphaLatch = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.PunctuationAlphaLatch;
            alphaModeChars = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.alphaModeChars;
            lowerModeChars = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.lowerModeChars;
            mixedModeChars = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.mixedModeChars;
            punctuationModeChars = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.punctuationModeChars;
            clusters = PDF4NET.Graphics.Barcodes.PDFBasePDF417Barcode.clusters;
        }

        /// <summary>
        /// Creates a new instance of <see cref="PDFBasePDF417Barcode"/>.
        /// </summary>
        public PDFBasePDF417Barcode() {
            this.compactionMode = PDF417DataCompactionMode.Text;
            this.xDimension = 1.0;
            this.yDimension = 4;
            // With this flag set, one extra codeword holding the symbol length is counted and
            // written at the start of the stream.
            this.includesLengthSymbol = true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the data compaction mode of the barcode.
        /// </summary>
        /// <value>The compaction mode.</value>
        public PDF417DataCompactionMode CompactionMode {
            get { return this.compactionMode; }
            set { this.compactionMode = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the barcode meets its encoding reuirements.
        /// </summary>
        /// <value><c>true</c> if the barcode meets its encoding reuirements; otherwise, <c>false</c>.</value>
        public bool IsValid {
            // Each read compacts the whole data again, so this can be costly for large inputs.
            get { return this.ValidateBarcode(null, this.includesLengthSymbol); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns maximum number of bytes in data that are valid for the barcode.
        /// </summary>
        /// <returns></returns>
        public int GetMaxDataLength() {
            // The data must be set before this is called; a null buffer throws here.
            byte[] buffer = this.GetData();

            int result = 0;
            int high = buffer.Length - 1;
            if (this.IsValid)
                result = buffer.Length;
            else {
                byte[] bak = this.alternateData;
                // Binary search over prefix lengths: result always holds a length known to fit and
                // high one known not to fit, assuming validity only falls as length grows.
                while (result + 1 < high) {
                    int middle = (result + high) / 2;
                    // Each trial installs a prefix as AlternateData, because IsValid reads the
                    // data through GetData.
                    this.alternateData = new byte[middle];
                    Array.Copy(buffer, 0, this.alternateData, 0, this.alternateData.Length);

                    if (this.IsValid)
                        result = middle;
                    else
                        high = middle;
                }

                // The caller's AlternateData is restored, so the search leaves the barcode
                // unchanged.
                this.alternateData = bak;
            }

            return result;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the specified character is a valid Alphabetic character.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns>
        ///     <c>true</c> if the specified character is a valid Alphabetic character; otherwise, <c>false</c>.
        ///   </returns>
        private bool IsAlphabeticChar(byte b) {
            return b == (byte)' ' || b >= (byte)'A' && b <= (byte)'Z';
        }

        /// <summary>
        /// Determines whether the specified character is a valid LowerCase character.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns>
        ///     <c>true</c> if the specified character is a valid LowerCase character; otherwise, <c>false</c>.
        ///   </returns>
        private bool IsLowerCaseChar(byte b) {
            return b == (byte)' ' || b >= (byte)'a' && b <= (byte)'z';
        }

        /// <summary>
        /// Determines whether the specified character is a valid Mixed character.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns>
        ///     <c>true</c> if the specified character is a valid Mixed character; otherwise, <c>false</c>.
        ///   </returns>
        private bool IsMixedNumericChar(byte b) {
            return b == (byte)' ' || b >= (byte)'0' && b <= (byte)'9' || b == (byte)'&' || b == (byte)'\r' || b == (byte)'\t' || b == (byte)',' || b == (byte)':' || b == (byte)'#' || b == (byte)'-' || b == (byte)'.' || b == (byte)'$' || b == (byte)'/' || b == (byte)'+' || b == (byte)'%' || b == (byte)'*' || b == (byte)'=' || b == (byte)'^';
        }

        /// <summary>
        /// Determines whether the specified character is a valid Punctual character.
        /// </summary>
        /// <param name="b">The b.</param>
        /// <returns></returns>
        private bool IsPunctualChar(byte b) {
            switch (b) {
                case (byte)';':
                case (byte)'<':
                case (byte)'>':
                case (byte)'@':
                case (byte)'[':
                case (byte)'\\':
                case (byte)']':
                case (byte)'_':
                case (byte)'`':
                case (byte)'~':
                case (byte)'!':
                case (byte)'\r':
                case (byte)'\t':
                case (byte)',':
                case (byte)':':
                case (byte)'\n':
                case (byte)'-':
                case (byte)'.':
                case (byte)'$':
                case (byte)'/':
                case (byte)'\"':
                case (byte)'|':
                case (byte)'*':
                case (byte)'(':
                case (byte)')':
                case (byte)'?':
                case (byte)'{':
                case (byte)'}':
                case (byte)'\'':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified character is valid in the specified groupCharCode.
        /// </summary>
        /// <param name="b">The byte to check.</param>
        /// <param name="groupCharCode">The group character code.</param>
        /// <returns></returns>
        private TextMode IsValidGroupChar(byte b, TextMode groupCharCode) {
            // The current mode is checked first so a character found in several sub-modes, such as
            // a space, stays in the current one and needs no switch.
            if (groupCharCode == TextMode.AlphabeticCode && Array.IndexOf(alphaModeChars, b) != -1)
                return TextMode.AlphabeticCode;

            if (groupCharCode == TextMode.LowerCaseCode && Array.IndexOf(lowerModeChars, b) != -1)
                return TextMode.LowerCaseCode;

            if (groupCharCode == TextMode.MixedNumericCode && Array.IndexOf(mixedModeChars, b) != -1)
                return TextMode.MixedNumericCode;

            if (groupCharCode == TextMode.PunctualCode && Array.IndexOf(punctuationModeChars, b) != -1)
                return TextMode.PunctualCode;

            // Otherwise the first matching sub-mode wins, in the order alphabetic, lower case,
            // mixed, punctuation.
            if (this.IsAlphabeticChar(b))
                return TextMode.AlphabeticCode;

            if (this.IsLowerCaseChar(b))
                return TextMode.LowerCaseCode;

            if (this.IsMixedNumericChar(b))
                return TextMode.MixedNumericCode;

            if (this.IsPunctualChar(b))
                return TextMode.PunctualCode;

            // Bytes in no text sub-mode are written with a byte shift instead.
            return TextMode.InvalidCode;
        }

        /// <summary>
        /// Compacts follwing data to a sequence of barcode group words using text compaction mode.
        /// </summary>
        /// <returns>A codeword array containing compacted data.</returns>
        private short[] GetTextCompactionZone() {
            byte[] buffer = this.GetData();
            if (buffer == null)
                return null;

            // Text compaction always starts in the alphabetic sub-mode.
            var groupCharCode = TextMode.AlphabeticCode;
            var stream = new MemoryStream();
            int byteShiftCount = 0;
            bool changeMode = false;

            int i;
            for (i = 0; i < buffer.Length; i++) {
                switch (this.IsValidGroupChar(buffer[i], groupCharCode)) {
                    case TextMode.AlphabeticCode:
                        // A shift only affects one character, so the mode changes only when the
                        // writer reports a latch.
                        changeMode = this.WriteAlphabeticChar(groupCharCode, stream, buffer[i]);

                        if (changeMode)
                            groupCharCode = TextMode.AlphabeticCode;

                        break;

                    case TextMode.LowerCaseCode:
                        changeMode = this.WriteLowerCaseChar(groupCharCode, stream, buffer[i]);

                        if (changeMode)
                            groupCharCode = TextMode.LowerCaseCode;

                        break;

                    case TextMode.MixedNumericCode:
                        changeMode = this.WriteMixedNumericChar(groupCharCode, stream, buffer[i]);

                        if (changeMode)
                            groupCharCode = TextMode.MixedNumericCode;

                        break;

                    case TextMode.PunctualCode:
                        changeMode = this.WritePunctualChar(groupCharCode, stream, buffer[i]);

                        if (changeMode)
                            groupCharCode = TextMode.PunctualCode;

                        break;

                    default:
                        this.WriteByteShift(stream, buffer[i]);

                        byteShiftCount++;
                        break;
                }
            }

            // Sub-mode values pair up into codewords, so an odd count is padded to finish the last
            // pair.
            if (stream.Position % 2 == 1)
                stream.WriteByte(PadValue);

            byte[] rawData = stream.ToArray();
            // Each byte shift takes two stream bytes but turns into two codewords instead of one,
            // hence one extra slot per shifted byte.
            var data = new short[rawData.Length / 2 + byteShiftCount];

            int index = 0;
            for (i = 0; i < rawData.Length; i += 2) {
                if (rawData[i] != ByteShift)
                    data[index] = (short)(rawData[i] * 30 + rawData[i + 1]);
                else {
                    // A shifted byte becomes the byte shift codeword followed by the raw byte
                    // value as its own codeword.
                    data[index] = ByteShiftMode;
                    index++;
                    data[index] = rawData[i + 1];
                }

                index++;
            }

            return data;
        }

        private bool WriteAlphabeticChar(TextMode currentMode, MemoryStream stream, byte b) {
            bool flag = false;
            if (currentMode == TextMode.AlphabeticCode)
                stream.WriteByte((byte)Array.IndexOf(alphaModeChars, b));
            else if (currentMode == TextMode.LowerCaseCode) {
                stream.WriteByte(AlphaShift);
                stream.WriteByte((byte)Array.IndexOf(alphaModeChars, b));
            } else if (currentMode == TextMode.MixedNumericCode) {
                stream.WriteByte(MixedAlphaLatch);
                stream.WriteByte((byte)Array.IndexOf(alphaModeChars, b));
                flag = true;
            } else if (currentMode == TextMode.PunctualCode) {
                stream.WriteByte(PunctuationAlphaLatch);
                stream.WriteByte((byte)Array.IndexOf(alphaModeChars, b));
                flag = true;
            }

            return flag;
        }

        private bool WriteLowerCaseChar(TextMode currentMode, MemoryStream stream, byte b) {
            bool flag = false;
            if (currentMode == TextMode.AlphabeticCode) {
                stream.WriteByte(LowerLatch);
                stream.WriteByte((byte)Array.IndexOf(lowerModeChars, b));
                flag = true;
            } else if (currentMode == TextMode.LowerCaseCode)
                stream.WriteByte((byte)Array.IndexOf(lowerModeChars, b));
            else if (currentMode == TextMode.MixedNumericCode) {
                stream.WriteByte(LowerLatch);
                stream.WriteByte((byte)Array.IndexOf(lowerModeChars, b));
                flag = true;
            } else if (currentMode == TextMode.PunctualCode) {
                // There is no direct latch from punctuation to lower case, so the code returns to
                // alphabetic first and then latches.
                stream.WriteByte(PunctuationAlphaLatch);
                stream.WriteByte(LowerLatch);
                stream.WriteByte((byte)Array.IndexOf(lowerModeChars, b));
                flag = true;
            }

            return flag;
        }

        private bool WriteMixedNumericChar(TextMode currentMode, MemoryStream stream, byte b) {
            bool flag = false;
            if (currentMode == TextMode.AlphabeticCode) {
                stream.WriteByte(MixedLatch);
                stream.WriteByte((byte)Array.IndexOf(mixedModeChars, b));
                flag = true;
            } else if (currentMode == TextMode.LowerCaseCode) {
                stream.WriteByte(MixedLatch);
                stream.WriteByte((byte)Array.IndexOf(mixedModeChars, b));
                flag = true;
            } else if (currentMode == TextMode.MixedNumericCode)
                stream.WriteByte((byte)Array.IndexOf(mixedModeChars, b));
            else if (currentMode == TextMode.PunctualCode) {
                // Punctuation also lacks a direct latch to mixed, so it goes through alphabetic
                // first.
                stream.WriteByte(PunctuationAlphaLatch);
                stream.WriteByte(MixedLatch);
                stream.WriteByte((byte)Array.IndexOf(mixedModeChars, b));
                flag = true;
            }

            return flag;
        }

        private bool WritePunctualChar(TextMode currentMode, MemoryStream stream, byte b) {
            bool flag = false;
            // From any other sub-mode a punctuation character is written with a one-character
            // shift, so the mode never changes and the result stays false.
            if (currentMode == TextMode.AlphabeticCode) {
                stream.WriteByte(PunctuationShift);
                stream.WriteByte((byte)Array.IndexOf(punctuationModeChars, b));
            }

            if (currentMode == TextMode.LowerCaseCode) {
                stream.WriteByte(PunctuationShift);
                stream.WriteByte((byte)Array.IndexOf(punctuationModeChars, b));
            }

            if (currentMode == TextMode.MixedNumericCode) {
                stream.WriteByte(PunctuationShift);
                stream.WriteByte((byte)Array.IndexOf(punctuationModeChars, b));
            }

            if (currentMode == TextMode.PunctualCode)
                stream.WriteByte((byte)Array.IndexOf(punctuationModeChars, b));

            return flag;
        }

        private void WriteByteShift(MemoryStream stream, byte b) {
            // A byte shift must start on a pair boundary so the decoder in GetTextCompactionZone
            // sees it as the first value of a pair.
            if (stream.Position % 2 == 1)
                stream.WriteByte(PadValue);

            stream.WriteByte(ByteShift);
            stream.WriteByte(b);
        }

        /// <summary>
        /// Compacts follwing data to a sequence of barcode group words using byte compaction mode.
        /// </summary>
        /// <returns>A codeword array containing compacted data.</returns>
        private short[] GetByteCompactionZone() {
            byte[] buffer = this.GetData();
            if (buffer == null)
                return null;

            // Code 924 is used when the length is a multiple of 6 and 901 otherwise.
            short code = 924;
            int index = 1;
            int length6 = buffer.Length / 6;
            if (buffer.Length % 6 == 0)
                code = 924;
            else
                code = 901;

            int length1 = buffer.Length - 6 * length6;
            // One latch codeword, five codewords for each full 6-byte group and one for each
            // leftover byte; for example 14 bytes give 1 + 10 + 2 = 13.
            index = index + 5 * length6 + length1;

            var data = new short[index];
            data[0] = code;

            // Each group's five base-900 digits are written from least to most significant,
            // filling slots 5 down to 1 for the first group.
            int groupIndex = 5;
            if (buffer.Length >= 6) {
                long radix = 256;
                for (int i = 0; i < buffer.Length - length1; i += 6) {
                    // Six bytes are read as a base-256 number below 2^48, which fits in a long and
                    // needs exactly five base-900 digits.
                    long word = buffer[i] * radix * radix * radix * radix * radix +
                                buffer[i + 1] * radix * radix * radix * radix +
                                buffer[i + 2] * radix * radix * radix +
                                buffer[i + 3] * radix * radix +
                                buffer[i + 4] * radix +
                                buffer[i + 5];

                    for (int digit = 0; digit < 5; digit++) {
                        data[groupIndex] = (short)(word % 900);
                        groupIndex--;
                        word /= 900;
                    }

                    // After the inner loop the index sits one slot before its group, so adding 10
                    // moves it to the last slot of the next group.
                    groupIndex += 10;
                }
            }

            if (length1 > 0) {
                for (int i = 0; i < length1; i++)
                    data[index - length1 + i] = buffer[buffer.Length - length1 + i];
            }

            return data;
        }

        /// <summary>
        /// Compacts follwing data to a sequence of barcode group words using numeric compaction mode.
        /// </summary>
        /// <returns>A codeword array containing compacted data.</returns>
        private short[] GetNumericCompactionZone() {
            byte[] buffer = this.GetData();
            if (buffer == null)
                return null;

            var words = new List<short>();
            words.Add(902);

            int start = words.Count;
            int index = 0;

            while (index < buffer.Length) {
                // Digits are taken in chunks of at most 44.
                int length = index + 44 <= buffer.Length ? 44 : buffer.Length - index;

                var bytes = new byte[length + 1];
                // A leading 1 is prefixed so leading zeros in the chunk survive the base-900
                // conversion.
                bytes[0] = (byte)'1';

                Array.Copy(buffer, index, bytes, 1, bytes.Length - 1);

                string rawData = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                // The chunk becomes an exact integer: 45 digits are more than a double holds.
                // Non-digit bytes make Parse throw.
                System.Numerics.BigInteger null1 = System.Numerics.BigInteger.Parse(rawData);
                while (null1 != 0) {
                    var data = (short)(null1 % 900);
                    null1 /= 900;

                    // Digits come out least significant first, so each is inserted at the chunk's
                    // start to end up most significant first.
                    words.Insert(start, data);
                }

                start = words.Count;
                index = index + length;
            }

            return words.ToArray();
        }

        /// <summary>
        /// Computes a sequence of barcode group words in the specified mode.
        /// </summary>
        /// <returns>A codeword array containing compacted data.</returns>
        protected internal virtual short[] GetCompactedData() {
            short[] result = null;

            switch (this.compactionMode) {
                case PDF417DataCompactionMode.Byte:
                    result = this.GetByteCompactionZone();
                    break;
                case PDF417DataCompactionMode.Numeric:
                    result = this.GetNumericCompactionZone();
                    break;
                case PDF417DataCompactionMode.Text:
                    result = this.GetTextCompactionZone();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Calculates the number of rows of the barcode.
        /// </summary>
        /// <param name="codewords">The sequence of barcode group words.</param>
        /// <returns>Number of barcode rows.</returns>
        protected internal virtual int ComputeActualRows(short[] codewords) {
            return 0;
        }

        /// <summary>
        /// Calculates the number of columns of the barcode.
        /// </summary>
        /// <param name="codewords">The sequence of barcode group words.</param>
        /// <returns>Number of barcode columns.</returns>
        protected internal virtual int ComputeActualColumns(short[] codewords) {
            return 0;
        }

        /// <summary>
        /// Gets the number of barcode error correction codewords.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <returns>Number of error correction barcode group words.</returns>
        protected internal virtual int GetEccCount(short[] dataCodewords) {
            return 0;
        }

        /// <summary>
        /// Returns error correction coefficients of the barcode.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <returns>Coefficients of error correction polynomial.</returns>
        protected internal virtual int[] GetErrorCorrectionCoefficients(short[] dataCodewords) {
            return null;
        }

        /// <summary>
        /// Returns maximum number of barcode data codewords.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <returns>Max number of data codewords.</returns>
        protected internal virtual int GetMaxDataCodewords(short[] dataCodewords) {
            return MaxDataCodewords;
        }

        /// <summary>
        /// Verifies the barcode against its encoding requirements.
        /// </summary>
        /// <param name="codewords">The sequence of barcode group words. The default is <b>null</b>.</param>
        /// <param name="includesLengthSymbol">Indicates whether stream beginning symbols are included. The default is <b>false</b>.</param>
        /// <returns><b>True</b> if barcode meets its encoding reuirements, otherwise - <b>False</b>.</returns>
        protected internal bool ValidateBarcode(short[] codewords, bool includesLengthSymbol) {
            if (codewords == null)
                codewords = this.GetCompactedData();

            // A null codeword array counts as zero data and skips the size limit check.
            if (codewords != null && codewords.Length > this.GetMaxDataCodewords(codewords))
                return false;

            int actualRows = this.ComputeActualRows(codewords);
            int actualColumns = this.ComputeActualColumns(codewords);
            // The row and column calculations return -1 when the needed grid is too large.
            if (actualRows == -1 || actualColumns == -1)
                return false;

            int eccCount = this.GetEccCount(codewords);
            int dataCount = (codewords != null) ? codewords.Length : 0;
            int count = dataCount + eccCount;

            if (includesLengthSymbol)
                count++;

            // The grid must hold the data, the error correction and, when enabled, the length
            // codeword.
            return actualRows * actualColumns >= count;
        }

        /// <summary>
        /// Encodes barcode data to a sequence of barcode group words.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <param name="dataLength">Scheme length.</param>
        /// <returns>Sequence of barcode group words.</returns>
        protected internal short[] GetErrorCorrectionCodewords(short[] dataCodewords, int dataLength) {
            // The size is looked up from the codewords before the error correction, as everywhere
            // else: the whole grid given to a size chosen by capacity would choose a larger one.
            var dataPart = new short[dataLength];
            Array.Copy(dataCodewords, dataPart, dataLength);
            int[] correctionCoefficients = this.GetErrorCorrectionCoefficients(dataPart);
            int eccCount = this.GetEccCount(dataPart);
            // The buffer has one spare slot past eccCount, so the look-ahead read at the last
            // index stays in range.
            var eccBuffer = new short[eccCount + 1];
            int eccMaxIndex = eccCount - 1;

            for (int length = 0; length < dataLength; length++) {
                int temp = dataCodewords[length] + eccBuffer[0];

                for (int eccIndex = 0; eccIndex <= eccMaxIndex; eccIndex++) {
                    // Each data codeword is pushed through a polynomial division register modulo
                    // PrimeModulusPolynomial; subtracting the product keeps every value
                    // non-negative.
                    int product = temp * correctionCoefficients[eccMaxIndex - eccIndex] % PrimeModulusPolynomial;
                    int reminder = PrimeModulusPolynomial - product;
                    eccBuffer[eccIndex] = (short)((((eccIndex != eccMaxIndex) ? eccBuffer[eccIndex + 1] : 0) + reminder) % PrimeModulusPolynomial);
                }
            }

            for (int i = 0; i < eccCount; i++)
                eccBuffer[i] = (short)((PrimeModulusPolynomial - eccBuffer[i]) % PrimeModulusPolynomial);

            return eccBuffer;
        }

        /// <summary>
        /// Converts barcode group word to a sequence of bar widths.
        /// </summary>
        /// <param name="codeword">A barcode group word.</param>
        /// <returns></returns>
        protected internal byte[] GetCodewordBars(int codeword) {
            var bars = new byte[8];
            int barIndex = 7;

            byte barSize = 0;
            // Starting the previous bit at 0 means a set bit 0 closes an empty run first; the
            // eight slots hold runs from 17 bits.
            int revBit = 0;

            for (int i = 0; i < 17; i++) {
                int bit = codeword >> i & 1;

                if (bit == revBit)
                    barSize++;
                else {
                    bars[barIndex] = barSize;
                    barIndex--;
                    barSize = 1;
                }

                revBit = bit;
            }

            bars[barIndex] = barSize;
            return bars;
        }

        /// <summary>
        /// Returns a sequence of barcode group words of the specified width.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <param name="actualRows">Number of barcode rows.</param>
        /// <param name="actualColumns">Number of barcode columns.</param>
        /// <returns>Sequence of barcode group words.</returns>
        protected internal short[] GetCodewordsStream(short[] dataCodewords, int actualRows, int actualColumns) {
            int eccCount = this.GetEccCount(dataCodewords);
            var words = new short[actualRows * actualColumns];

            int dataCount = (dataCodewords != null) ? dataCodewords.Length : 0;
            int eccOffset = 0;

            if (this.includesLengthSymbol) {
                // The length codeword counts itself, the data and the padding, but not the error
                // correction codewords.
                words[0] = (short)(words.Length - eccCount);
                eccOffset = 1;
            }

            if (dataCodewords != null)
                Array.Copy(dataCodewords, 0, words, eccOffset, dataCount);

            for (int i = dataCount + eccOffset; i < words.Length - eccCount; i++)
                words[i] = 900;

            // Error correction is computed over every codeword before it, including the length
            // codeword and padding.
            var eccWords = this.GetErrorCorrectionCodewords(words, words.Length - eccCount);
            Array.Copy(eccWords, 0, words, words.Length - eccCount, eccCount);

            return words;
        }

        /// <summary>
        /// Renders a barcode group words in the paren barcode.
        /// </summary>
        /// <param name="left">The left position of the barcode.</param>
        /// <param name="top">The top position of the barcode.</param>
        /// <param name="barWidth">Bar width.</param>
        /// <param name="barHeight">Bar height.</param>
        /// <param name="codeword">Barcode group word.</param>
        /// <param name="color">Bar color.</param>
        protected internal void RenderCodeword(double left, double top, double barWidth, double barHeight, byte[] codeword, PDFColor color) {
            int barsCount = 0;
            for (int i = 0; i < codeword.Length; i++) {
                // Even entries are bars and odd entries spaces, so only even ones are filled but
                // all advance the position.
                if (i % 2 == 0)
                    this.Canvas.FillBar(left + barsCount * barWidth, top, codeword[i] * barWidth, barHeight, color);

                barsCount += codeword[i];
            }
        }

        #endregion
    }
}

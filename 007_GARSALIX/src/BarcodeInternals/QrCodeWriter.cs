namespace BarcodeInternals
{
    using System;
    using System.Collections.Generic;

    /// <summary> General class for QR code. These functions were mostly obtained from zxing (QR code library).
    /// </summary>
    internal sealed class QrCodeWriter
    {
        /// <summary>
        /// Maps the public level and character set onto encoder hints and renders at the smallest
        /// size. Any level other than M, Q or H keeps the L default.
        /// </summary>
        internal CellMatrix Encode(string data, GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel level, GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet charset)
        {
            ErrorCorrectionLevel ecLevel = ErrorCorrectionLevel.L;
            switch (level)
            {
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.M:
                    ecLevel = ErrorCorrectionLevel.M;
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.Q:
                    ecLevel = ErrorCorrectionLevel.Q;
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.H:
                    ecLevel = ErrorCorrectionLevel.H;
                    break;
            }

            // ISO-8859-1 is the fallback, so a character set not listed below encodes as
            // ISO-8859-1.
            string encoding = "ISO-8859-1";
            switch (charset)
            {
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.Cp437:
                    encoding = "Cp437";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ShiftJIS:
                    encoding = "Shift_JIS";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_1:
                    encoding = "ISO-8859-1";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_2:
                    encoding = "ISO-8859-2";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_3:
                    encoding = "ISO-8859-3";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_4:
                    encoding = "ISO-8859-4";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_5:
                    encoding = "ISO-8859-5";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_6:
                    encoding = "ISO-8859-6";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_7:
                    encoding = "ISO-8859-7";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_8:
                    encoding = "ISO-8859-8";
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet.ISO8859_9:
                    encoding = "ISO-8859-9";
                    break;
            }

            IDictionary<Marker, object> dict = new Dictionary<Marker, object>();
            dict[Marker.SecondaryInstance] = encoding;
            dict[Marker.PrimaryInstance] = ecLevel;

            // A requested size of 1x1 is always below the symbol size, so RenderMatrix uses a
            // multiple of 1. A 21x21 grid comes back as 29x29: the grid plus four white cells on
            // each side.
            return Encode(data, 1, 1, dict);
        }

        /// <summary>
        /// Only the level is passed as a hint. No character set hint is added, so the bytes reach
        /// the encoder as given.
        /// </summary>
        internal CellMatrix Encode(byte[] bytes, GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel level)
        {
            ErrorCorrectionLevel ecLevel = ErrorCorrectionLevel.L;
            switch (level)
            {
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.M:
                    ecLevel = ErrorCorrectionLevel.M;
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.Q:
                    ecLevel = ErrorCorrectionLevel.Q;
                    break;
                case GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel.H:
                    ecLevel = ErrorCorrectionLevel.H;
                    break;
            }

            IDictionary<Marker, object> dict = new Dictionary<Marker, object>();
            dict[Marker.PrimaryInstance] = ecLevel;

            return Encode(bytes, 1, 1, dict);
        }

        /// <summary>
        /// Encode the "bytes" with the error correction level "ecLevel".
        /// </summary>
        internal CellMatrix Encode(byte[] bytes, int width, int height, IDictionary<Marker, object> hints)
        {
            // Determine what error correction level has been specified by the caller, if any
            ErrorCorrectionLevel ecLevel = ErrorCorrectionLevel.L;
            // The hint value is cast directly, so it must be an ErrorCorrectionLevel. Any other
            // type throws InvalidCastException here.
            if (hints != null && hints.ContainsKey(Marker.PrimaryInstance))
            {
                ecLevel = (ErrorCorrectionLevel)hints[Marker.PrimaryInstance];
            }

            // Pick an encoding mode appropriate for the content. Note that this will not attempt to use
            // multiple modes / segments even if that were more efficient. Twould be nice.
            BitVector qrCode = new BitVector();
            Encoder.Encode(bytes, ecLevel, hints, qrCode);

            return RenderMatrix(qrCode, width, height);
        }

        internal CellMatrix Encode(string contents, int width, int height, IDictionary<Marker, object> hints)
        {
            // Null and empty text are both rejected before any hint is read.
            if (contents == null || contents.Length == 0)
            {
                throw new System.ArgumentNullException("Data cannot be null or empty.");
            }

            // Determine what error correction level has been specified by the caller, if any
            ErrorCorrectionLevel ecLevel = ErrorCorrectionLevel.L;
            if (hints != null && hints.ContainsKey(Marker.PrimaryInstance))
            {
                ecLevel = (ErrorCorrectionLevel)hints[Marker.PrimaryInstance];
            }

            // Pick an encoding mode appropriate for the content. Note that this will not attempt to use
            // multiple modes / segments even if that were more efficient. Twould be nice.
            BitVector qrCode = new BitVector();
            Encoder.Encode(contents, ecLevel, hints, qrCode);

            return RenderMatrix(qrCode, width, height);
        }

        // Note that the input matrix uses 0 == white, 1 == black, while the output matrix uses
        // 0 == black, 255 == white (i.e. an 8 bit greyscale bitmap).
        private static CellMatrix RenderMatrix(BitVector qrCode, int width, int height)
        {
            CellMatrix input = qrCode.GetMatrix();
            int inputWidth = input.Width();
            int inputHeight = input.Height();
            // Four quiet-zone cells are added on each side before scaling, so the quiet zone grows
            // with the multiple.
            int qrWidth = inputWidth + (2 * 4);
            int qrHeight = inputHeight + (2 * 4);
            int outputWidth = System.Math.Max(width, qrWidth);
            int outputHeight = System.Math.Max(height, qrHeight);

            // The output is at least qrWidth by qrHeight, so the multiple is always 1 or more. The
            // smaller ratio keeps the cells square.
            int multiple = System.Math.Min(outputWidth / qrWidth, outputHeight / qrHeight);
            // Padding includes both the quiet zone and the extra white pixels to accommodate the requested
            // dimensions. For example, if input is 25x25 the QR will be 33x33 including the quiet zone.
            // If the requested size is 200x160, the multiple will be 4, for a QR of 132x132. These will
            // handle all the padding from 100x100 (the actual QR) up to 200x160.
            int leftPadding = (outputWidth - (inputWidth * multiple)) / 2;
            // Padding is measured against the unpadded grid, so the four-cell quiet zone is part
            // of it. Integer division leaves any odd pixel on the right or bottom. With a 21x21
            // grid and a 29x29 output, the padding is (29 - 21) / 2 = 4.
            int topPadding = (outputHeight - (inputHeight * multiple)) / 2;

            CellMatrix output = new CellMatrix(outputWidth, outputHeight);
            sbyte[][] outputArray = output.Cells();

            // We could be tricky and use the first row in each set of multiple as the temporary storage,
            // instead of allocating this separate array.
            sbyte[] row = new sbyte[outputWidth];

            // 1. Write the white lines at the top
            for (int y = 0; y < topPadding; y++)
            {
                FillRow(outputArray[y], -1);
            }

            // 2. Expand the QR image to the multiple
            sbyte[][] inputArray = input.Cells();
            // The row buffer is reused for every grid row. Steps a to c rewrite every position, so
            // nothing is left over from the previous row.
            for (int y = 0; y < inputHeight; y++)
            {
                // a. Write the white pixels at the left of each row
                for (int x = 0; x < leftPadding; x++)
                {
                    row[x] = -1;
                }

                // b. Write the contents of this row of the barcode
                int offset = leftPadding;
                for (int x = 0; x < inputWidth; x++)
                {
                    // Only a cell equal to 1 becomes black (0). Every other value becomes white
                    // (-1), which is 255 when read as an unsigned byte.
                    sbyte value = (sbyte)((inputArray[y][x] == 1) ? 0 : -1);
                    for (int z = 0; z < multiple; z++)
                    {
                        row[offset + z] = value;
                    }
                    offset += multiple;
                }

                // c. Write the white pixels at the right of each row
                offset = leftPadding + (inputWidth * multiple);
                for (int x = offset; x < outputWidth; x++)
                {
                    row[x] = -1;
                }

                // d. Write the completed row multiple times
                offset = topPadding + (y * multiple);
                for (int z = 0; z < multiple; z++)
                {
                    // Each expanded row is copied into multiple output rows. Later changes to the
                    // buffer do not reach rows already written.
                    System.Array.Copy(row, 0, outputArray[offset + z], 0, outputWidth);
                }
            }

            // 3. Write the white lines at the bottom
            int offset1 = topPadding + (inputHeight * multiple);
            // Rows from the end of the scaled grid down to outputHeight are filled white,
            // including any odd leftover row.
            for (int y1 = offset1; y1 < outputHeight; y1++)
            {
                FillRow(outputArray[y1], -1);
            }

            return output;
        }

        private static void FillRow(sbyte[] sbyteArray, sbyte value)
        {
            for (int i = 0; i < sbyteArray.Length; i++)
            {
                sbyteArray[i] = value;
            }
        }
    }
}

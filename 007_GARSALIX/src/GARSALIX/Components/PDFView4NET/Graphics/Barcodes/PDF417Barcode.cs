using System;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes {
    /// <summary>
    ///   Represents a PDF 417 barcode.
    /// </summary>
    public class PDF417Barcode : PDFBasePDF417Barcode {

        private static byte[] clusterZeroUpCodeword;

        private static byte[] clusterZeroDownCodeword;

        private static int[][] errorCorrectionLevels;

        private int rows;

        private int columns;

        private PDF417ErrorCorrectionLevel errorCorrectionLevel;

        /// <summary>
        /// Creates a new instance of <see cref="PDF417Barcode"/>.
        /// </summary>
        public PDF417Barcode() {
            this.rows = 3;
            this.columns = 3;
        }

        /// <summary>
        /// Gets or sets number of Barcode rows. The default is 3.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Rows is less than 3 or greater than 90.</exception>
        public int Rows {
            get { return this.rows; }
            set {
                // Zero for one of rows or columns means that dimension is computed from the data,
                // so they cannot both be zero.
                if (value == 0 && this.columns == 0)
                    throw new ArgumentOutOfRangeException("Rows", "Rows property can not be 0 when Columns property is also 0.");

                if (value != 0 && (value < 3 || value > 90))
                    throw new ArgumentOutOfRangeException("Rows", "Rows property can not be less than 3 or greater than 90.");

                this.rows = value;
            }
        }

        /// <summary>
        /// Gets the actual number of Barcode rows.
        /// </summary>
        public int ActualRows {
            get { return this.ComputeActualRows(null); }
        }

        /// <summary>
        /// Gets or sets number of Barcode columns. The default is 3.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Columns is less than 0 or greater than 30.</exception>
        public int Columns {
            get { return this.columns; }
            set {
                if (value == 0 && this.rows == 0)
                    throw new ArgumentOutOfRangeException("Columns", "Columns property can not be 0 when Rows property is also 0.");

                if (value < 0 || value > 30)
                    throw new ArgumentOutOfRangeException("Columns", "Columns property can not be less than 0 or greater than 30.");

                this.columns = value;
            }
        }

        /// <summary>
        /// Gets the actual number of Barcode columns.
        /// </summary>
        public int ActualColumns {
            get { return this.ComputeActualColumns(null); }
        }

        /// <summary>
        /// Gets or sets the level of available Barcode error correction.
        /// </summary>
       public PDF417ErrorCorrectionLevel ErrorCorrectionLevel {
            get { return this.errorCorrectionLevel; }
            set { this.errorCorrectionLevel = value; }
        }

        /// <summary>
        /// Calculates the width of the barcode.
        /// </summary>
        /// <returns></returns>
        protected override double GetActualWidth() {
            double actualWidth = 0;
            int actualColumns = this.ActualColumns;
            if (actualColumns != -1)
                actualWidth = (17 * actualColumns + 34 + 17 + 18 + this.leftQuietZone + this.rightQuietZone) * this.xDimension;

            return actualWidth;
        }

        /// <summary>
        /// Calculates the height of the barcode.
        /// </summary>
        /// <returns></returns>
        protected override double GetActualHeight() {
            double actualHeight = 0;
            int actualRows = this.ActualRows;
            if (actualRows != -1)
                actualHeight = actualRows * this.yDimension + (this.topQuietZone + this.bottomQuietZone) * this.xDimension;

            return actualHeight;
        }

        /// <summary>
        /// Calculates the number of rows of the barcode.
        /// </summary>
        /// <param name="codewords">The sequence of barcode group words.</param>
        /// <returns>Number of barcode rows.</returns>
        protected internal override int ComputeActualRows(short[] codewords) {
            if (this.rows != 0)
                return this.rows;

            // Error correction count doubles per level: level 0 gives 2, level 3 gives 16.
            int eccLength = 2 << (int)this.errorCorrectionLevel;

            if (codewords == null)
                codewords = this.GetCompactedData();

            int dataLength = (codewords != null) ? codewords.Length : 0;
            // The added 1 is the length codeword.
            int length = 1 + dataLength + eccLength;

            // Rows round up; for example 20 codewords over 3 columns need 7 rows.
            int actualRows = length / this.columns;
            if (length % this.columns != 0)
                actualRows++;
            // A symbol has at least 3 rows.
            if (actualRows < 3)
                actualRows = 3;

            if (actualRows > 90)
                actualRows = -1;

            return actualRows;
        }

        /// <summary>
        /// Calculates the number of columns of the barcode.
        /// </summary>
        /// <param name="codewords">The sequence of barcode group words.</param>
        /// <returns>Number of barcode columns.</returns>
        protected internal override int ComputeActualColumns(short[] codewords) {
            if (this.columns != 0)
                return this.columns;

            int eccLength = 2 << (int)this.errorCorrectionLevel;

            if (codewords == null)
                codewords = this.GetCompactedData();

            int dataLength = (codewords != null) ? codewords.Length : 0;
            int length = 1 + dataLength + eccLength;

            int actualColumns = length / this.rows;
            if (length % this.rows != 0)
                actualColumns++;

            if (actualColumns > 30)
                actualColumns = -1;

            return actualColumns;
        }

        /// <summary>
        /// Gets the number of error correction codewords.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <returns>Number of error correction barcode group words.</returns>
        protected internal override int GetEccCount(short[] dataCodewords) {
            return 2 << (int)this.errorCorrectionLevel;
        }

        /// <summary>
        /// Returns error correction coefficients of the barcode.
        /// </summary>
        /// <param name="dataCodewords">The sequence of barcode group words.</param>
        /// <returns>Coefficients of error correction polynomial.</returns>
        protected internal override int[] GetErrorCorrectionCoefficients(short[] dataCodewords) {
            return errorCorrectionLevels[(int)this.errorCorrectionLevel];
        }

        /// <summary>
        /// Each row indicator mixes the row group with one grid fact chosen by the row's cluster:
        /// row count, level with row count, or column count.
        /// </summary>
        private int GetLeftRowIndicator(int row, int rowCount, int columnCount, int level, int cluster) {
            int result = 0;

            if (cluster == 0)
                result = 30 * (row / 3) + (rowCount - 1) / 3;

            if (cluster == 1)
                result = 30 * (row / 3) + level * 3 + (rowCount - 1) % 3;

            if (cluster == 2)
                result = 30 * (row / 3) + columnCount - 1;

            return result;
        }

        private int GetRightRowIndicator(int row, int rowCount, int columnCount, int level, int cluster) {
            int result = 0;

            if (cluster == 0)
                result = 30 * (row / 3) + columnCount - 1;

            if (cluster == 1)
                result = 30 * (row / 3) + (rowCount - 1) / 3;

            if (cluster == 2)
                result = 30 * (row / 3) + level * 3 + (rowCount - 1) % 3;

            return result;
        }

        /// <summary>
        /// Renders the barcode.
        /// </summary>
        protected internal override void Render() {
            short[] dataCodewords = this.GetCompactedData();

            if (!this.ValidateBarcode(dataCodewords, this.includesLengthSymbol))
                throw new BarcodeEncodingException("The data can not be encoded as a PDF 417 barcode.");

            int actualRows = this.ComputeActualRows(dataCodewords);
            int actualColumns = this.ComputeActualColumns(dataCodewords);
            // ZXing.Net encodes the symbol with these rows and columns, row by row.
            byte[][] rowRuns = BarcodeInternals.PDF417Encoder.Encode(this.GetData(), this.compactionMode, this.errorCorrectionLevel, actualRows, actualColumns);
            if (rowRuns == null)
                throw new BarcodeEncodingException("The data can not be encoded as a PDF 417 barcode.");

            double barWidth = this.xDimension;
            double barHeight = this.yDimension;

            // Rendering barcode background
            if (this.backColor != null)
                this.Canvas.FillBar(this.left, this.top, this.Width, this.Height, this.backColor);

            // The drawing starts after the left and top quiet zones, measured in X-dimension units.
            double left = this.left + this.leftQuietZone * barWidth;
            double top = this.top + this.topQuietZone * barWidth;

            for (int i = 0; i < rowRuns.Length; i++)
                this.RenderCodeword(left, top + i * barHeight, barWidth, barHeight, rowRuns[i], this.barColor);
        }
    }
}

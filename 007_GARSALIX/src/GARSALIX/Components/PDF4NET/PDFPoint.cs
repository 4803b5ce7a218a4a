namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a point in a two-dimensional plane.
    /// </summary>
    public class PDFPoint
    {
        double x;
        double y;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPoint"/> class.
        /// </summary>
        public PDFPoint()
        {
            x = 0.0;
            y = 0.0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPoint"/> class.
        /// </summary>
        /// <param name="point">The point to convert to <see cref="PDFPoint"/>.</param>
        public PDFPoint(System.Drawing.PointF point)
        {
            x = point.X;
            y = point.Y;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPoint"/> class.
        /// </summary>
        /// <param name="point">The point to convert to <see cref="PDFPoint"/>.</param>
        public PDFPoint(System.Drawing.Point point)
        {
            x = point.X;
            y = point.Y;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPoint"/> class.
        /// </summary>
        /// <param name="x">The abscissa.</param>
        /// <param name="y">The ordinate.</param>
        public PDFPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Gets or sets the abscissa.
        /// </summary>
        /// <value>The abscissa.</value>
        public double X
        {
            get { return x; }
            set { x = value; }
        }

        /// <summary>
        /// Gets or sets the ordinate.
        /// </summary>
        /// <value>The ordinate.</value>
        public double Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Converts the point to its equivalent string representation.
        /// </summary>
        /// <returns>The equivalent string representation of this point.</returns>
        public override string ToString()
        {
            // The invariant culture keeps the decimal separator a dot, and up to six decimals are
            // shown; (1.5, 2) prints as "(1.5, 2)".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.######}, {1:0.######})", new object[] { x, y });
        }
    }
}

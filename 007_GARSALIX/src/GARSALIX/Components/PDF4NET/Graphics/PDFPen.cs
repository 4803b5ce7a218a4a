/*
 * Holds stroke settings: color, width, line join, line cap and dash. Setting DashPattern also sets
 * DashStyle: a non-null array makes it Custom, while null makes it Solid and resets DashOffset to
 * 0. The copy constructor clones the color and the dash array, so the copy can change without
 * touching the source pen.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
    public sealed class PDFPen
    {
        private PDFColor color;
        private double width;
        private PDFLineJoin lineJoin;
        private PDFLineCap lineCap;
        private PDFDashStyle dashStyle;
        private double dashOffset;
        private double[] dashPattern;

        /// <summary>
        /// Defaults are miter join, flat cap, a solid dash style and offset 0; assigning null to
        /// DashPattern sets Solid and offset 0 again.
        /// </summary>
        public PDFPen(PDFColor color, double width)
        {
            Color = color;
            Width = width;
            LineJoin = PDFLineJoin.Miter;
            LineCap = PDFLineCap.Flat;
            DashStyle = PDFDashStyle.Solid;
            DashOffset = 0;
            DashPattern = null;
        }

        /// <summary>
        /// The default color is a PDFRgbColor whose three bytes are left at 0, with width 1.
        /// </summary>
        public PDFPen()
            : this(new PDFRgbColor(), 1)
        {
        }

        /// <summary>
        /// Fields are written directly, so the DashPattern setter does not run; the source's
        /// DashStyle and DashOffset are copied as they are.
        /// </summary>
        public PDFPen(PDFPen pen)
        {
            color = (PDFColor)pen.Color.Clone();
            width = pen.Width;
            lineJoin = pen.LineJoin;
            lineCap = pen.LineCap;
            if (pen.DashPattern != null)
            {
                dashPattern = (double[])pen.DashPattern.Clone();
            }
            dashOffset = pen.DashOffset;
            dashStyle = pen.DashStyle;
        }

        public PDFPen(PDFColor color)
            : this(color, 1)
        {
        }

        public PDFColor Color
        {
            get { return color; }
            set { color = value; }
        }

        public double Width
        {
            get { return width; }
            set { width = value; }
        }

        public PDFLineJoin LineJoin
        {
            get { return lineJoin; }
            set { lineJoin = value; }
        }

        public PDFLineCap LineCap
        {
            get { return lineCap; }
            set { lineCap = value; }
        }

        /// <summary>
        /// Setting DashStyle directly leaves dashPattern unchanged.
        /// </summary>
        public PDFDashStyle DashStyle
        {
            get { return dashStyle; }
            set { dashStyle = value; }
        }

        public double DashOffset
        {
            get { return dashOffset; }
            set { dashOffset = value; }
        }

        public double[] DashPattern
        {
            get { return dashPattern; }
            set
            {
                // The array reference is stored, not copied, so later changes to the caller's
                // array change this pen's pattern.
                dashPattern = value;
                if (dashPattern != null)
                {
                    dashStyle = PDFDashStyle.Custom;
                }
                else
                {
                    dashStyle = PDFDashStyle.Solid;
                    dashOffset = 0;
                }
            }
        }
    }
}

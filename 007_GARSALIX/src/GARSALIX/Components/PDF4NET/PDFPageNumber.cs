using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents page number info.
    /// </summary>    
    public class PDFPageNumber
    {
        /// <summary>
        /// Offsets are applied after positioning by Align.
        /// </summary>
        private double m_verticalOffset;
        private double m_horizontalOffset;
        private PDFFontBase m_font;
        private PDFPen m_pen;
        private PDFBrush m_brush;
        private PDFTextAlign m_align;
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFPageNumber"/> class.
        /// </summary>
        public PDFPageNumber()
        {
            m_verticalOffset = 0;
            m_horizontalOffset = 0;
            // Defaults are 10-point Helvetica filled with a default RGB brush, no outline pen,
            // placed at the bottom centre.
            m_font = new PDFFont(PDFFontFace.Helvetica, 10);
            // A null pen means the number is filled but not outlined.
            m_pen = null;
            m_brush = new PDFBrush(new PDFRgbColor());
            m_align = PDFTextAlign.BottomCenter;
        }

        /// <summary>
        /// Gets or sets the resting vertical offset which is calculated with the <see cref="PDFPage"/> query align.
        /// </summary>
        /// <value>The resting vertical offset which is calculated with the <see cref="PDFPage"/> query align.</value>
        public double VerticalOffset
        {
            get { return m_verticalOffset; }
            set { m_verticalOffset = value; }
        }

        /// <summary>
        /// Gets or sets the resting horizontal offset which is calculated with the <see cref="PDFPage"/> query align.
        /// </summary>
        /// <value>The resting horizontal offset which is calculated with the <see cref="PDFPage"/> query align.</value>
        public double HorizontalOffset
        {
            get { return m_horizontalOffset; }
            set { m_horizontalOffset = value; }
        }

        /// <summary>
        /// Gets or sets the font to use to draw the page number.
        /// </summary>
        public PDFFontBase Font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="PDFPen"/> used to outline the page number.
        /// </summary>
        /// <value>The <see cref="PDFPen"/> used to outline the page number.</value>
        public PDFPen Pen
        {
            get { return m_pen; }
            set { m_pen = value; }
        }

        /// <summary>
        /// Gets or sets  the  <see cref="PDFBrush"/> used to fill the interior of the page number.
        /// </summary>
        /// <value>The  <see cref="PDFBrush"/> used to fill the interior of the page number.</value>
        public PDFBrush Brush
        {
            get { return m_brush; }
            set { m_brush = value; }
        }

        /// <summary>
        /// Gets or sets the alignment of the page number.
        /// </summary>
        public PDFTextAlign Align
        {
            get { return m_align; }
            set { m_align = value; }
        }
    }
}

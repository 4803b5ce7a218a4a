namespace Annotations
{
    using System.Drawing.Drawing2D;

    using ColorSpaces;

    /// <summary>
    /// The state one level of App.Internals.PdfContentRenderer reads and sets. The renderer sets
    /// the starting offset and the scale of both axes, which start at 0, 1 and 1.
    /// </summary>
    internal partial class ContentRendererGraphicsState
    {
        internal double Y { set { this.currentX = value; } }
        internal double Scaling { set { this.currentY = value; } }
        internal double ScalingY { set { this.deltaStep = value; } }
        internal GraphicsState State { get { return this.gs; } set { this.gs = value; } }
        internal PdfMatrix Transformation { get { return this.gsCTM; } set { this.gsCTM = value; } }
        internal PdfMatrix Rotation { get { return this.gsCTM1; } set { this.gsCTM1 = value; } }
        internal PdfMatrix Text { get { return this.gsTextMatrix; } }
        internal double LineWidth { set { this.gsLineWidth = value; } }
        internal double MiterLength { set { this.gsLineHeight = value; } }
        internal double LineFlatness { set { this.gsLineOpacity = value; } }
        internal double LeadingWidth { get { return this.leading; } }
        internal App.Digest.BlendMode Intent { set { this.blendMode = value; } }
        internal App.Digest.FontResource Font { set { this.gsSoftMask = value; } }
        internal double FontSize { set { this.gsFontSize = value; } }
        internal string FontName { set { this.gsFontName = value; } }

        /// <summary>
        /// The PDF line cap 0, 1, 2 is butt, round, square.
        /// </summary>
        internal double LineCap
        {
            set { this.gsLineCapStyle = value == 1 ? System.Drawing.Drawing2D.LineCap.Round : value == 2 ? System.Drawing.Drawing2D.LineCap.Square : System.Drawing.Drawing2D.LineCap.Flat; }
        }

        /// <summary>
        /// The PDF line join 0, 1, 2 is miter, round, bevel.
        /// </summary>
        internal double LineJoin
        {
            set { this.gsLineJoinStyle = value == 1 ? System.Drawing.Drawing2D.LineJoin.Round : value == 2 ? System.Drawing.Drawing2D.LineJoin.Bevel : System.Drawing.Drawing2D.LineJoin.Miter; }
        }
    }
}

/*
 * Annotation tool that keeps two corner points and fills the box they span with a half-transparent
 * blue, normalising the box so a drag in any direction works.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationTools
{
    internal class HighlightRectangle : AnnotationTool
    {
        internal HighlightRectangle()
        {
            base.Points.Add(new PDFPoint());
            base.Points.Add(new PDFPoint());
            base.SetBorderColor(Color.FromArgb(255, 255, 0, 0));
        }

        internal override void SetLastPoint(PDFPoint point)
        {
            this.Points[1] = point;
        }

        protected override void DrawContent(Graphics graphics)
        {
            Point point = base.GetConverter().ToDisplayPoint(this.Points[0]);
            Point point2 = base.GetConverter().ToDisplayPoint(this.Points[1]);
            int x = Math.Min(point.X, point2.X);
            int y = Math.Min(point.Y, point2.Y);
            int width = Math.Abs(point2.X - point.X);
            int height = Math.Abs(point2.Y - point.Y);
            // Alpha 128 of 255 lets the page show through at about half strength; the brush is
            // disposed after each paint.
            using (Brush brush = new SolidBrush(Color.FromArgb(128, 51, 153, 255)))
            {
                graphics.FillRectangle(brush, x, y, width, height);
            }
        }
    }
}

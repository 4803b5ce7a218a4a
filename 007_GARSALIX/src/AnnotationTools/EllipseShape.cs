/*
 * Annotation tool that keeps two corner points and paints an ellipse inside the box they span. It
 * outlines the ellipse in light gray with a 1-pixel pen, then fills a box inset by 3 pixels on
 * each side.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationTools
{
    internal class EllipseShape : AnnotationTool
    {
        internal EllipseShape()
        {
            // Points[0] is the anchor and Points[1] is the corner that SetLastPoint moves.
            base.Points.Add(new PDFPoint());
            base.Points.Add(new PDFPoint());
            base.SetBorderColor(Color.FromArgb(255, 0, 0, 0));
        }

        internal override void SetLastPoint(PDFPoint point)
        {
            this.Points[1] = point;
        }

        protected override void DrawContent(Graphics graphics)
        {
            Point point = base.GetConverter().ToDisplayPoint(this.Points[0]);
            Point point2 = base.GetConverter().ToDisplayPoint(this.Points[1]);
            // Min and Abs make the box valid whichever way the user drags; e.g. (50,40) to (10,20)
            // gives x 10, y 20, width 40, height 20.
            int x = Math.Min(point.X, point2.X);
            int y = Math.Min(point.Y, point2.Y);
            int width = Math.Abs(point2.X - point.X);
            int height = Math.Abs(point2.Y - point.Y);
            // A zero width or height, as when both points coincide, draws nothing.
            if (width > 0 && height > 0)
            {
                using (Pen pen = new Pen(Color.LightGray, 1f))
                {
                    graphics.DrawEllipse(pen, x, y, width, height);
                }
                graphics.FillEllipse(System.Drawing.Brushes.LightGray, x + 3, y + 3, width - 6, height - 6);
            }
        }
    }
}

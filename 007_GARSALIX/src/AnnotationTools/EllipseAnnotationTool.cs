/*
 * Previews an ellipse annotation inscribed in the box spanned by two page points, filling it with
 * the interior color and outlining it with the border color and width.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnnotationTools
{
    internal class EllipseAnnotationTool : AnnotationTool
    {
        internal EllipseAnnotationTool()
        {
            // Slot 0 is the start point and slot 1 is the moving corner that SetLastPoint
            // overwrites. The border defaults to opaque red, and Create may replace it.
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.SetBorderColor(Color.FromArgb(0xFF, 0xFF, 0x00, 0x00));
        }
        //-----------------------------------
        internal override void SetLastPoint(GARSALIX.Components.PDFView4NET.PDFPoint point)
        {
            base.Points[1] = point;
        }
        //-----------------------------------
        protected override void DrawContent(Graphics graphics)
        {
            Point pt1 = base.GetConverter().ToDisplayPoint(base.Points[0]);
            Point pt2 = base.GetConverter().ToDisplayPoint(base.Points[1]);
            // Min and Abs let the user drag in any direction: corners (40, 10) and (10, 60) give a
            // box at (10, 10) sized 30 by 50.
            int start_x = Math.Min(pt1.X, pt2.X);
            int start_y = Math.Min(pt1.Y, pt2.Y);
            int width = Math.Abs(pt2.X - pt1.X);
            int height = Math.Abs(pt2.Y - pt1.Y);

            // Each part is drawn only when its color is set, so Color.Empty turns off the fill or
            // the outline separately. The fill goes first so the outline stays on top of it.
            if (!base.InteriorColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(base.InteriorColor))
                {
                    graphics.FillEllipse(brush, start_x, start_y, width, height);
                }
            }

            if (!base.GetBorderColor().IsEmpty)
            {
                using (Pen pen = new Pen(base.GetBorderColor(), (float)base.GetBorderWidth()))
                {
                    graphics.DrawEllipse(pen, start_x, start_y, width, height);
                }
            }
        }
        //-----------------------------------
    }
}

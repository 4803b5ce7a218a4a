/*
 * Previews a highlight as a filled rectangle between the start point in slot 0 and the moving
 * corner in slot 1, with no outline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnnotationTools
{
    internal class HighlightAnnotationTool : AnnotationTool
    {
        internal HighlightAnnotationTool()
        {
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            // Alpha 0x80 makes the default fill half transparent, so the page stays visible under
            // it; Create replaces this with the page view's highlight color.
            base.InteriorColor = Color.FromArgb(0x80, 0xFF, 0xFF, 0x00);
        }
        //-------------------
        internal override void SetLastPoint(GARSALIX.Components.PDFView4NET.PDFPoint point)
        {
            base.Points[1] = point;
        }
        //-------------------
        protected override void DrawContent(Graphics graphics)
        {
            Point pt1 = base.GetConverter().ToDisplayPoint(base.Points[0]);
            Point pt2 = base.GetConverter().ToDisplayPoint(base.Points[1]);
            // The rectangle is normalized like the other two-point tools, so dragging up or left
            // still gives a positive width and height.
            int start_x = Math.Min(pt1.X, pt2.X);
            int start_y = Math.Min(pt1.Y, pt2.Y);
            int width = Math.Abs(pt2.X - pt1.X);
            int height = Math.Abs(pt2.Y - pt1.Y);

            // An empty interior color draws nothing at all.
            if (!base.InteriorColor.IsEmpty)
            {
                using (Brush brush = new SolidBrush(base.InteriorColor))
                {
                    graphics.FillRectangle(brush, start_x, start_y, width, height);
                }
            }
        }
        //-------------------
    }
}

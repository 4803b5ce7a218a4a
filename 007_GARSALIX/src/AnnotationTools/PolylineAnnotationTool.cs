/*
 * Collects a growing list of page points and previews them as connected line segments in the
 * border color.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnnotationTools
{
    internal class PolylineAnnotationTool : AnnotationTool
    {
        internal PolylineAnnotationTool()
        {
            // Only slot 0 exists at first; SetStartPoint overwrites it, and every later point is
            // appended.
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.SetBorderColor(Color.FromArgb(0xFF, 0xFF, 0x00, 0x00));
        }
        //-------------------
        internal override void SetLastPoint(GARSALIX.Components.PDFView4NET.PDFPoint point)
        {
            int count = base.Points.Count;
            // Skips a point equal to the last one, so repeated events at one spot add no
            // zero-length segments: after A, the calls A, B, B leave the list as A, B.
            if (count == 0 || (point.X != base.Points[count - 1].X || point.Y != base.Points[count - 1].Y))
                base.Points.Add(point);
        }
        //-------------------
        protected override void DrawContent(Graphics graphics)
        {
            Point[] points = new Point[base.Points.Count];
            for (int index = 0; index < points.Length; ++index)
                points[index] = base.GetConverter().ToDisplayPoint(base.Points[index]);

            // DrawLines needs at least two points, so a lone start point draws nothing.
            if (!base.GetBorderColor().IsEmpty && points.Length > 1)
            {
                using (Pen pen = new Pen(base.GetBorderColor(), 1.0f))
                {
                    graphics.DrawLines(pen, points);
                }
            }
        }
        //-------------------
    }
}

/*
 * Previews a straight line annotation from the start point in slot 0 to the moving end point in
 * slot 1, both converted to display pixels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AnnotationTools
{
    internal class LineAnnotationTool : AnnotationTool
    {
        internal LineAnnotationTool()
        {
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.SetBorderColor(Color.FromArgb(0xFF, 0xFF, 0x00, 0x00));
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

            // Only the border color is used. The pen width is always 1.0, so the tool's border
            // width has no effect here, and an empty color hides the line.
            if (!base.GetBorderColor().IsEmpty)
            {
                using (Pen pen = new Pen(base.GetBorderColor(), 1.0f))
                {
                    graphics.DrawLine(pen, pt1, pt2);
                }
            }
        }
        //-------------------
    }
}

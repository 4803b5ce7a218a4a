/*
 * Draws an outline box between two page points and fills a fixed vector shape scaled to fit that
 * box exactly. The start point lives in slot 0 and the moving corner in slot 1. Both slots exist
 * from construction, so drawing never indexes past the list.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace AnnotationTools
{
    internal class CheckBoxFieldTool : AnnotationTool
    {
        internal CheckBoxFieldTool()
        {
            // Two placeholder points fill slots 0 and 1, so SetStartPoint and SetLastPoint can
            // overwrite them by index.
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.Points.Add(new GARSALIX.Components.PDFView4NET.PDFPoint());
            base.SetBorderColor(Color.FromArgb(0xFF, 0x00, 0x00, 0x00));
        }
        //--------------------------------
        internal override void SetLastPoint(GARSALIX.Components.PDFView4NET.PDFPoint point)
        {
            base.Points[1] = point;
        }
        //--------------------------------
        protected override void DrawContent(Graphics graphics)
        {
            Point pt1 = base.GetConverter().ToDisplayPoint(base.Points[0]);
            Point pt2 = base.GetConverter().ToDisplayPoint(base.Points[1]);
            // Normalizes the corners so dragging works in any direction: for display points (50,
            // 80) and (20, 30) the box starts at (20, 30) and is 30 wide and 50 high.
            int start_x = Math.Min(pt1.X, pt2.X);
            int start_y = Math.Min(pt1.Y, pt2.Y);
            int width = Math.Abs(pt2.X - pt1.X);
            int height = Math.Abs(pt2.Y - pt1.Y);
            // A zero width or height skips all drawing, which also keeps the scale factors below
            // from being zero.
            if (width > 0 && height > 0)
            {
                using (Pen pen = new Pen(Color.LightGray, 1.0f))
                {
                    graphics.DrawRectangle(pen, start_x, start_y, width, height);
                }
                // Prepend makes this move apply to points after the scale and shift set below, so
                // the shape is placed at the box corner.
                graphics.TranslateTransform(start_x, start_y, MatrixOrder.Prepend);
                // The divisors match the path's extent. Its X runs from 1.3007812 to 13.130859,
                // about 11.83 units, and its Y runs from 1.4000387 to 12.82582, about 11.426
                // units, so the scaled shape spans the box exactly.
                graphics.ScaleTransform(width / 11.83f, height / 11.426f);
                // Moves the path's smallest X and Y to the origin before scaling, so the shape's
                // top-left lands on the box corner.
                graphics.TranslateTransform(-1.3007812f, -1.4000387f);
                using (GraphicsPath gdrPath = new GraphicsPath())
                {
                    // Each segment starts where the previous one ended, and the last curve ends
                    // back at this first point, forming one closed outline that is filled below.
                    gdrPath.AddLine(12.867188f, 1.4000387f, 13.130859f, 1.85707f);
                    gdrPath.AddBezier(13.130859f, 1.85707f, 11.414063f, 3.0699606f, 9.823242f, 4.605117f, 8.358398f, 6.4625387f);
                    gdrPath.AddBezier(8.358398f, 6.4625387f, 6.8935547f, 8.319961f, 5.8359375f, 10.139297f, 5.185547f, 11.920547f);
                    gdrPath.AddLine(5.185547f, 11.920547f, 4.798828f, 12.175429f);
                    gdrPath.AddBezier(4.798828f, 12.175429f, 4.4648438f, 12.392226f, 4.1777344f, 12.609023f, 3.9375f, 12.82582f);
                    gdrPath.AddBezier(3.9375f, 12.82582f, 3.8964844f, 12.614882f, 3.7822266f, 12.275039f, 3.5947266f, 11.806289f);
                    gdrPath.AddLine(3.5947266f, 11.806289f, 3.3925781f, 11.305312f);
                    gdrPath.AddBezier(3.3925781f, 11.305312f, 2.953125f, 10.221328f, 2.5825195f, 9.464004f, 2.2807617f, 9.0333395f);
                    gdrPath.AddBezier(2.2807617f, 9.0333395f, 1.9790039f, 8.602675f, 1.6523438f, 8.369765f, 1.3007812f, 8.334609f);
                    gdrPath.AddBezier(1.3007812f, 8.334609f, 1.7753906f, 7.9010153f, 2.1884766f, 7.6842184f, 2.540039f, 7.6842184f);
                    gdrPath.AddBezier(2.540039f, 7.6842184f, 3.0263672f, 7.6842184f, 3.5595703f, 8.337539f, 4.1396484f, 9.644179f);
                    gdrPath.AddLine(4.1396484f, 9.644179f, 4.4560547f, 10.347304f);
                    gdrPath.AddBezier(4.4560547f, 10.347304f, 5.493164f, 8.489882f, 6.7456055f, 6.778945f, 8.213379f, 5.214492f);
                    gdrPath.AddBezier(8.213379f, 5.214492f, 9.681152f, 3.6500387f, 11.232422f, 2.3785543f, 12.867188f, 1.4000387f);
                    graphics.FillPath(System.Drawing.Brushes.LightGray, gdrPath);
                }
            }
        }
        //--------------------------------
    }
}

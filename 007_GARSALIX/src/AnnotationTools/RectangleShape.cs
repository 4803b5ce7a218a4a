/*
 * Annotation tool that keeps two corner points and draws the box they span. It fills the box with
 * InteriorColor when that is not empty, then outlines it with the border color and width when that
 * is not empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationTools
{
    internal class RectangleShape : AnnotationTool
    {
        internal RectangleShape()
        {
            base.Points.Add(new PDFPoint());
            base.Points.Add(new PDFPoint());
            this.SetBorderColor(Color.FromArgb(255, 255, 0, 0));
        }

        internal override void SetLastPoint(PDFPoint point)
        {
            this.Points[1] = point;
        }

        protected override void DrawContent(Graphics graphics)
        {
            Point point = base.GetConverter().ToDisplayPoint(this.Points[0]);
            Point point2 = base.GetConverter().ToDisplayPoint(this.Points[1]);
            // Min and Abs normalise the box so a drag from any corner works.
            int x = Math.Min(point.X, point2.X);
            int y = Math.Min(point.Y, point2.Y);
            int width = Math.Abs(point2.X - point.X);
            int height = Math.Abs(point2.Y - point.Y);
            if (!this.InteriorColor.IsEmpty)
            {
                using (SolidBrush solidBrush = new SolidBrush(this.InteriorColor))
                {
                    graphics.FillRectangle(solidBrush, x, y, width, height);
                }
            }
            // The border is drawn after the fill so the outline stays on top.
            if (!this.GetBorderColor().IsEmpty)
            {
                using (Pen pen = new Pen(this.GetBorderColor(), (float)this.GetBorderWidth()))
                {
                    graphics.DrawRectangle(pen, x, y, width, height);
                }
            }
        }
    }
}

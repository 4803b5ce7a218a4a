/*
 * Annotation tool that draws a dimension line between two points. Leader lines run perpendicular
 * from both points, and an arrowed line runs parallel to the segment at a fixed offset. A rotated
 * label shows the distance, converted by AppearanceBuilder.ConvertPointToUnit with the string set
 * through set_ScaleAndUnit. Lengths given in points become pixels through DpiX and Zoom, and the
 * endpoints are ordered left to right so the text never reads upside down. Nothing is drawn when
 * the border color is empty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationTools
{
    internal class MeasureArrow : AnnotationTool
    {
        /// <summary>
        /// Scale and unit text handed to ConvertPointToUnit; it stays null until set_ScaleAndUnit
        /// is called.
        /// </summary>
        private string scaleAndUnit;

        internal MeasureArrow()
        {
            base.Points.Add(new PDFPoint());
            base.Points.Add(new PDFPoint());
            this.SetBorderColor(Color.FromArgb(255, 255, 0, 0));
        }

        public void set_ScaleAndUnit(string value)
        {
            this.scaleAndUnit = value;
        }

        internal override void SetLastPoint(PDFPoint point)
        {
            this.Points[1] = point;
        }

        protected override void DrawContent(Graphics graphics)
        {
            Point startPoint = base.GetConverter().ToDisplayPoint(this.Points[0]);
            Point endPoint = base.GetConverter().ToDisplayPoint(this.Points[1]);
            if (!base.GetBorderColor().IsEmpty)
            {
                // The distance comes from the stored PDF points, not the display points, so it
                // does not change with zoom or DPI.
                double distance = Math.Sqrt((double)((this.Points[0].X - this.Points[1].X) * (this.Points[0].X - this.Points[1].X) + (this.Points[0].Y - this.Points[1].Y) * (this.Points[0].Y - this.Points[1].Y)));
                float leaderLength = 50f;
                // Points to pixels is length times DpiX times Zoom over 72; e.g. 50 at 96 DPI and
                // zoom 1 gives about 66.7 pixels, and 20 gives about 26.7.
                float leaderOffset = (float)((double)leaderLength * (double)graphics.DpiX * this.Zoom / 72.0);
                float lineOffsetLength = 20f;
                float lineOffset = (float)((double)lineOffsetLength * (double)graphics.DpiX * this.Zoom / 72.0);
                float arrowLength = 20f;
                float arrowSize = (float)((double)arrowLength * (double)graphics.DpiX * this.Zoom / 72.0);
                Point swap;
                // Putting the leftmost point first keeps the angle between -90 and 90 degrees, so
                // arrows and label come out upright; only the display points are swapped.
                if (startPoint.X > endPoint.X)
                {
                    swap = startPoint;
                    startPoint = endPoint;
                    endPoint = swap;
                }
                // Y is negated because screen Y grows downward, so the angle is measured
                // counter-clockwise as seen; a horizontal line gives 0.
                double angle = Math.Atan2((double)(startPoint.Y - endPoint.Y), (double)(endPoint.X - startPoint.X));
                // Subtracting (sin, cos) times an offset moves a point perpendicular to the line;
                // at angle 0 it moves straight up by the offset.
                float startLeaderX = (float)startPoint.X - leaderOffset * (float)Math.Sin(angle);
                float startLeaderY = (float)startPoint.Y - leaderOffset * (float)Math.Cos(angle);
                float endLeaderX = (float)endPoint.X - leaderOffset * (float)Math.Sin(angle);
                float endLeaderY = (float)endPoint.Y - leaderOffset * (float)Math.Cos(angle);
                float lineStartX = (float)startPoint.X - lineOffset * (float)Math.Sin(angle);
                float lineStartY = (float)startPoint.Y - lineOffset * (float)Math.Cos(angle);
                float lineEndX = (float)endPoint.X - lineOffset * (float)Math.Sin(angle);
                float lineEndY = (float)endPoint.Y - lineOffset * (float)Math.Cos(angle);
                // Pixel length of the dimension line; it equals the distance between the two
                // display points, since both ends move by the same offset.
                float lineLength = (float)Math.Sqrt((double)((lineStartX - lineEndX) * (lineStartX - lineEndX) + (lineStartY - lineEndY) * (lineStartY - lineEndY)));
                float lineLengthPoints = (float)((double)lineLength * 72.0 / ((double)graphics.DpiX * this.Zoom));
                float startBaseX;
                float startBaseY;
                float endBaseX;
                float endBaseY;
                float startTipX = lineStartX;
                float startTipY = lineStartY;
                float endTipX = lineEndX;
                float endTipY = lineEndY;
                bool arrowsOutside = false;
                // Arrows sit inside the line, pointing outward, only when the line is longer than
                // three arrow lengths, 60 points; shorter lines get the arrows outside, pointing
                // back in.
                if ((double)lineLengthPoints > (double)(3f * arrowLength))
                {
                    startBaseX = startTipX + arrowSize * (float)Math.Cos(angle);
                    startBaseY = startTipY - arrowSize * (float)Math.Sin(angle);
                    endBaseX = endTipX - arrowSize * (float)Math.Cos(angle);
                    endBaseY = endTipY + arrowSize * (float)Math.Sin(angle);
                }
                else
                {
                    startBaseX = startTipX - arrowSize * (float)Math.Cos(angle);
                    startBaseY = startTipY + arrowSize * (float)Math.Sin(angle);
                    endBaseX = endTipX + arrowSize * (float)Math.Cos(angle);
                    endBaseY = endTipY - arrowSize * (float)Math.Sin(angle);
                    arrowsOutside = true;
                }
                // Each wing sits half an arrow size to either side of the base, perpendicular to
                // the line, giving a triangle as wide as it is long.
                float startWing1X = startBaseX - arrowSize / 2f * (float)Math.Sin(angle);
                float startWing1Y = startBaseY - arrowSize / 2f * (float)Math.Cos(angle);
                float startWing2X = startBaseX + arrowSize / 2f * (float)Math.Sin(angle);
                float startWing2Y = startBaseY + arrowSize / 2f * (float)Math.Cos(angle);
                float endWing1X = endBaseX - arrowSize / 2f * (float)Math.Sin(angle);
                float endWing1Y = endBaseY - arrowSize / 2f * (float)Math.Cos(angle);
                float endWing2X = endBaseX + arrowSize / 2f * (float)Math.Sin(angle);
                float endWing2Y = endBaseY + arrowSize / 2f * (float)Math.Cos(angle);
                // Pen width scales with zoom so the line keeps its weight relative to the page.
                using (Pen pen = new Pen(base.GetBorderColor(), 1f * (float)base.Zoom))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.DrawLine(pen, lineStartX, lineStartY, lineEndX, lineEndY);
                    // Leaders run the full 50-point offset, past the 20-point dimension line.
                    graphics.DrawLine(pen, (float)startPoint.X, (float)startPoint.Y, startLeaderX, startLeaderY);
                    graphics.DrawLine(pen, (float)endPoint.X, (float)endPoint.Y, endLeaderX, endLeaderY);
                    using (SolidBrush solidBrush = new SolidBrush(base.GetBorderColor()))
                    {
                        graphics.FillPolygon((Brush)solidBrush, new PointF[]
                        {
                            new PointF(startTipX, startTipY),
                            new PointF(startWing1X, startWing1Y),
                            new PointF(startWing2X, startWing2Y)
                        });
                        graphics.FillPolygon((Brush)solidBrush, new PointF[]
                        {
                            new PointF(endTipX, endTipY),
                            new PointF(endWing1X, endWing1Y),
                            new PointF(endWing2X, endWing2Y)
                        });
                    }
                }
                Font font = new Font("Arial", 10f, FontStyle.Regular);
                string unit;
                // ConvertPointToUnit returns the converted value and the unit text. The label
                // shows up to three decimals in invariant culture, e.g. 12.34567 becomes 12.346.
                distance = ViewerRendering.AppearanceBuilder.ConvertPointToUnit(this.scaleAndUnit, distance, out unit);
                string label = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###} {1}", new object[]
                {
                    distance,
                    unit
                });
                SizeF labelSize = graphics.MeasureString(label, font);
                float x;
                float y;
                // The label is centred on the line when it fits between the two arrows. Otherwise
                // it goes beyond the start tip, one pixel away, or one arrow size away when the
                // arrows are drawn outside.
                if ((double)lineLength - 2.0 * (double)arrowSize > (double)labelSize.Width)
                {
                    float centerOffset = (lineLength - labelSize.Width) / 2f;
                    float centerX = startTipX + centerOffset * (float)Math.Cos(angle);
                    float centerY = startTipY - centerOffset * (float)Math.Sin(angle);
                    // Moving the origin up by half the label height centres the text box across
                    // the line, so the white fill hides the line behind the text.
                    x = centerX - labelSize.Height / 2f * (float)Math.Sin(angle);
                    y = centerY - labelSize.Height / 2f * (float)Math.Cos(angle);
                }
                else
                {
                    float outsideOffset = labelSize.Width + ((!arrowsOutside) ? 1f : arrowSize);
                    float outsideX = startTipX - outsideOffset * (float)Math.Cos(angle);
                    float outsideY = startTipY + outsideOffset * (float)Math.Sin(angle);
                    x = outsideX - labelSize.Height / 2f * (float)Math.Sin(angle);
                    y = outsideY - labelSize.Height / 2f * (float)Math.Cos(angle);
                }
                // Save and Restore keep the translate and rotate to the label alone, not to later
                // drawing on this Graphics. The rotation is -angle in degrees because GDI+ turns
                // clockwise.
                GraphicsState gstate = graphics.Save();
                graphics.TranslateTransform(x, y, MatrixOrder.Prepend);
                graphics.RotateTransform((float)(-angle * 180.0 / 3.1415926535897931), MatrixOrder.Prepend);
                graphics.FillRectangle(System.Drawing.Brushes.White, 0f, 0f, labelSize.Width, labelSize.Height);
                graphics.DrawString(label, font, System.Drawing.Brushes.Red, 0f, 0f);
                graphics.Restore(gstate);
                font.Dispose();
            }
        }
    }
}

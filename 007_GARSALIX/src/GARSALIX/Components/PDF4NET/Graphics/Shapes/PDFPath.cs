/*
 * Records path operators into an in-memory stream, writing each call through static ColorSpaceInfo
 * helpers in call order. The stream and a bounds rectangle are exposed internally. No method of
 * this class changes the bounds after construction.
 */
using System;
using System.IO;
using App.Digest;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
    public class PDFPath
    {
        private MemoryStream stream;
        private DisplayRectangle bounds;

        public PDFPath()
        {
            stream = new MemoryStream();
            bounds = new DisplayRectangle();
        }

        internal MemoryStream Stream
        {
            get { return stream; }
        }

        internal DisplayRectangle Bounds
        {
            get { return bounds; }
        }

        public void MoveTo(double x, double y)
        {
            ColorSpaceInfo.MoveTo(stream, x, y);
        }

        public void LineTo(double x, double y)
        {
            ColorSpaceInfo.LineTo(stream, x, y);
        }

        /// <summary>
        /// Writes one line segment to each point and no initial move; an empty array writes
        /// nothing.
        /// </summary>
        public void PolyLineTo(PDFPoint[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points", "\"points\" can not be null.");
            }
            for (int i = 0; i < points.Length; i++)
            {
                ColorSpaceInfo.LineTo(stream, points[i].X, points[i].Y);
            }
        }

        /// <summary>
        /// Writes one move to the first point, lines to the rest, then a close. Three points give
        /// one move, two lines and one close. An empty array throws ArgumentNullException, just as
        /// null does.
        /// </summary>
        public void Polygon(PDFPoint[] points)
        {
            if (points == null || points.Length == 0)
            {
                throw new ArgumentNullException("points", "\"points\" can not be null or empty.");
            }
            ColorSpaceInfo.MoveTo(stream, points[0].X, points[0].Y);
            for (int i = 1; i < points.Length; i++)
            {
                ColorSpaceInfo.LineTo(stream, points[i].X, points[i].Y);
            }
            ColorSpaceInfo.ClosePath(stream);
        }

        /// <summary>
        /// Rectangle, RoundRectangle and Ellipse each pass a final argument of 0 to their
        /// ColorSpaceInfo helper.
        /// </summary>
        public void Rectangle(double left, double top, double width, double height)
        {
            ColorSpaceInfo.WriteRectangle(stream, left, top, width, height, 0);
        }

        public void RoundRectangle(double left, double top, double width, double height, double ellipseWidth, double ellipseHeight)
        {
            ColorSpaceInfo.WriteRoundRectangle(stream, left, top, width, height, ellipseWidth, ellipseHeight, 0);
        }

        public void BezierTo(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            ColorSpaceInfo.CurveTo(stream, x1, y1, x2, y2, x3, y3);
        }

        /// <summary>
        /// Points are read in groups of three: two control points, then the end point. The length
        /// must therefore be a multiple of three. With seven points, two curves are written, then
        /// points[7] is read and an IndexOutOfRangeException is thrown.
        /// </summary>
        public void PolyBezierTo(PDFPoint[] points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points", "\"points\" can not be null.");
            }
            for (int i = 0; i < points.Length; i += 3)
            {
                BezierTo(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y, points[i + 2].X, points[i + 2].Y);
            }
        }

        public void Ellipse(double left, double top, double width, double height)
        {
            ColorSpaceInfo.WriteEllipse(stream, left, top, width, height, 0);
        }

        /// <summary>
        /// Writes a close operator for the current subpath.
        /// </summary>
        public void CloseSubpath()
        {
            ColorSpaceInfo.ClosePath(stream);
        }
    }
}

using System;
using System.IO;
using App.Digest;
using Cloning;
using Content;
using CanvasGraphicsState = Content.CanvasGraphicsState;
using ByteGrids;
using Grouping;
using CanvasTextLayout;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Barcodes;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shadings;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.PDFFile;
using PDFBlendMode = GARSALIX.Components.PDFView4NET.Graphics.PDFBlendMode;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Class that encapsulates all the methods required for drawing graphics and text onto PDF.
	/// </summary>
	public class PDFBasicCanvas
	{
        #region Fields
        protected PDFGraphicsContainer  graphicsContainer;
		/// <summary>
		/// Byte offset in the content stream where the coordinate-system setup prefix ends.
		/// Everything before it is rewritten whenever BoundingRectangle is set. Everything after it
		/// is drawn content and must survive the rewrite.
		/// </summary>
		protected long                  coordinateSystemAdjustMarker  = 0;
		protected double[]              boundingRectangle             = null;
        private PDFCosObject            rawStream;
        /// <summary>
        /// The bottom entry of this stack is never popped. ResetClipRegion and RestoreGraphicState
        /// both require more than one entry, so ActiveCanvasState always has a state to return.
        /// </summary>
        private System.Collections.Generic.Stack<CanvasGraphicsState> canvasStateStack;
        #endregion Fields

        #region Internal Methods
        internal PDFBasicCanvas(PDFGraphicsContainer graphicsContainer) {
            this.graphicsContainer  = graphicsContainer;
            this.canvasStateStack   = new System.Collections.Generic.Stack<CanvasGraphicsState>();
            this.canvasStateStack.Push(new CanvasGraphicsState());
            this.rawStream          = new PDFCosObject();
            this.rawStream.InternalStream = new MemoryStream();
        }

        /// <summary>
        /// Setting the rectangle rebuilds the stream as a fresh setup prefix followed by the
        /// content that came after the old prefix. Example: marker 40 and stream length 100 keep
        /// the 60 content bytes, and the marker moves to the end of the new prefix.
        /// </summary>
        internal virtual double[] BoundingRectangle {
            get { return this.boundingRectangle; }
            set {
                this.boundingRectangle = value;
                byte[] buffer = null;
                if(this.RawStream.InternalStream != null) {
                    // Reading starts at the old marker so the previous setup prefix is dropped and
                    // not duplicated.
                    this.RawStream.InternalStream.Position = this.coordinateSystemAdjustMarker;
                    buffer = new byte[this.RawStream.InternalStream.Length - this.coordinateSystemAdjustMarker];
                    this.RawStream.InternalStream.Read(buffer, 0, buffer.Length);
                    // The old stream is closed only after its content has been copied into the
                    // buffer.
                    this.RawStream.InternalStream.Close();
                }
                this.RawStream.InternalStream = new MemoryStream();
				ColorSpaceInfo.WriteCoordinateSystemSetup(
                    this.RawStream.InternalStream,
                    this.boundingRectangle[0], this.boundingRectangle[1],
                    this.boundingRectangle[2], this.boundingRectangle[3],
                    0
                );
                // The marker must be taken before the buffer is appended, so it points just past
                // the setup prefix.
                this.coordinateSystemAdjustMarker = this.RawStream.InternalStream.Position;
                // A null buffer means there was no stream before, so only the setup prefix is
                // written.
                if(buffer != null) {
                    this.RawStream.InternalStream.Write(buffer, 0, buffer.Length);
                }
                buffer = null;
            }
        }
        internal PDFCosObject RawStream {
            get { return this.rawStream; }
            set {
                this.rawStream = value;
                if(this.rawStream != null) {
                    // Assigning a stream carries over its /BBox, if it has one, so
                    // boundingRectangle follows the new stream. Without a /BBox the previous
                    // rectangle stays.
                    PDFArray rectangle = this.rawStream.Dictionary["/BBox"] as PDFArray;
                    if(rectangle != null) {
                        this.boundingRectangle = rectangle.ToDoubleArray();
                    }
                }
            }
        }
        internal CanvasGraphicsState ActiveCanvasState {
            get { return this.canvasStateStack.Peek(); }
        }        

        /// <summary>
        /// This puts the stream back to empty and unfiltered, with the marker at zero and a single
        /// default state. /Filter is removed because the new stream holds raw, uncompressed
        /// operators.
        /// </summary>
        internal void ResetContentStream() {
            this.rawStream.Dictionary.RemoveItem("/Filter");
            if(this.rawStream.InternalStream != null) {
                this.rawStream.InternalStream.Close();
                this.rawStream.InternalStream = null;
            }
            this.rawStream.InternalStream = new MemoryStream();
            // With the marker at zero, the next BoundingRectangle assignment treats the whole
            // stream as content.
            this.coordinateSystemAdjustMarker = 0;
            this.canvasStateStack.Clear();
            this.canvasStateStack.Push(new CanvasGraphicsState());
        }
        #endregion Internal Methods

        #region Public Methods
        /// <summary>
		/// Draws a line.
		/// </summary>
		/// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
		/// <param name="x1">The x-coordinate of the first point.</param>
		/// <param name="y1">The y-coordinate of the first point.</param>
		/// <param name="x2">The x-coordinate of the second point.</param>
		/// <param name="y2">The y-coordinate of the second point.</param>
        public void DrawLine(PDFPen pen, double x1, double y1, double x2, double y2) {
            // A missing pen or pen colour is a silent no-op. Nothing is written, not even the
            // state change.
            if(pen != null && pen.Color != null) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                ColorSpaceInfo.WriteLine(this.RawStream.InternalStream, x1, y1, x2, y2);
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
        /// Draws a line.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
        /// <param name="pt1">A System.Drawing.PointF structure that represents the first point.</param>
        /// <param name="pt2">A System.Drawing.PointF structure that represents the second point.</param>
        public void DrawLine(PDFPen pen, System.Drawing.PointF pt1, System.Drawing.PointF pt2) {
            this.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }

        /// <summary>
        /// Draws a line.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
        /// <param name="pt1">A <see cref="PDFPoint"/> structure that represents the first point.</param>
        /// <param name="pt2">A <see cref="PDFPoint"/> structure that represents the second point.</param>
        public void DrawLine(PDFPen pen, PDFPoint pt1, PDFPoint pt2) {
            this.DrawLine(pen, pt1.X, pt1.Y, pt2.X, pt2.Y);
        }

        /// <summary>
        /// Draws a series of line segments that connect an array of points.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
        /// <param name="points">An array of System.Drawing.PointF structures that represent the points to connect.</param>
        public void DrawLines(PDFPen pen, System.Drawing.PointF[] points) {
            this.DrawLines(pen, points, 0, points.Length);
        }

        /// <summary>
        /// Draws a series of line segments that connect an array of points.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
        /// <param name="points">An array of System.Drawing.PointF structures that represent the points to connect.</param>
        /// <param name="index">The index of the first point to connect.</param>
        /// <param name="count">The number of points to connect.</param>
        public void DrawLines(PDFPen pen, System.Drawing.PointF[] points, int index, int count) {
            // Null or one-point input is silently ignored here, unlike the PDFPoint overload,
            // which throws on null.
            if(pen != null && pen.Color != null && points != null && points.Length >= 2) {
                if(index < 0) {
                    throw new ArgumentOutOfRangeException("index", "index cannot be less than zero.");
                }
                // Count is clamped to the end of the array. Example: length 5, index 3 and count
                // 10 draw points 3 and 4.
                if(index + count > points.Length) {
                    count = points.Length - index;
                }
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                // Index is used directly, so an index at or past the array length throws an
                // IndexOutOfRangeException here.
                ColorSpaceInfo.MoveTo(this.RawStream.InternalStream, points[index].X, points[index].Y);
                for(int i = index + 1; i < index + count; i++) {
                    ColorSpaceInfo.LineTo(this.RawStream.InternalStream, points[i].X, points[i].Y);
                }
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
		/// Draws a series of line segments that connect an array of points.
		/// </summary>
		/// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
		/// <param name="points">An array of <see cref="PDFPoint"/> structures that represent the points to connect.</param>
        public void DrawLines(PDFPen pen, PDFPoint[] points) {
            this.DrawLines(pen, points, 0, points.Length);
        }

        /// <summary>
		/// Draws a series of line segments that connect an array of points.
		/// </summary>
		/// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the line.</param>
		/// <param name="points">An array of <see cref="PDFPoint"/> structures that represent the points to connect.</param>
		/// <param name="index">The index of the first point to connect.</param>
		/// <param name="count">The number of points to connect.</param>
        public void DrawLines(PDFPen pen, PDFPoint[] points, int index, int count) {
            // A null array throws even when the pen would make the call a no-op.
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            if(pen != null && pen.Color != null && points.Length >= 2) {
                if(index < 0) {
                    throw new ArgumentOutOfRangeException("index", "index cannot be less than zero.");
                }
                if(index + count > points.Length) {
                    count = points.Length - index;
                }
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                ColorSpaceInfo.MoveTo(this.RawStream.InternalStream, points[index].X, points[index].Y);
                for(int i = index + 1; i < index + count; i++) {
                    ColorSpaceInfo.LineTo(this.RawStream.InternalStream, points[i].X, points[i].Y);
                }
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
		/// Draws a rectangle.
		/// </summary>
		/// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
		/// <param name="width">The width of the rectangle to draw.</param>
		/// <param name="height">The height of the rectangle to draw.</param>
        public void DrawRectangle(PDFPen pen, double left, double top, double width, double height) {
            this.DrawRectangle(pen, null, left, top, width, height, 0.0);
        }

        public void DrawRectangle(PDFPen pen, double left, double top, double width, double height, double orientation){
            this.DrawRectangle(pen, null, left, top, width, height, orientation);
        }

        /// <summary>
		/// Draws a rectangle.
		/// </summary>
		/// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
		/// <param name="rect">A System.Drawing.RectangleF structure that represents the rectangle to draw</param>
		public void DrawRectangle(PDFPen pen, System.Drawing.RectangleF rect) {
            this.DrawRectangle(pen, null, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        public void DrawRectangle(PDFPen pen, System.Drawing.RectangleF rect, double orientation) {
            this.DrawRectangle(pen, null, rect.Left, rect.Top, rect.Width, rect.Height, orientation);
        }

        /// <summary>
        /// Draws a filled rectangle.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        public void DrawRectangle(PDFBrush brush, double left, double top, double width, double height) {
            this.DrawRectangle(null, brush, left, top, width, height, 0.0);
        }

        public void DrawRectangle(PDFBrush brush, double left, double top, double width, double height, double orientation) {
            this.DrawRectangle(null, brush, left, top, width, height, orientation);
        }

        /// <summary>
        /// Draws a filled rectangle.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the rectangle to draw.</param>
        public void DrawRectangle(PDFBrush brush, System.Drawing.RectangleF rect) {
            this.DrawRectangle(null, brush, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        public void DrawRectangle(PDFBrush brush, System.Drawing.RectangleF rect, double orientation) {
            this.DrawRectangle(null, brush, rect.Left, rect.Top, rect.Width, rect.Height, orientation);
        }

        /// <summary>
        /// Draws a outlined and filled rectangle.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        public void DrawRectangle(PDFPen pen, PDFBrush brush, double left, double top, double width, double height) {
            this.DrawRectangle(pen, brush, left, top, width, height, 0.0);
        }

        /// <summary>
        /// Draws a outlined and filled rectangle.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the rectangle to draw.</param>
        public void DrawRectangle(PDFPen pen, PDFBrush brush, System.Drawing.RectangleF rect) {
            this.DrawRectangle(pen, brush, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        public void DrawRectangle(PDFPen pen, PDFBrush brush, System.Drawing.RectangleF rect, double orientation) {
            this.DrawRectangle(pen, brush, rect.Left, rect.Top, rect.Width, rect.Height, orientation);
        }

        public void DrawRectangle(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation) {
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
                // With bottom-to-top Y, the anchor corner is moved along the rotated height and
                // the angle is mirrored. Example: orientation 90 and height 10 give sin 1 and cos
                // 0, so left grows by 10, top is unchanged, and the angle becomes 270.
                if (this.ActiveCanvasState.YAxisDirection == PDFYAxisDirection.BottomToTop)
                {
                    // Need to adjust the angle considering the difference of
                    // coordinate systems. PDF coordinate system uses vertice as the origin which 
                    // corresponds to the top left point on the logical drawing surface that Windows Forms uses.
                    // Length of axis X and axis -Y are always strictly positive
                    // So if orientation is below 360, we need to transform the position 
                    // that x = x + sin(angle)*height, y = y - cos(angle)*height
                    // to make it consistent with the rotation method in Windows Form                       
                    double sinor = Math.Sin(Math.PI * orientation / 180);
                    double cosor = Math.Cos(Math.PI * orientation / 180);
                    top -= height * cosor;
                    left += height * sinor;
                    // Zero stays zero rather than becoming 360. Both describe the same rotation.
                    if (orientation!=0)
                        orientation = 360- orientation;
                }
                ColorSpaceInfo.WriteRectangle(this.RawStream.InternalStream, left, top, width, height, orientation);

                // The brush gets the transformed box before the paint operator is written. Fills
                // that depend on the shape's extent, such as gradients, are resolved against this
                // box.
                if(brush != null && brush.Color != null) {
                    double[] rectangle = this.graphicsContainer.TransformRectangle(left, top, width, height);
                    brush.Color.SetCoordinates(rectangle);
                }
                // Pen and brush together give one fill-and-stroke. The final else runs only when
                // the brush alone is usable, as the outer check guarantees.
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                }
            }
        }

        /// <summary>
        /// Draws a filled round rectangle.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        /// <param name="ellipseWidth">The width of the ellipse used to draw the rounded corners.</param>
        /// <param name="ellipseHeight">The height of the ellipse used to draw the rounded corners.</param>
        public void DrawRoundRectangle(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight) {
            this.DrawRoundRectangle(pen, brush, left, top, width, height, ellipseWidth, ellipseHeight, 0.0);
        }

        /// <summary>
        /// Draws a round rectangle.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        /// <param name="ellipseWidth">The width of the ellipse used to draw the rounded corners.</param>
        /// <param name="ellipseHeight">The height of the ellipse used to draw the rounded corners.</param>
        public void DrawRoundRectangle(PDFPen pen, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight) {
            this.DrawRoundRectangle(pen, null, left, top, width, height, ellipseWidth, ellipseHeight, 0.0);
        }

        public void DrawRoundRectangle(PDFPen pen, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight, double orientation) {
            this.DrawRoundRectangle(pen, null, left, top, width, height, ellipseWidth, ellipseHeight, orientation);
        }

        /// <summary>
        /// Draws a filled round rectangle.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        /// <param name="ellipseWidth">The width of the ellipse used to draw the rounded corners.</param>
        /// <param name="ellipseHeight">The height of the ellipse used to draw the rounded corners.</param>
        public void DrawRoundRectangle(PDFBrush brush, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight) {
            this.DrawRoundRectangle(null, brush, left, top, width, height, ellipseWidth, ellipseHeight, 0.0);
        }

        /// <summary>
        /// Draws a filled round rectangle.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the rectangle.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the rectangle to draw.</param>
        /// <param name="width">The width of the rectangle to draw.</param>
        /// <param name="height">The height of the rectangle to draw.</param>
        /// <param name="ellipseWidth">The width of the ellipse used to draw the rounded corners.</param>
        /// <param name="ellipseHeight">The height of the ellipse used to draw the rounded corners.</param>
        public void DrawRoundRectangle(PDFBrush brush, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight, double orientation) {
            this.DrawRoundRectangle(null, brush, left, top, width, height, ellipseWidth, ellipseHeight, orientation);
        }

        public void DrawRoundRectangle(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double ellipseWidth, double ellipseHeight, double orientation) {
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);

                ColorSpaceInfo.WriteRoundRectangle(
					this.RawStream.InternalStream, left, top, width, height, ellipseWidth, ellipseHeight, orientation
				);

                if(brush != null && brush.Color != null) {
                    double[] rectangle = this.graphicsContainer.TransformRectangle(left, top, width, height);
                    brush.Color.SetCoordinates(rectangle);
                }
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                }
            }
        }

        /// <summary>
        /// Draws a multiple polygon.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the multiple polygon.</param>
        /// <param name="points">Array of <see cref="PDFPoint"/> structures that define the polygons to draw.
        /// Polygons definition sequence is the outer most array.
        /// Each element of array represents the list of points that defines polygons's vertices.
        /// These arrays could intersect.</param>
        public void DrawPolyPolygon(PDFPen pen, PDFBrush brush, PDFPoint[][] points) {
            this.DrawPolyPolygon(pen, brush, points, PDFFillMode.NonZeroWinding);
        }

        public void DrawPolyPolygon(PDFPen pen, PDFPoint[][] points) {
            this.DrawPolyPolygon(pen, null, points);
        }

        public void DrawPolyPolygon(PDFBrush brush, PDFPoint[][] points) {
            this.DrawPolyPolygon(null, brush, points, PDFFillMode.NonZeroWinding);
        }

        public void DrawPolyPolygon(PDFBrush brush, PDFPoint[][] points, PDFFillMode fillMode) {
            this.DrawPolyPolygon(null, brush, points, fillMode);
        }

        public void DrawPolyPolygon(PDFPen pen, System.Drawing.PointF[][] points) {
            this.DrawPolyPolygon(pen, null, points);
        }

        public void DrawPolyPolygon(PDFBrush brush, System.Drawing.PointF[][] points) {
            this.DrawPolyPolygon(null, brush, points, PDFFillMode.NonZeroWinding);
        }

        public void DrawPolyPolygon(PDFBrush brush, System.Drawing.PointF[][] points, PDFFillMode fillMode) {
            this.DrawPolyPolygon(null, brush, points, fillMode);
        }

        public void DrawPolyPolygon(PDFPen pen, PDFBrush brush, System.Drawing.PointF[][] points) {
            this.DrawPolyPolygon(pen, brush, points, PDFFillMode.NonZeroWinding);
        }

        /// <summary>
        /// Draws a multiple polygon.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the multiple polygon.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the multiple polygon.</param>
        /// <param name="points">Array of System.Drawing.PointF structures that define the polygons to draw.
        /// Polygons definition sequence is the outer most array.
        /// Each element of array represents the list of points that make up the polygon.
        /// These arrays could intersect.</param>
        public void DrawPolyPolygon(PDFPen pen, PDFBrush brush, System.Drawing.PointF[][] points, PDFFillMode fillMode) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            PDFPoint[][] pdfPoints = new PDFPoint[points.Length][];
            for(int i = 0; i < points.Length; i++) {
                pdfPoints[i] = new PDFPoint[points[i].Length];
                for(int j = 0; j < points[i].Length; j++) {
                    pdfPoints[i][j] = new PDFPoint(points[i][j]);
                }
            }

            this.DrawPolyPolygon(pen, brush, pdfPoints, fillMode);
        }

        /// <summary>
        /// Draws a multiple polygon.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the multiple polygon.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the multiple polygon.</param>
        /// <param name="points">Array of <see cref="PDFPoint"/> structures that define the polygons to draw.
        /// Polygons definition sequence is the outer most array.
        /// Each element of array represents the list of points that defines polygons's vertices.
        /// These arrays could intersect.</param>
        public void DrawPolyPolygon(PDFPen pen, PDFBrush brush, PDFPoint[][] points, PDFFillMode fillMode) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);

                // These sentinels start the min/max search. The box is only correct when
                // coordinates lie within ±9999999.
                double minX =  9999999;
                double minY =  9999999;
                double maxX = -9999999;
                double maxY = -9999999;

                // Each contour is flattened to x,y pairs. Example: three points become six
                // numbers.
                double[][] coordinates = new double[points.Length][];
                for(int contoursIndex = 0; contoursIndex < points.Length; contoursIndex++) {
                    coordinates[contoursIndex] = new double[points[contoursIndex].Length * 2];
                    for(int pointsIndex = 0; pointsIndex < points[contoursIndex].Length; pointsIndex++) {
                        coordinates[contoursIndex][2 * pointsIndex] = points[contoursIndex][pointsIndex].X;
                        coordinates[contoursIndex][2 * pointsIndex + 1] = points[contoursIndex][pointsIndex].Y;

                        if(points[contoursIndex][pointsIndex].X < minX) {
                            minX = points[contoursIndex][pointsIndex].X;
                        }
                        if(points[contoursIndex][pointsIndex].X > maxX) {
                            maxX = points[contoursIndex][pointsIndex].X;
                        }
                        if(points[contoursIndex][pointsIndex].Y < minY) {
                            minY = points[contoursIndex][pointsIndex].Y;
                        }
                        if(points[contoursIndex][pointsIndex].Y > maxY) {
                            maxY = points[contoursIndex][pointsIndex].Y;
                        }
                    }
                }
                // The path is written before the brush box is registered. The box only has to
                // exist before the paint operator.
                ColorSpaceInfo.WritePolyPolygon(this.RawStream.InternalStream, coordinates);

                if(brush != null && brush.Color != null) {
                    double[] bndBox = this.graphicsContainer.TransformRectangle(minX, minY, maxX - minX, maxY - minY);
                    brush.Color.SetCoordinates(bndBox);
                }

                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    // The fill rule applies only to operations that fill. Stroke alone ignores
                    // fillMode.
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillAndStrokeEvenOdd(this.RawStream.InternalStream);
                    }
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillEvenOdd(this.RawStream.InternalStream);
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws a filled polygon.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the polygon.</param>
        /// <param name="points">Array of <see cref="PDFPoint"/> structures that define the vertices of the polygon to draw.</param>
        public void DrawPolygon(PDFPen pen, PDFBrush brush, PDFPoint[] points) {
            this.DrawPolygon(pen, brush, points, PDFFillMode.NonZeroWinding);
        }

        public void DrawPolygon(PDFPen pen, PDFPoint[] points) {
            this.DrawPolygon(pen, null, points);
        }

        public void DrawPolygon(PDFBrush brush, PDFPoint[] points) {
            this.DrawPolygon(null, brush, points);
        }

        public void DrawPolygon(PDFBrush brush, PDFPoint[] points, PDFFillMode fillMode) {
            this.DrawPolygon(null, brush, points, fillMode);
        }

        public void DrawPolygon(PDFPen pen, System.Drawing.PointF[] points) {
            this.DrawPolygon(pen, null, points);
        }

        public void DrawPolygon(PDFBrush brush, System.Drawing.PointF[] points) {
            this.DrawPolygon(null, brush, points);
        }

        public void DrawPolygon(PDFBrush brush, System.Drawing.PointF[] points, PDFFillMode fillMode) {
            this.DrawPolygon(null, brush, points, fillMode);
        }

        public void DrawPolygon(PDFPen pen, PDFBrush brush, System.Drawing.PointF[] points) {
            this.DrawPolygon(pen, brush, points, PDFFillMode.NonZeroWinding);
        }

        /// <summary>
        /// Draws a filled polygon.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the polygon.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the polygon.</param>
        /// <param name="points">Array of System.Drawing.PointF structures that define the vertices of the polygon to draw.</param>
        public void DrawPolygon(PDFPen pen, PDFBrush brush, System.Drawing.PointF[] points, PDFFillMode fillMode) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            PDFPoint[] pdfPoints = new PDFPoint[points.Length];
            for(int i = 0; i < points.Length; i++) {
                pdfPoints[i] = new PDFPoint(points[i]);
            }

            this.DrawPolygon(pen, brush, pdfPoints, fillMode);
        }

        /// <summary>
        /// Draws a filled polygon.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the polygon.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the polygon.</param>
        /// <param name="points">Array of <see cref="PDFPoint"/> structures that define the vertices of the polygon to draw.</param>
        public void DrawPolygon(PDFPen pen, PDFBrush brush, PDFPoint[] points, PDFFillMode fillMode) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);

                double minX  =  9999999;
                double minY  =  9999999;
                double maxX  = -9999999;
                double maxY  = -9999999;

                // A single contour uses the same flattened x,y layout as DrawPolyPolygon.
                double[] coordinates = new double[points.Length * 2];
                for(int i = 0; i < points.Length; i++) {
                    coordinates[2 * i    ] = points[i].X;
                    coordinates[2 * i + 1] = points[i].Y;

                    if(points[i].X < minX) {
                        minX = points[i].X;
                    }
                    if(points[i].X > maxX) {
                        maxX = points[i].X;
                    }
                    if(points[i].Y < minY) {
                        minY = points[i].Y;
                    }
                    if(points[i].Y > maxY) {
                        maxY = points[i].Y;
                    }
                }
                if(brush != null && brush.Color != null) {
                    double[] bndBox = this.graphicsContainer.TransformRectangle(minX, minY, maxX - minX, maxY - minY);
                    brush.Color.SetCoordinates(bndBox);
                }
                ColorSpaceInfo.WritePolygon(this.RawStream.InternalStream, coordinates);
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillAndStrokeEvenOdd(this.RawStream.InternalStream);
                    }
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillEvenOdd(this.RawStream.InternalStream);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the path.</param>
        /// <param name="path">Path to draw.</param>
        public void DrawPath(PDFPen pen, PDFPath path) {
            this.DrawPath(pen, null, path);
        }

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the path. <see cref="PDFPath"/> that determines the color, width, and style of the path.</param>
        /// <param name="path">Path to draw.</param>
        public void DrawPath(PDFBrush brush, PDFPath path) {
            this.DrawPath(null, brush, path);
        }

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the path. <see cref="PDFPath"/> that determines the color, width, and style of the path.</param>
        /// <param name="path">Path to draw.</param>
        public void DrawPath(PDFBrush brush, PDFPath path, PDFFillMode fillMode) {
            this.DrawPath(null, brush, path, fillMode);
        }

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the path.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the path.</param>
        /// <param name="path">Path to draw.</param>
        public void DrawPath(PDFPen pen, PDFBrush brush, PDFPath path) {
            this.DrawPath(pen, brush, path, PDFFillMode.NonZeroWinding);
        }

        /// <summary>
        /// Draws a path.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the path.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the path.</param>
        /// <param name="path">Path to draw.</param>
        public void DrawPath(PDFPen pen, PDFBrush brush, PDFPath path, PDFFillMode fillMode) {
            if(path == null) {
                throw new ArgumentNullException("path", "path cannot be null.");
            }
            // For paths the brush box comes from path.Bounds and is registered before the colour
            // check. The path itself is only copied into the stream.
            if(brush != null && brush.Color != null) {
                DisplayRectangle rect = path.Bounds;
                double[] bndBox = this.graphicsContainer.TransformRectangle(rect.Left, rect.Top, rect.Width, rect.Height);
                brush.Color.SetCoordinates(bndBox);
            }

            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);

                // The path's stored operators are copied unchanged, so they are not affected by
                // any Y-axis adjustment.
                path.Stream.WriteTo(this.RawStream.InternalStream);

                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillAndStrokeEvenOdd(this.RawStream.InternalStream);
                    }
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    if(fillMode == PDFFillMode.NonZeroWinding) {
                        ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                    }
                    else {
                        ColorSpaceInfo.FillEvenOdd(this.RawStream.InternalStream);
                    }
                }
            }
        }

        /// <summary>
        /// Draws an ellipse.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the ellipse.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the ellipse.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the ellipse.</param>
        /// <param name="width">The width of the bounding rectangle that defines the ellipse.</param>
        /// <param name="height">The height of the bounding rectangle that defines the ellipse.</param>
        public void DrawEllipse(PDFPen pen, PDFBrush brush, double left, double top, double width, double height) {
            this.DrawEllipse(pen, brush, left, top, width, height, 0.0);
        }

        public void DrawEllipse(PDFPen pen, double left, double top, double width, double height) {
            this.DrawEllipse(pen, null, left, top, width, height, 0.0);
        }

        public void DrawEllipse(PDFPen pen, double left, double top, double width, double height, double orientation) {
            this.DrawEllipse(pen, null, left, top, width, height, orientation);
        }

        /// <summary>
        /// Draws an ellipse.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the ellipse.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the ellipse.</param>
        public void DrawEllipse(PDFPen pen, System.Drawing.RectangleF rect) {
            this.DrawEllipse(pen, null, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        /// <summary>
        /// Draws a filled ellipse.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the ellipse.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the ellipse.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the ellipse.</param>
        /// <param name="width">The width of the bounding rectangle that defines the ellipse.</param>
        /// <param name="height">The height of the bounding rectangle that defines the ellipse.</param>
        public void DrawEllipse(PDFBrush brush, double left, double top, double width, double height) {
            this.DrawEllipse(null, brush, left, top, width, height, 0.0);
        }

        public void DrawEllipse(PDFBrush brush, double left, double top, double width, double height, double orientation) {
            this.DrawEllipse(null, brush, left, top, width, height, orientation);
        }

        /// <summary>
        /// Draws a filled ellipse.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the ellipse.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the ellipse.</param>
        public void DrawEllipse(PDFBrush brush, System.Drawing.RectangleF rect) {
            this.DrawEllipse(null, brush, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        /// <summary>
        /// Draws a outlined and filled ellipse.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the ellipse.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the ellipse.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the ellipse.</param>
        public void DrawEllipse(PDFPen pen, PDFBrush brush, System.Drawing.RectangleF rect) {
            this.DrawEllipse(pen, brush, rect.Left, rect.Top, rect.Width, rect.Height, 0.0);
        }

        public void DrawEllipse(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation) {
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);

                ColorSpaceInfo.WriteEllipse(
					this.RawStream.InternalStream, left, top, width, height, orientation
				);

                if(brush != null && brush.Color != null) {
                    double[] rectangle = this.graphicsContainer.TransformRectangle(left, top, width, height);
                    brush.Color.SetCoordinates(rectangle);
                }
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                }
            }
        }

        /// <summary>
        /// Draws an arc.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the arc.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the arc.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the arc.</param>
        /// <param name="width">The width of the bounding rectangle that defines the arc.</param>
        /// <param name="height">The height of the bounding rectangle that defines the arc.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc.</param>
        public void DrawArc(PDFPen pen, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            if(pen != null && pen.Color != null) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                ColorSpaceInfo.WriteArc(
					this.RawStream.InternalStream, left, top, width, height, startAngle, sweepAngle, 0
				);
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the pie.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="width">The width of the bounding rectangle that defines the pie.</param>
        /// <param name="height">The height of the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFBrush brush, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            this.DrawPie(null, brush, left, top, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the pie.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="width">The width of the bounding rectangle that defines the pie.</param>
        /// <param name="height">The height of the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFPen pen, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            this.DrawPie(pen, null, left, top, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the pie.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFPen pen, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawPie(pen, null, rect, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the pie.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFBrush brush, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawPie(null, brush, rect, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the pie.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the pie.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFPen pen, PDFBrush brush, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawPie(pen, brush, rect.Left, rect.Top, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled pie.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the pie.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the pie.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the pie.</param>
        /// <param name="width">The width of the bounding rectangle that defines the pie.</param>
        /// <param name="height">The height of the bounding rectangle that defines the pie.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the pie.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the pie.</param>
        public void DrawPie(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
                // The last argument chooses the arc variant: 0 gives an open arc, 1 a pie and 2 a
                // chord.
                ColorSpaceInfo.WriteArc(
					this.RawStream.InternalStream, left, top, width, height, startAngle, sweepAngle, 1
				);

                if(brush != null && brush.Color != null) {
                    double[] rectangle = this.graphicsContainer.TransformRectangle(left, top, width, height);
                    brush.Color.SetCoordinates(rectangle);
                }
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                }
            }
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the chord.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="width">The width of the bounding rectangle that defines the chord.</param>
        /// <param name="height">The height of the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFPen pen, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            this.DrawChord(pen, null, left, top, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the chord.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFPen pen, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawChord(pen, null, rect, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the chord.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="width">The width of the bounding rectangle that defines the chord.</param>
        /// <param name="height">The height of the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFBrush brush, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            this.DrawChord(null, brush, left, top, width, height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the chord.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFBrush brush, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawChord(null, brush, rect.Left, rect.Top, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the chord.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the chord.</param>
        /// <param name="rect">A System.Drawing.RectangleF structure that represents the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFPen pen, PDFBrush brush, System.Drawing.RectangleF rect, double startAngle, double sweepAngle) {
            this.DrawChord(pen, brush, rect.Left, rect.Top, rect.Width, rect.Height, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draws a filled chord.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the chord.</param>
        /// <param name="brush">A <see cref="PDFBrush"/> that determines the fill properties of the chord.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the bounding rectangle that defines the chord.</param>
        /// <param name="width">The width of the bounding rectangle that defines the chord.</param>
        /// <param name="height">The height of the bounding rectangle that defines the chord.</param>
        /// <param name="startAngle">Angle in degrees measured clockwise from the x-axis to the starting point of the arc that defines the chord.</param>
        /// <param name="sweepAngle">Angle in degrees measured clockwise from the startAngle parameter to ending point of the arc that defines the chord.</param>
        public void DrawChord(PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double startAngle, double sweepAngle) {
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
                ColorSpaceInfo.WriteArc(
					this.RawStream.InternalStream, left, top, width, height, startAngle, sweepAngle, 2
				);
                
                if(brush != null && brush.Color != null) {
                    double[] rectangle = this.graphicsContainer.TransformRectangle(left, top, width, height);
                    brush.Color.SetCoordinates(rectangle);
                }
                if(pen != null && pen.Color != null && brush != null && brush.Color != null) {
                    ColorSpaceInfo.FillAndStroke(this.RawStream.InternalStream);
                }
                else if(pen != null && pen.Color != null) {
                    ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
                }
                else {
                    ColorSpaceInfo.Fill(this.RawStream.InternalStream);
                }
            }
        }

        /// <summary>
        /// Draws a Bezier spline.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the curve.</param>
        /// <param name="pt1">A System.Drawing.PointF structure that represents the starting point of the curve.</param>
        /// <param name="pt2">A System.Drawing.PointF structure that represents the first control point for the curve.</param>
        /// <param name="pt3">A System.Drawing.PointF structure that represents the second control point for the curve.</param>
        /// <param name="pt4">A System.Drawing.PointF structure that represents the ending point of the curve.</param>
        public void DrawBezier(PDFPen pen, System.Drawing.PointF pt1, System.Drawing.PointF pt2, System.Drawing.PointF pt3, System.Drawing.PointF pt4) {
            this.DrawBezier(pen, (double)pt1.X, (double)pt1.Y, (double)pt2.X, (double)pt2.Y, (double)pt3.X, (double)pt3.Y, (double)pt4.X, (double)pt4.Y);
        }

        /// <summary>
        /// Draws a Bezier spline.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the curve.</param>
        /// <param name="pt1">A <see cref="PDFPoint"/> structure that represents the starting point of the curve.</param>
        /// <param name="pt2">A <see cref="PDFPoint"/> structure that represents the first control point for the curve.</param>
        /// <param name="pt3">A <see cref="PDFPoint"/> structure that represents the second control point for the curve.</param>
        /// <param name="pt4">A <see cref="PDFPoint"/> structure that represents the ending point of the curve.</param>
        public void DrawBezier(PDFPen pen, PDFPoint pt1, PDFPoint pt2, PDFPoint pt3, PDFPoint pt4) {
            this.DrawBezier(pen, pt1.X, pt1.Y, pt2.X, pt2.Y, pt3.X, pt3.Y, pt4.X, pt4.Y);
        }

        /// <summary>
        /// Draws a series of Bezier splines.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the curve.</param>
        /// <param name="points">An array of System.Drawing.PointF structures that represent the points that determine the curve.</param>
        public void DrawPolyBezier(PDFPen pen, System.Drawing.PointF[] points) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            PDFPoint[] pdfPoints = new PDFPoint[points.Length];
            for(int i = 0; i < pdfPoints.Length; i++) {
                pdfPoints[i] = new PDFPoint(points[i]);
            }
            
            this.DrawPolyBezier(pen, pdfPoints);
        }

        /// <summary>
        /// Draws a Bezier spline.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the curve.</param>
        /// <param name="x1">X coordinate of the starting point of the curve.</param>
        /// <param name="y1">Y coordinate of the starting point of the curve.</param>
        /// <param name="x2">X coordinate of the first control point for the curve.</param>
        /// <param name="y2">Y coordinate of the first control point for the curve.</param>
        /// <param name="x3">X X coordinate of the second control point for the curve.</param>
        /// <param name="y3">Y X coordinate of the second control point for the curve.</param>
        /// <param name="x4">X coordinate of the ending point of the curve.</param>
        /// <param name="y4">Y coordinate of the ending point of the curve.</param>
        public void DrawBezier(PDFPen pen, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4) {
            if(pen != null && pen.Color != null) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                ColorSpaceInfo.WriteBezier(this.RawStream.InternalStream, x1, y1, x2, y2, x3, y3, x4, y4);
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
        /// Draws a series of Bezier splines.
        /// </summary>
        /// <param name="pen">A <see cref="PDFPen"/> that determines the color, width, and style of the curve.</param>
        /// <param name="points">An array of <see cref="PDFPoint"/> structures that represent the points that determine the curve. <b>Points</b> consists of <b>3n+1</b> points where <b>n</b> is the number of curves to draw. The stating point for the first curve is <b>Points</b> <see cref="System.Array.get_Item"/> 0 and the ending point for the first curve is <b>Points</b> <see cref="System.Array.get_Item"/> 3. For the remaining splines, use three points from the <b>Points</b> array: two control points and one ending point.</param>
        public void DrawPolyBezier(PDFPen pen, PDFPoint[] points) {
            if(points == null) {
                throw new ArgumentNullException("points", "points array cannot be null");
            }
            // Only complete groups of three points after the start point are drawn. Example: 7
            // points give 2 curves, and 5 points give 1 curve with the last point ignored.
            int curvesCount = (points.Length - 1) / 3;
            // Fewer than four points is a silent no-op.
            if(pen != null && pen.Color != null && curvesCount > 0) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                ColorSpaceInfo.MoveTo(this.RawStream.InternalStream, points[0].X, points[0].Y);
                for(int i = 0; i < curvesCount; i++) {
                    ColorSpaceInfo.CurveTo(this.RawStream.InternalStream,
                        points[3 * i + 1].X, points[3 * i + 1].Y,
                        points[3 * i + 2].X, points[3 * i + 2].Y,
                        points[3 * i + 3].X, points[3 * i + 3].Y
                    );
                }
                ColorSpaceInfo.Stroke(this.RawStream.InternalStream);
            }
        }

        /// <summary>
        /// Draws a color image.
        /// </summary>
        /// <param name="fileName">Filename of raster image to draw.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the image.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the image.</param>
        /// <param name="width">The width of the drawn image.</param>
        /// <param name="height">The height of the drawn image.</param>
        public void DrawImage(string fileName, double left, double top, double width, double height) {
            this.DrawImage(fileName, left, top, width, height, 0.0);
        }

        public void DrawImage(string fileName, double left, double top, double width, double height, double orientation) {
            this.DrawImage(fileName, left, top, width, height, orientation, PDFKeepAspectRatio.KeepNone);
        }

        public double DrawImage(string fileName, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio) {
            return this.DrawImage(fileName, left, top, width, height, orientation, keepAspectRatio, 0);
        }

        public double DrawImage(string fileName, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame) {
            return this.DrawImage(fileName, left, top, width, height, orientation, keepAspectRatio, activeFrame, PDFImageCompression.Default);
        }

        public double DrawImage(string fileName, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame, PDFImageCompression compression) {
            PDFImage image = new PDFImage(fileName, activeFrame, compression);
            return this.DrawImage(image, left, top, width, height, orientation, keepAspectRatio);
        }

        /// <summary>
        /// Draws a color image.
        /// </summary>
        /// <param name="imageStream">Stream with image data to draw.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the image.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the image.</param>
        /// <param name="width">The width of the drawn image.</param>
        /// <param name="height">The height of the drawn image.</param>
        public void DrawImage(Stream imageStream, double left, double top, double width, double height) {
            this.DrawImage(imageStream, left, top, width, height, 0.0);
        }

        public void DrawImage(Stream imageStream, double left, double top, double width, double height, double orientation) {
            this.DrawImage(imageStream, left, top, width, height, orientation, PDFKeepAspectRatio.KeepNone);
        }

        public double DrawImage(Stream imageStream, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio) {
            return this.DrawImage(imageStream, left, top, width, height, orientation, keepAspectRatio, 0);
        }

        public double DrawImage(Stream imageStream, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame) {
            return this.DrawImage(imageStream, left, top, width, height, orientation, keepAspectRatio, activeFrame, PDFImageCompression.Default);
        }

        public double DrawImage(Stream imageStream, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame, PDFImageCompression compression) {
            PDFImage image = new PDFImage(imageStream, activeFrame, compression);
            return this.DrawImage(image, left, top, width, height, orientation, keepAspectRatio);
        }

        /// <summary>
        /// Draws a color image.
        /// </summary>
        /// <param name="image">A <see cref="System.Drawing.Bitmap"/> to draw.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the image.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the image.</param>
        /// <param name="width">The width of the drawn image.</param>
        /// <param name="height">The height of the drawn image.</param>
        public void DrawImage(System.Drawing.Bitmap image, double left, double top, double width, double height) {
            this.DrawImage(image, left, top, width, height, 0.0);
        }

        public void DrawImage(System.Drawing.Bitmap image, double left, double top, double width, double height, double orientation) {
            this.DrawImage(image, left, top, width, height, orientation, PDFKeepAspectRatio.KeepNone);
        }

        public double DrawImage(System.Drawing.Bitmap image, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio) {
            return this.DrawImage(image, left, top, width, height, orientation, keepAspectRatio, 0);
        }

        public double DrawImage(System.Drawing.Bitmap image, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame) {
            return this.DrawImage(image, left, top, width, height, orientation, keepAspectRatio, activeFrame, PDFImageCompression.Default);
        }

        public double DrawImage(System.Drawing.Bitmap image, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, int activeFrame, PDFImageCompression compression) {
            PDFImage pdfImage = new PDFImage(image, activeFrame, compression);
            return this.DrawImage(pdfImage, left, top, width, height, orientation, keepAspectRatio);
        }

        /// <summary>
        /// Draws a color image.
        /// </summary>
        /// <param name="image">An <see cref="PDFImage"/> to draw.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the image.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the image.</param>
        /// <param name="width">The width of the drawn image.</param>
        /// <param name="height">The height of the drawn image.</param>
        public void DrawImage(PDFImage image, double left, double top, double width, double height) {
            this.DrawImage(image, left, top, width, height, 0.0);
        }

        public void DrawImage(PDFImage image, double left, double top, double width, double height, double orientation) {
            this.DrawImage(image, left, top, width, height, orientation, PDFKeepAspectRatio.KeepNone);
        }

        public double DrawImage(PDFImage image, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio) {
            return this.DrawImage(image, left, top, width, height, orientation, keepAspectRatio, PDFContentMirroring.NoMirroring);
        }

        public double DrawImage(PDFImage image, double left, double top, double width, double height, double orientation, PDFKeepAspectRatio keepAspectRatio, PDFContentMirroring contentMirroring) {
            if (image == null) {
                throw new ArgumentNullException("image", "image cannot be null");
            }
            // Zero sizes are rejected; negative ones are not checked here.
            if (width == 0) {
                throw new ArgumentOutOfRangeException("width", "Image width cannot be zero");
            }
            if (height == 0) {
                throw new ArgumentOutOfRangeException("height", "Image height cannot be zero");
            }
            
            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if (resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
            if (xObjects == null) {
                xObjects = new PDFDictionary();
                resources.SetDictionary("/XObject", xObjects);
            }
            // An equivalent XObject already in the resources may replace the image's object. This
            // lets repeated draws share one resource.
            image.ImageObject = this.graphicsContainer.FindMatchingXObject(resources, image.ImageObject);
            xObjects.SetCosObject(image.Name, image.ImageObject);

            // The return is -1 for KeepNone and KeepBoth. For KeepWidth it is the computed height,
            // and for KeepHeight the computed width.
            double scale = -1;
            // The ratio is width over height in image units. Example: 200x100 gives 2.
            double ratio = image.Width * 1.0 / image.Height;
            double newHeight;

            switch (keepAspectRatio) {
                case PDFKeepAspectRatio.KeepBoth:
                    // KeepBoth fits the image inside the box. Example: ratio 2 with a 100x80 box
                    // gives height 50, which fits, so the image is drawn at 100x50. With a 100x40
                    // box the width becomes 80 instead.
                    newHeight = width / ratio;
                    if (newHeight > height)
                        width = height * ratio;
                    else
                        height = newHeight;
                    break;
                case PDFKeepAspectRatio.KeepWidth:
                    height = width / ratio;
                    scale = height;
                    break;
                case PDFKeepAspectRatio.KeepHeight:
                    width = height * ratio;
                    scale = width;
                    break;
                case PDFKeepAspectRatio.KeepNone:
                    break;
            }

            int xAxisMirroring = (contentMirroring & PDFContentMirroring.XAxisMirroring) == PDFContentMirroring.XAxisMirroring ? -1 : 1;
            int yAxisMirroring = (contentMirroring & PDFContentMirroring.YAxisMirroring) == PDFContentMirroring.YAxisMirroring ? -1 : 1;

			// This applies the same anchor and angle adjustment as DrawRectangle. It also forces X
			// mirroring, which replaces any X mirroring the caller asked for.
			if(this.ActiveCanvasState.YAxisDirection == PDFYAxisDirection.BottomToTop) {
                // If need to change the drawing direction, mirroring must be changed here.
                xAxisMirroring = -1;
                // PDF coordinate system uses SW vertice as the origin which corresponds to the top left point on the logical drawing surface that Windows Forms uses.
                // Need to adjust the angle considering the difference of coordinate systems.
                // Length of axis X and axis -Y are always strictly positive
                // So if orientation is below 360, we need to transform the position 
                // that x = x + sin(angle)*height, y = y - cos(angle)*height
                // to make it consistent with the rotation method in Windows Forms, so there is no need to rotate 360 for the image rotation.
                double sinor = Math.Sin(Math.PI * orientation / 180);
                double cosor = Math.Cos(Math.PI * orientation / 180);
                top -= height* cosor;
                left += height * sinor;
                if (orientation!=0)
					orientation = 360- orientation;
            }

			// The target size is passed twice: once as the placement box and once as the scale. An
			// image XObject is drawn in a unit square, so its scale equals its size.
			ColorSpaceInfo.WriteXObject(
                this.RawStream.InternalStream, image.Name,
                left, top, width, height, orientation,
                width, height,
                xAxisMirroring, yAxisMirroring
            );

			return scale;
        }
        
        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the drawn text.</param>
        public void DrawText(string text, PDFFontBase font, PDFBrush brush, double x, double y) {
            this.DrawText(text, font, null, brush, x, y);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the drawn text.</param>
        public void DrawText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y) {
            this.DrawText(text, font, pen, brush, x, y, 0.0);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        public void DrawText(string text, PDFFontBase font, PDFBrush brush, double x, double y, double orientation) {
            this.DrawText(text, font, null, brush, x, y, orientation, PDFTextAlign.TopLeft);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        public void DrawText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y, double orientation) {
            this.DrawText(text, font, pen, brush, x, y, orientation, PDFTextAlign.TopLeft);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawText(string text, PDFFontBase font, PDFBrush brush, double x, double y, double orientation, PDFTextAlign align) {
            this.DrawText(text, font, null, brush, x, y, orientation, align);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y, double orientation, PDFTextAlign align) {
            #region Parameter validation
            // A null font or empty text returns before any resource dictionary is created.
            if(font == null) {
                return;
            }
            if(text == null || text == "") {
                return;
            }
            #endregion Parameter validation

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if(fonts == null) {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }

            // The pen and brush state are written only when at least one of them has a colour.
            // Otherwise the text is drawn with whatever colours are already active.
            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
            }
            
            // A matching font already in the resources replaces this font's dictionary, so both
            // draws share one entry.
            font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, font.FontDictionaryObject);
            TrueTypeFont ttFont = font as TrueTypeFont;
            if(ttFont != null) {
                // A font reused from the resources brings back the parser stored under this key.
                // The TrueType font needs that parser for encoding and subsetting.
                SourceHolder parserHolder = font.FontDictionaryObject.Dictionary["/PDF4NET:TTP"] as SourceHolder;
                if(parserHolder != null) {
                    ttFont.Parser = parserHolder.Data as FontParser;
                }
                // The text is reported before encoding, so the glyphs it uses are recorded for the
                // embedded font.
                ttFont.OnTextShown(text);
            }
            // A font without a resource name gets its /BaseFont name. Only when that is missing
            // does it get "/Font_" followed by a 32-character uppercase GUID.
            if(font.ResourceName == "") {
                Guid g = Guid.NewGuid();
                string n = g.ToString("N").ToUpper();
                font.FontDictionaryObject.Dictionary.SetName("/ResName", font.FontDictionaryObject.Dictionary.GetText("/BaseFont", "/Font_" + n));
            }
            // The font is registered under its resource name, so the Tf operator written below can
            // refer to it.
            fonts.SetCosObject(font.ResourceName, font.FontDictionaryObject);

            int drawingMode = FormField.HandleDrawingMode(pen, brush);
            byte[] data = font.GetEncodedBytes(text);
            // Alignment shifts x and y from the anchor to the baseline start. The decorations
            // below use the shifted point.
            FormField.HandleTextAlignment(text, font, align, ref x, ref y, orientation, this.ActiveCanvasState.XAxisDirection, this.ActiveCanvasState.YAxisDirection);
 
            int xAxisMirroring = 1;
            int yAxisMirroring = 1;

            if(this.ActiveCanvasState.YAxisDirection == PDFYAxisDirection.BottomToTop) {
                // If need to change the drawing direction, mirroring must be changed here.
                xAxisMirroring = -1;
                // The angle is mirrored for bottom-to-top Y. Text anchors need no height shift,
                // unlike images and rectangles.
                if(orientation !=0)
                    orientation = 360 - orientation;
            }

            ColorSpaceInfo.WriteText(this.RawStream.InternalStream,
                data,
                font.ResourceName, font.Size, drawingMode, x, y, orientation,
                xAxisMirroring, yAxisMirroring
            );

            if(font.Underline || font.Strikethrough || font.Overline) {
                // Decoration thickness comes from the advance of 'i'. Example: 'i' 3 and 'm' 9
                // give 1. When both widths are 3, as in a monospaced font, the result is 0.3.
                double thickness = font.MeasureString("i");
                double widthOfM = font.MeasureString("m");
                // If the thickness is too small, the effect of underline might not be clear.
                if(thickness == widthOfM) { // for some old fonts, 'i' and 'm' have the same width.
                    thickness = thickness / 10;
                }
                else {
                    thickness = thickness / 3;
                }
                // The decoration line uses the brush colour, so decorated text requires a brush.
                PDFPen linePen = new PDFPen(brush.Color, thickness);
                if(font.Underline) {
                    double xbegin = x;
                    double ybegin = y + thickness;
                    double xend = xbegin + font.MeasureString(text);
                    double yend = (double)y + thickness;
                    // The ends are rotated about the text origin so the line follows rotated text.
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
                if(font.Strikethrough) {
                    double xbegin = x;
                    // Strikethrough sits half the font height above the baseline, shifted down by
                    // the thickness.
                    double ybegin = y - font.AbsoluteHeight / 2.0 + thickness;
                    double xend = xbegin + font.MeasureString(text);
                    double yend = y - font.AbsoluteHeight / 2.0 + thickness;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
                if(font.Overline) {
                    double xbegin = x;
                    double ybegin = y - font.AbsoluteHeight - thickness;
                    double xend = xbegin + font.MeasureString(text);
                    double yend = y - font.AbsoluteHeight - thickness;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
            }
        }

        #region Draw glyphs
        /// <summary>
        /// Draws glyphs on graphics container.
        /// </summary>
        /// <param name="glyphs">Array of glyph indices to draw.</param>
        /// <param name="paddingGlyphs">Specifies which glyphs to use as paddings for draqwing strings.</param>
        /// <param name="font">True type font to draw with.</param>
        /// <param name="pen">An <see cref="PDFPen"/> object that defines color and style properties for path drawing operations.</param>
        /// <param name="brush">An <see cref="PDFBrush"/> object that defines color properties for filling operations.</param>
        /// <param name="advanceWidths">Array of glyph widths. If stretchWidths is not specified these widths will be used.</param>
        /// <param name="stretchWidths">If specified, these widths will be used accordingly.</param>
        /// <param name="glyphOffsets">Specifies glyph offsets for each individual glyph.</param>
        /// <param name="x">X coordinate of the first glyph.</param>
        /// <param name="y">Y coordinate of the first glyph.</param>                        
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawGlyphs(int[] glyphs, PDFPaddingGlyph[] paddingGlyphs, TrueTypeFont font, PDFPen pen, PDFBrush brush, double[] advanceWidths, double[] stretchWidths, PDFPoint[] glyphOffsets, double x, double y, double orientation, PDFTextAlign align) {
            // A null font or an empty glyph array returns before any resources are touched.
            if (font==null || glyphs==null || glyphs.Length==0)
                return;

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if (resources==null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if (fonts==null) {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }
            
            if ((pen!=null && pen.Color != null) || (brush!=null && brush.Color!=null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
            }

            // Widths are registered for the drawn glyphs before the font dictionary is matched.
            // Padding glyphs are registered later, only if they are used.
            font.AddGlyphWidths(glyphs);
         
            font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, font.FontDictionaryObject);

            if (font.ResourceName=="") {
                Guid g = Guid.NewGuid();
                string n = g.ToString("N").ToUpper();
                font.FontDictionaryObject.Dictionary.SetName("/ResName", font.FontDictionaryObject.Dictionary.GetText("/BaseFont", "/Font_" + n));
            }
            fonts.SetCosObject(font.ResourceName, font.FontDictionaryObject);
            
            
            int drawingMode = FormField.HandleDrawingMode(pen, brush);
            double width = 0;
            // Without stretch widths the advance widths are used. The padding test below is then
            // never true, because the two arrays are equal.
            if(stretchWidths == null) {
                stretchWidths = advanceWidths;
            }
            // Widths are in hundredths of a unit. Example: 500 adds 5.
            for(int i = 0; i < stretchWidths.Length; i++) {
                width += stretchWidths[i] * 0.01;
            }

            // If the stretch widths sum to zero, the font measures the glyphs instead.
            if(width == 0) {
                width = font.MeasureGlyphs(glyphs);
            }
            FormField.HandleTextAlignment(width, font, align, ref x, ref y, orientation, this.ActiveCanvasState.XAxisDirection, this.ActiveCanvasState.YAxisDirection);
            
            // Glyph runs are never mirrored here, even with bottom-to-top Y.
            int xMirroring  = 1;
            int yMirroring  = 1;
           
            ColorSpaceInfo.BeginText(this.RawStream.InternalStream, drawingMode, x, y, orientation, xMirroring,  yMirroring);
            ColorSpaceInfo.SetFont(this.RawStream.InternalStream, font.ResourceName, font.Size);

            for(int i = 0; i < glyphs.Length; i++) {
                double paddingWidth = 0;
                int paddingWidthInGlyphs = 0;
                double paddingGlyphWidth = 0;

                int paddingGlyph = -1;
                // Each glyph is written as a 4-digit hex code. Example: glyph 42 gives "002A".
                string data = String.Format("{0:X04}", glyphs[i]);
                // Padding is added only where a glyph is stretched beyond its advance and a
                // padding kind was given. Each padding array must be at least as long as glyphs.
                if(stretchWidths[i] > advanceWidths[i] && paddingGlyphs[i] != PDFPaddingGlyph.None) {
                    char c;
                    if(paddingGlyphs[i] == PDFPaddingGlyph.Kashida) {
                        c = 'ـ'; // Kashida
                    }
                    else {
                        c = ' ';
                    }
                    // A font without the padding character returns -1. The extra space is then
                    // covered only by the advance that follows.
                    paddingGlyph = font.Parser.GetGlyphIndex(c);
                    if(paddingGlyph != -1) {
                        paddingGlyphWidth = font.GetCharWidth(c) * font.Size / 1000.0;
                        // Whole padding glyphs fit into the extra space. Example: stretch 1200 and
                        // advance 1000 leave 2 units. With a padding glyph 0.5 wide, that makes 4
                        // glyphs.
                        paddingWidthInGlyphs = (int)((double)(stretchWidths[i] - advanceWidths[i]) * 0.01 / paddingGlyphWidth);
                        if(paddingWidthInGlyphs > 0) {
                            // This is to make the text searchable or support Copy-Paste
                            data = String.Format("{0:X04}", glyphs[i]);
                            for(int j = 0; j < paddingWidthInGlyphs; j++) {
                                data += String.Format("{0:X04}", paddingGlyph);
                            }
                            font.AddGlyphWidths(new int[] { paddingGlyph });
                        }
                        // This is the part of the extra space too small for a whole padding glyph.
                        // Example: 2.3 units with 0.5-wide glyphs leaves 0.3.
                        paddingWidth = (double)(stretchWidths[i] - advanceWidths[i]) * 0.01 - paddingWidthInGlyphs * paddingGlyphWidth;
                    }
                }

                data = "<" + data + ">";
                byte[] cid = System.Text.Encoding.ASCII.GetBytes(data);

                // The offset is applied only for this glyph and undone after it, so it never
                // builds up along the run.
                if(glyphOffsets[i].X != 0 || glyphOffsets[i].Y != 0) {
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, glyphOffsets[i].X * 0.01, glyphOffsets[i].Y * 0.01);
                }
                ColorSpaceInfo.ShowText(this.RawStream.InternalStream, cid);
                if(paddingWidth > 0) {
                    // One more padding glyph is placed so that it ends exactly at the stretched
                    // width, overlapping the last whole one and covering the remainder. The move
                    // back returns to the glyph's start.
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, (advanceWidths[i] * 0.01) + paddingWidthInGlyphs * paddingGlyphWidth - (paddingGlyphWidth - paddingWidth), 0);
                    string padding = String.Format("<{0:X04}>", paddingGlyph);
                    byte[] paddingGlyphs2 = System.Text.Encoding.ASCII.GetBytes(padding);
                    ColorSpaceInfo.ShowText(this.RawStream.InternalStream, paddingGlyphs2);
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, -((advanceWidths[i] * 0.01) + paddingWidthInGlyphs * paddingGlyphWidth - (paddingGlyphWidth - paddingWidth)), 0);
                }
                if(glyphOffsets[i].X != 0 || glyphOffsets[i].Y != 0) {
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, -glyphOffsets[i].X * 0.01, -glyphOffsets[i].Y * 0.01);
                }
                // The run always advances by the stretch width, whatever was shown, so glyph
                // positions follow stretchWidths exactly.
                ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, stretchWidths[i] * 0.01, 0);
            }
            ColorSpaceInfo.EndText(this.RawStream.InternalStream);

            if(font.Underline || font.Strikethrough || font.Overline) {
                double thickness = font.MeasureString("i");
                double widthOfM = font.MeasureString("m");
                // If the thickness is too small, the effect of underline might not be clear.
                if(thickness == widthOfM) { // for some old fonts, 'i' and 'm' have the same width.
                    thickness = thickness / 10;
                }
                else {
                    thickness = thickness / 3;
                }
                PDFPen linePen = new PDFPen(brush.Color, thickness);
                if(font.Underline) {
                    double xbegin = x;
                    double ybegin = y + thickness;
                    // Decorations span the summed stretch width, not a string measurement.
                    double xend = xbegin + width;
                    double yend = (double)y + thickness;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
                if(font.Strikethrough) {
                    double xbegin = x;
                    double ybegin = y - (double)font.AbsoluteHeight / 2 + thickness;
                    double xend = xbegin + width;
                    double yend = (double)y - font.AbsoluteHeight / 2.0 + thickness;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
                if(font.Overline) {
                    double xbegin = x;
                    double ybegin = y - font.AbsoluteHeight - thickness;
                    double xend = xbegin + width;
                    double yend = y - font.AbsoluteHeight - thickness;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                }
            }
        }
        #endregion Draw gliphs
        #region Draw HTML text
        /// <summary>
        /// Draws a text in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the drawn text.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFBrush brush, double x, double y) {
            this.DrawHTMLText(text, font, null, brush, x, y, 0);
        }

        /// <summary>
        /// Draws a text in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the drawn text.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the drawn text.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y) {
            this.DrawHTMLText(text, font, pen, brush, x, y, 0);
        }

        /// <summary>
        /// Draws a text in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFBrush brush, double x, double y, double orientation) {
            this.DrawHTMLText(text, font, null, brush, x, y, orientation, PDFTextAlign.TopLeft);
        }

        /// <summary>
        /// Draws a text in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y, double orientation) {
            this.DrawHTMLText(text, font, pen, brush, x, y, orientation, PDFTextAlign.TopLeft);
        }

        /// <summary>
        /// Draws a text.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFBrush brush, double x, double y, double orientation, PDFTextAlign align) {
            this.DrawHTMLText(text, font, null, brush, x, y, orientation, align);
        }

        /// <summary>
        /// Draws a text in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="x">The x-coordinate of the text string's alignment.</param>
        /// <param name="y">The y-coordinate of the text string's alignment.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawHTMLText(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double x, double y, double orientation, PDFTextAlign align) {
            #region Parameter validation
            if(font == null) {
                return;
            }
            if(text == null || text == "") {
                return;
            }
            #endregion Parameter validation

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if(fonts == null) {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }

            // On a page the document's font cache is used, so fonts created for HTML runs are
            // shared. Other containers get a private cache.
            ObjectDictionary fontCache = new ObjectDictionary();
            PDFPage page = this.graphicsContainer as PDFPage;
            if(page != null) {
                fontCache = page.Document.FontCache;
            }
            HtmlTextLayout hp = new HtmlTextLayout(fontCache);
            System.Collections.Generic.List<TextSegment> chunks = hp.CreateFonts(text, font, pen, brush);
            double widthOfStr = hp.GetMaxLineWidth(chunks);
            // Alignment uses the widest line and the largest font among the segments.
            FormField.HandleTextAlignment(widthOfStr, hp.MaxSizeFont, align, ref x, ref y, orientation, this.ActiveCanvasState.XAxisDirection, this.ActiveCanvasState.YAxisDirection);
            int drawingMode = FormField.HandleDrawingMode(pen, brush);
            
            // HTML text never mirrors, even for bottom-to-top Y.
            ColorSpaceInfo.BeginText(this.RawStream.InternalStream, drawingMode, x, y, orientation, 1, 1);

            for(int i = 0; i < chunks.Count; i++) {
                if((chunks[i].StrokeColor != null && chunks[i].StrokeColor.Color != null) || (chunks[i].FillColor != null && chunks[i].FillColor.Color != null)) {
                    this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, chunks[i].StrokeColor, this.graphicsContainer);
                    this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, chunks[i].FillColor, this.graphicsContainer);
                }
                chunks[i].Font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, chunks[i].Font.FontDictionaryObject);
                TrueTypeFont ttFont = chunks[i].Font as TrueTypeFont;
                if(ttFont != null) {
                    SourceHolder parserHolder = chunks[i].Font.FontDictionaryObject.Dictionary["/PDF4NET:TTP"] as SourceHolder;
                    if(parserHolder != null) {
                        ttFont.Parser = parserHolder.Data as FontParser;
                    }
                    ttFont.OnTextShown(chunks[i].Text);
                }
                if(chunks[i].Font.ResourceName == "") {
                    Guid g = Guid.NewGuid();
                    string n = g.ToString("N").ToUpper();
                    // A segment font without a resource name gets a /Name entry of "/Font_" plus
                    // an uppercase GUID, unlike the /ResName used for plain text.
                    chunks[i].Font.FontDictionaryObject.Dictionary.SetName("/Name", "/Font_" + n);
                }
                fonts.SetCosObject(chunks[i].Font.ResourceName, chunks[i].Font.FontDictionaryObject);
                
                byte[] data = chunks[i].Font.GetEncodedBytes(chunks[i].Text);
                ColorSpaceInfo.SetFont(this.RawStream.InternalStream, chunks[i].Font.ResourceName, chunks[i].Font.Size);
                if(chunks[i].IsSuperscript) {
                    // Superscript raises by a full font size and subscript lowers by a quarter
                    // size. The rise is cleared after the segment, so it does not carry into the
                    // next one.
                    ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, chunks[i].Font.Size);
                }
                if(chunks[i].IsSubscript) {
                    ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, -chunks[i].Font.Size *0.25);
                }
                ColorSpaceInfo.ShowText(this.RawStream.InternalStream, data);
                if(chunks[i].IsSuperscript || chunks[i].IsSubscript) {
                    ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, 0);
                }

                // Segments are placed one after another by moving by each width. The last segment
                // needs no move.
                if(i < chunks.Count - 1) {
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, chunks[i].TextWidth, 0);
                }
            }

            ColorSpaceInfo.EndText(this.RawStream.InternalStream);

            // Decorations are drawn after the text object and reuse the running x of each segment.
            double curX = x;
            for(int i = 0; i < chunks.Count; i++) {
                if(chunks[i].Font.Underline || chunks[i].Font.Strikethrough || chunks[i].Font.Overline) {
                    double thickness = chunks[i].Font.MeasureString("i");
                    double widthOfM = chunks[i].Font.MeasureString("m");
                    // If the thickness is too small, the effect of underline might not be clear.
                    if(thickness == widthOfM) { // for some old fonts, 'i' and 'm' have the same width.
                        thickness = thickness / 10;
                    }
                    else {
                        thickness = thickness / 3;
                    }
                    // The decoration colour is the segment's fill colour.
                    PDFPen linePen = new PDFPen(chunks[i].FillColor.Color, thickness);
                    if(chunks[i].Font.Underline) {
                        double xbegin = curX;
                        double ybegin = y + thickness;
                        double xend = xbegin + chunks[i].TextWidth;
                        double yend = (double)y + thickness;
                        ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                        ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                        this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                    }
                    if(chunks[i].Font.Strikethrough) {
                        double xbegin = curX;
                        double ybegin = y - (double)chunks[i].Font.AbsoluteHeight / 2 + thickness;
                        double xend = xbegin + chunks[i].TextWidth;
                        double yend = (double)y - chunks[i].Font.AbsoluteHeight / 2.0 + thickness;
                        ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                        ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                        this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                    }
                    if(chunks[i].Font.Overline) {
                        double xbegin = curX;
                        double ybegin = y - chunks[i].Font.AbsoluteHeight - thickness;
                        double xend = xbegin + chunks[i].TextWidth;
                        double yend = y - chunks[i].Font.AbsoluteHeight - thickness;
                        ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                        ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                        this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                    }

                }
                curX += chunks[i].TextWidth;
            }

            // Each link covers its segment from the baseline up by the font height, rotated with
            // the text. Annotations are added only on pages.
            curX = x;
            for(int i = 0; i < chunks.Count; i++) {
                if(!String.IsNullOrEmpty(chunks[i].Link)) {
                    double xbegin = curX;
                    double ybegin = (double)y;
                    double xend = xbegin + chunks[i].TextWidth;
                    double yend = (double)y;
                    ColorSpaceInfo.RotatePoint(x, y, xbegin, ybegin, orientation, out xbegin, out ybegin);
                    ColorSpaceInfo.RotatePoint(x, y, xend, yend, orientation, out xend, out yend);
                    PDFURIAction urlAction = new PDFURIAction();
                    urlAction.URI = chunks[i].Link;
                    PDFLinkAnnotation linkAnnotation = new PDFLinkAnnotation();
                    linkAnnotation.DisplayRectangle = new DisplayRectangle(
                        xbegin,
                        ybegin - chunks[i].Font.AbsoluteHeight,
                        xend - xbegin,
                        chunks[i].Font.AbsoluteHeight
                    );
                    linkAnnotation.Action = urlAction;
                    // The zero-width border and null colour keep the link area invisible.
                    linkAnnotation.Border = new PDFAnnotationBorder(0, PDFBorderStyle.Solid);
                    linkAnnotation.Color = null;
                    if(page != null) {
                        page.Annotations.Add(linkAnnotation);
                    }
                }
                curX += chunks[i].TextWidth;
            }
        }
        #endregion Draw HTLM Text

        #region Draw text box
        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>       
        public void DrawTextBox(string text, PDFFontBase font, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions) {
            this.DrawTextBox(text, font, null, brush, left, top, width, height, textFormatOptions);
        }

        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height) {
            this.DrawTextBox(text, font, pen, brush, left, top, width, height, 0);
        }
        
        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation) {
            this.DrawTextBox(text, font, pen, brush, left, top, width, height, orientation, PDFTextAlign.TopLeft);
        }

        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation, PDFTextAlign align) {
            this.DrawTextBox(text, font, pen, brush, left, top, width, height, orientation, align, true);
        }

        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        /// <param name="clipText">Specifies whether to clip text symbols that are beyond text box or not.</param>        
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation, PDFTextAlign align, bool clipText) {
            this.DrawTextBox(text, font, pen, brush,left, top, width, height, orientation, align, clipText, 0);
        }

        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="orientation">The orientation for text box in degrees.</param>
        /// <param name="align">The <see cref="PDFTextAlign"/> enumeration that defines the alignment of the text.</param>
        /// <param name="clipText">Specifies whether to clip text symbols that are beyond text box or not.</param>
        /// <param name="lineSpacing">Specifies the distance between baselines of successive text lines.</param>
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, double orientation, PDFTextAlign align, bool clipText, double lineSpacing) {
            PDFTextFormatOptions tfmo = new PDFTextFormatOptions();
            tfmo.Orientation = orientation;
            tfmo.Align = align;
            // The boolean maps to the enum value 1 or 0.
            tfmo.ClipText = (PDFClipText)(clipText ? 1 : 0);
            tfmo.LineSpacing = lineSpacing;
            this.DrawTextBox(text, font, pen, brush, left, top, width, height, tfmo);
        }

        /// <summary>
        /// Draws a text box.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>
        public void DrawTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions) {
            #region Parameter validation
            if(font == null) {
                return;
            }
            if(textFormatOptions == null) {
                textFormatOptions = new PDFTextFormatOptions();
            }
            #endregion Parameter validation

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if(fonts == null) {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }

            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
            }
            
            font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, font.FontDictionaryObject);
            TrueTypeFont ttFont = font as TrueTypeFont;
            if(ttFont != null) {
                SourceHolder parserHolder = font.FontDictionaryObject.Dictionary["/PDF4NET:TTP"] as SourceHolder;
                if(parserHolder != null) {
                    ttFont.Parser = parserHolder.Data as FontParser;
                }
                ttFont.OnTextShown(text);
            }
            if(font.ResourceName == "") {
                Guid g = Guid.NewGuid();
                string n = g.ToString("N").ToUpper();
                font.FontDictionaryObject.Dictionary.SetName("/ResName", font.FontDictionaryObject.Dictionary.GetText("/BaseFont", "/Font_" + n));
            }
            fonts.SetCosObject(font.ResourceName, font.FontDictionaryObject);

            int drawingMode = FormField.HandleDrawingMode(pen, brush);
            // The text is split into lines that fit the width. AdjustTextToBox then drops lines
            // that do not fit the height and reports where the bottom of the text lies.
            System.Collections.Generic.List<string> output = FormField.PartitionText(text, font, width, textFormatOptions);
            double bottomOfTextBox = 0;
            output = FormField.AdjustTextToBox(output, height, font, textFormatOptions, out bottomOfTextBox);

            if(output.Count > 0) {

                // The clip is bracketed by a save and a restore. The restore below must stay
                // paired with this save or the clip leaks into later drawing.
                if(textFormatOptions.ClipText == PDFClipText.ClipGlyphs) {
                    ColorSpaceInfo.SaveState(this.RawStream.InternalStream);
                    ColorSpaceInfo.WriteRectangle(this.RawStream.InternalStream,
                        left, top,
                        width, height, textFormatOptions.Orientation
                    );
                    ColorSpaceInfo.ClipNonZero(this.RawStream.InternalStream);
                }

                double fLeft = left;
                double fTop = top;
                System.Collections.Generic.List<double> boundingBox = new System.Collections.Generic.List<double>();
                // The text origin is moved to the first line's baseline, based on bottomOfTextBox
                // and the orientation.
                FormField.HandleTextAlignment(ref left, ref top, 0, bottomOfTextBox, textFormatOptions.Orientation, this.ActiveCanvasState.XAxisDirection, this.ActiveCanvasState.YAxisDirection);
                double prevX = 0;
                double prevY = 0;
                double curY = bottomOfTextBox;
                ColorSpaceInfo.BeginText(this.RawStream.InternalStream, drawingMode, left, top, textFormatOptions.Orientation, 1, 1);
                ColorSpaceInfo.SetFont(this.RawStream.InternalStream, font.ResourceName, font.Size);
                for(int i = 0; i < output.Count; i++) {
                    // A line that ends with a break is a paragraph end and is not justified.
                    bool endLine = output[i].EndsWith("\r") || output[i].EndsWith("\n");
                    string str = output[i].TrimEnd(new char[] { '\r', '\n' });
                    // Without KeepWhiteSpaces, leading and trailing spaces are dropped before
                    // measuring, so alignment uses the visible width.
                    if(!textFormatOptions.KeepWhiteSpaces) {
                        str = str.Trim();
                    }

                    double curX = 0;
                    double lineWidth = font.MeasureString(str);
                    // The alignment flags are tested in order. A later matching flag overrides
                    // curX set by an earlier one.
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalLeftOfTextBox) == (int)PDFTextAlign.HorizontalLeftOfTextBox) {
                        curX = 0;
                        if(i == 0) {
                            curX += textFormatOptions.FirstLineIndent;
                        }
                    }
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalCenterOfTextBox) == (int)PDFTextAlign.HorizontalCenterOfTextBox) {
                        curX = (width - lineWidth) / 2;
                    }
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalRightOfTextBox) == (int)PDFTextAlign.HorizontalRightOfTextBox) {
                        curX = width - lineWidth;
                    }

                    // Text moves are relative. X moves by the difference from the previous line's
                    // start, and Y by the previous line's negative advance, which is zero for the
                    // first line.
                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, curX - prevX, prevY);
                    double tx = curX;

                    byte[] data = null;
                    // Justified lines are stretched to the box width, less the first-line indent
                    // on line one.
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalJustifyOfTextBox) == (int)PDFTextAlign.HorizontalJustifyOfTextBox && !endLine) {
                        double curWidth = width;
                        if(i == 0) {
                            curWidth -= textFormatOptions.FirstLineIndent;
                        }
                        data = font.GetJustifiedBytes(str, curWidth);
                    }
                    else {
                        data = font.GetEncodedBytes(str);
                    }

                    ColorSpaceInfo.ShowText(this.RawStream.InternalStream, data);

                    // Each line adds three values: unrotated x, unrotated y and width. The
                    // decoration pass reads them in steps of three.
                    boundingBox.Add(fLeft + tx);
                    boundingBox.Add(fTop + curY);
                    boundingBox.Add(lineWidth);

                    // The line advance is the font height plus spacing. Example: height 12 and
                    // spacing 2 give -14, so the next line is 14 lower.
                    prevY = -(font.Height + textFormatOptions.LineSpacing);
                    prevX = curX;
                    curY = curY - prevY;
                }
                ColorSpaceInfo.EndText(this.RawStream.InternalStream);
                if(textFormatOptions.ClipText == PDFClipText.ClipGlyphs) {
                    ColorSpaceInfo.RestoreState(this.RawStream.InternalStream);
                }

                if(font.Underline || font.Strikethrough || font.Overline) {
                    double thickness = font.MeasureString("i");
                    double widthOfM = font.MeasureString("m");
                    // If the thickness is too small, the effect of underline might not be clear.
                    if(thickness == widthOfM) { // for some old fonts, 'i' and 'm' have the same width.
                        thickness = thickness / 10;
                    }
                    else {
                        thickness = thickness / 3;
                    }
                    PDFPen linePen = new PDFPen(brush.Color, thickness);
                    // Decorations are drawn after the text object is closed and the clip restored,
                    // so they are not clipped by the box.
                    for(int i = 0; i < boundingBox.Count; i += 3) {
                        if(font.Underline) {
                            double xbegin = boundingBox[i];
                            double ybegin = boundingBox[i + 1] + thickness;
                            double xend = xbegin + boundingBox[i + 2];
                            double yend = (double)boundingBox[i + 1] + thickness;
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                            this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                        }
                        if(font.Strikethrough) {
                            double xbegin = boundingBox[i];
                            double ybegin = (double)boundingBox[i + 1] - (double)font.AbsoluteHeight / 2;
                            double xend = xbegin + boundingBox[i + 2];
                            double yend = (double)boundingBox[i + 1] - (double)font.AbsoluteHeight / 2;
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                            this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                        }
                        if(font.Overline) {
                            double xbegin = boundingBox[i];
                            double ybegin = (double)boundingBox[i + 1] - (double)font.AbsoluteHeight;
                            double xend = xbegin + boundingBox[i + 2];
                            double yend = (double)boundingBox[i + 1] - (double)font.AbsoluteHeight;
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                            this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                        }
                    }
                }
            }
        }

        #region Draw HTML text box
        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFBrush brush, double left, double top, double width, double height) {
            this.DrawHTMLTextBox(text, font, null, brush, left, top, width, height);
        }

        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height) {
            this.DrawHTMLTextBox(text, font, pen, brush, left, top, width, height, null);
        }

        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions) {
            this.DrawHTMLTextBox(text, font, null, brush, left, top, width, height, textFormatOptions);
        }

        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions) {
            this.DrawHTMLTextBox(text, font, pen, brush, left, top, width, height, textFormatOptions, 0);
        }

        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions, int startDisplayFrom) {
            this.DrawHTMLTextBox(text, font, null, brush, left, top, width, height, textFormatOptions, startDisplayFrom);
        }
        
        /// <summary>
        /// Draws a text box in HTML.
        /// </summary>
        /// <param name="text">The text to be drawn.</param>
        /// <param name="font">A <see cref="PDFFontBase"/> that defines type of the font used in drawing operations.</param>
        /// <param name="pen">A <see cref="PDFPen"/>  that determines the properties of the outline of the drawn text.</param>
        /// <param name="brush">A <see cref="PDFBrush"/>That determines the fill properties of the drawn text.</param>
        /// <param name="left">The x-coordinate of upper-left corner of the text box.</param>
        /// <param name="top">The y-coordinate of upper-left corner of the text box.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="height">The heigth of the text box.</param>
        /// <param name="textFormatOptions">A <see cref="PDFTextFormatOptions"/>  that determines the text layout properties of the drawn text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        public void DrawHTMLTextBox(string text, PDFFontBase font, PDFPen pen, PDFBrush brush, double left, double top, double width, double height, PDFTextFormatOptions textFormatOptions, int startDisplayFrom) {
            #region Parameter validation
            if(font == null) {
                return;
            }
            if(textFormatOptions == null) {
                textFormatOptions = new PDFTextFormatOptions();
            }
            #endregion Parameter validation

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if(fonts == null) {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }

            if((pen != null && pen.Color != null) || (brush != null && brush.Color != null)) {
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, pen, this.graphicsContainer);
                this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, brush, this.graphicsContainer);
            }
            font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, font.FontDictionaryObject);
            fonts.SetCosObject(font.ResourceName, font.FontDictionaryObject);

            int drawingMode = FormField.HandleDrawingMode(pen, brush);
            ObjectDictionary fontCache = new ObjectDictionary();
            PDFPage page = this.graphicsContainer as PDFPage;
            if(page != null) {
                fontCache = page.Document.FontCache;
            }
            // The HTML split starts at startDisplayFrom. Each returned line holds styled fragments
            // with measured widths.
            System.Collections.Generic.List<TextLine> output = FormField.PartitionText(text, startDisplayFrom, font, pen, brush, width, textFormatOptions, fontCache);
            double bottomOfTextBox = 0;
            output = FormField.AdjustTextToBox(output, height, textFormatOptions, out bottomOfTextBox);

            if(output.Count > 0) {
                if(textFormatOptions.ClipText == PDFClipText.ClipGlyphs) {
                    ColorSpaceInfo.SaveState(this.RawStream.InternalStream);
                    ColorSpaceInfo.WriteRectangle(this.RawStream.InternalStream,
                        left, top,
                        width, height, textFormatOptions.Orientation
                    );
                    ColorSpaceInfo.ClipNonZero(this.RawStream.InternalStream);
                }

                double fLeft = left;
                double fTop = top;
                System.Collections.Generic.List<double> boundingBox = new System.Collections.Generic.List<double>();
                FormField.HandleTextAlignment(ref left, ref top, 0, bottomOfTextBox, textFormatOptions.Orientation, this.ActiveCanvasState.XAxisDirection, this.ActiveCanvasState.YAxisDirection);
                double prevX = 0;
                double prevY = 0;
                double curY = bottomOfTextBox;
                ColorSpaceInfo.BeginText(this.RawStream.InternalStream, drawingMode, left, top, textFormatOptions.Orientation, 1, 1);
                for(int i = 0; i < output.Count; i++) {
                    int cntFrg = output[i].HTMLFragments.Count;
                    double curX = 0;

                    // Each line must hold at least one fragment. Leading spaces on the first
                    // fragment and trailing spaces on the last are removed, and both are measured
                    // again so their widths match the shown text.
                    TextSegment fragFirst = output[i].HTMLFragments[0];
                    string newFrgFirstTxt = output[i].HTMLFragments[0].Text.TrimStart(new char[] { ' ' }).Replace("\n", "").Replace("\r", "");
                    fragFirst.Text = newFrgFirstTxt;
                    output[i].HTMLFragments[0].TextWidth = output[i].HTMLFragments[0].Font.MeasureString(output[i].HTMLFragments[0].Text);

                    TextSegment fragLast = output[i].HTMLFragments[cntFrg - 1];
                    string newFrgLastTxt = output[i].HTMLFragments[cntFrg - 1].Text.TrimEnd(new char[] { ' ', '\r', '\n' });
                    fragLast.Text = newFrgLastTxt;
                    output[i].HTMLFragments[cntFrg - 1].TextWidth = output[i].HTMLFragments[cntFrg - 1].Font.MeasureString(output[i].HTMLFragments[cntFrg - 1].Text);

                    // Alignment uses the line width from the split, not the trimmed widths.
                    double lineWidth = output[i].LineWidth;
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalLeftOfTextBox) == (int)PDFTextAlign.HorizontalLeftOfTextBox) {
                        curX = 0;
                    }
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalCenterOfTextBox) == (int)PDFTextAlign.HorizontalCenterOfTextBox) {
                        curX = (width - lineWidth) / 2;
                    }
                    if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalRightOfTextBox) == (int)PDFTextAlign.HorizontalRightOfTextBox) {
                        curX = width - lineWidth;
                    }

                    ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, curX - prevX, prevY);
                    double tx = curX;
                    System.Collections.Generic.List<TextSegment> fragments = output[i].HTMLFragments;
                    for(int j = 0; j < fragments.Count; j++) {
                        if((fragments[j].StrokeColor != null && fragments[j].StrokeColor.Color != null) || (fragments[j].FillColor != null && fragments[j].FillColor.Color != null)) {
                            this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, fragments[j].StrokeColor, this.graphicsContainer);
                            this.ActiveCanvasState.MoveToDefaultStateIfNeeded(this.RawStream.InternalStream, fragments[j].FillColor, this.graphicsContainer);
                        }
                        double chunkWidth = fragments[j].TextWidth;
                        fragments[j].Font.FontDictionaryObject = this.graphicsContainer.FindMatchingFont(resources, fragments[j].Font.FontDictionaryObject);
                        TrueTypeFont ttFont = fragments[j].Font as TrueTypeFont;
                        if(ttFont != null) {
                            SourceHolder parserHolder = fragments[j].Font.FontDictionaryObject.Dictionary["/PDF4NET:TTP"] as SourceHolder;
                            if(parserHolder != null) {
                                ttFont.Parser = parserHolder.Data as FontParser;
                            }
                            ttFont.OnTextShown(fragments[j].Text);
                        }
                        fonts.SetCosObject(fragments[j].Font.ResourceName, fragments[j].Font.FontDictionaryObject);

                        ColorSpaceInfo.SetFont(this.RawStream.InternalStream, fragments[j].Font.ResourceName, fragments[j].Font.Size);
                        if(fragments[j].IsSuperscript) {
                            ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, fragments[j].Font.Size);
                        }
                        if(fragments[j].IsSubscript) {
                            ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, -fragments[j].Font.Size * 0.25);
                        }
                        byte[] data = null;
                        // Justification spreads each fragment over a share of the box width in
                        // proportion to its width. Example: box 200, fragment 30 and line 150 give
                        // 40.
                        if(((int)textFormatOptions.Align & (int)PDFTextAlign.HorizontalJustifyOfTextBox) == (int)PDFTextAlign.HorizontalJustifyOfTextBox && !output[i].IsJustify) {
                            if(output[i].LineWidth > 0) {
                                chunkWidth = (width * fragments[j].TextWidth) / output[i].LineWidth;
                            }
                            data = fragments[j].Font.GetJustifiedBytes(fragments[j].Text, chunkWidth);
                        }
                        else {
                            data = fragments[j].Font.GetEncodedBytes(fragments[j].Text);
                        }
                        ColorSpaceInfo.ShowText(this.RawStream.InternalStream, data);
                        if(fragments[j].IsSuperscript || fragments[j].IsSubscript) {
                            ColorSpaceInfo.SetTextRise(this.RawStream.InternalStream, 0);
                        }
                        // Fragments are placed one after another by their possibly justified
                        // widths.
                        ColorSpaceInfo.MoveTextPosition(this.RawStream.InternalStream, chunkWidth, 0);

                        // The stored triples give each fragment's start, baseline and width. The
                        // decoration and link passes walk fragments in the same order.
                        boundingBox.Add(fLeft + tx);
                        boundingBox.Add(fTop + curY);
                        boundingBox.Add(chunkWidth);

                        tx += chunkWidth;
                    }

                    // The line advance uses the tallest fragment's font on that line.
                    prevY = -(output[i].MaxHeightFont.Height + textFormatOptions.LineSpacing);
                    // The next line's X move is taken relative to where this line ended.
                    prevX = tx;
                    curY = curY - prevY;
                }
                ColorSpaceInfo.EndText(this.RawStream.InternalStream);
                if(textFormatOptions.ClipText == PDFClipText.ClipGlyphs) {
                    ColorSpaceInfo.RestoreState(this.RawStream.InternalStream);
                }
                // Ind counts fragments across all lines in drawing order, so 3*ind indexes that
                // fragment's triple.
                int ind = 0;
                for(int i = 0; i < output.Count; i++) {
                    System.Collections.Generic.List<TextSegment> chunks = output[i].HTMLFragments;
                    for(int j = 0; j < chunks.Count; j++) {
                        if(chunks[j].Font.Underline || chunks[j].Font.Strikethrough || chunks[j].Font.Overline) {
                            // Thickness and the strike and overline offsets use the box font, not
                            // the fragment font.
                            double thickness = font.MeasureString("i");
                            double widthOfM = font.MeasureString("m");
                            // If the thickness is too small, the effect of underline might not be clear.
                            if(thickness == widthOfM) { // for some old fonts, 'i' and 'm' have the same width.
                                thickness = thickness / 10;
                            }
                            else {
                                thickness = thickness / 3;
                            }
                            // Lines in HTML boxes are drawn at three quarters of the computed
                            // thickness.
                            PDFPen linePen = new PDFPen(chunks[j].FillColor.Color, thickness * 0.75);
                            if(chunks[j].Font.Underline) {
                                double xbegin = boundingBox[3 * ind];
                                double ybegin = boundingBox[3 * ind + 1] + thickness;
                                double xend = xbegin + boundingBox[3 * ind + 2];
                                double yend = (double)boundingBox[3 * ind + 1] + thickness;
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                                this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                            }
                            if(chunks[j].Font.Strikethrough) {
                                double xbegin = boundingBox[3 * ind];
                                double ybegin = (double)boundingBox[3 * ind + 1] - (double)font.AbsoluteHeight / 2;
                                double xend = xbegin + boundingBox[3 * ind + 2];
                                double yend = (double)boundingBox[3 * ind + 1] - (double)font.AbsoluteHeight / 2;
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                                this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                            }
                            if(chunks[j].Font.Overline) {
                                double xbegin = boundingBox[3 * ind];
                                double ybegin = (double)boundingBox[3 * ind + 1] - (double)font.AbsoluteHeight;
                                double xend = xbegin + boundingBox[3 * ind + 2];
                                double yend = (double)boundingBox[3 * ind + 1] - (double)font.AbsoluteHeight;
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                                ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                                this.DrawLine(linePen, xbegin, ybegin, xend, yend);
                            }
                        }
                        ind++;
                    }
                }
                ind = 0;
                for(int i = 0; i < output.Count; i++) {
                    System.Collections.Generic.List<TextSegment> chunks = output[i].HTMLFragments;
                    for(int j = 0; j < chunks.Count; j++) {
                        if(!String.IsNullOrEmpty(chunks[j].Link)) {
                            double xbegin = (double)boundingBox[3 * ind];
                            double ybegin = (double)boundingBox[3 * ind + 1];
                            double xend = xbegin + boundingBox[3 * ind + 2];
                            double yend = (double)boundingBox[3 * ind + 1];
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xbegin, ybegin, textFormatOptions.Orientation, out xbegin, out ybegin);
                            ColorSpaceInfo.RotatePoint(fLeft, fTop, xend, yend, textFormatOptions.Orientation, out xend, out yend);
                            PDFURIAction urlAction = new PDFURIAction();
                            urlAction.URI = chunks[j].Link;
                            PDFLinkAnnotation linkAnnotation = new PDFLinkAnnotation();
                            linkAnnotation.DisplayRectangle = new DisplayRectangle(
                                xbegin,
                                ybegin - chunks[j].Font.AbsoluteHeight,
                                xend - xbegin,
                                chunks[j].Font.AbsoluteHeight
                            );
                            linkAnnotation.Action = urlAction;
                            linkAnnotation.Border = new PDFAnnotationBorder(0, PDFBorderStyle.Solid);
                            linkAnnotation.Color = null;
                            if(page != null) {
                                page.Annotations.Add(linkAnnotation);
                            }
                        }
                        ind++;
                    }

                }
            }           
        }
        #endregion Draw Html Text Box
        #endregion Draw text box

        #region Draw shading
        /// <summary>
        /// Draws a shading.
        /// </summary>
        /// <param name="shading">A <see cref="PDFShading"/>.</param>
        public void DrawShading(PDFShading shading) {
            if(shading == null) {
                throw new ArgumentNullException("shading", "shading cannot be null.");
            }
            // The coordinates are written into the shading dictionary at draw time, so changes
            // made to the points before each draw take effect.
            switch(shading.Type) {
                case PDFShadingType.Axial:
                    PDFAxialShading axialShading = shading as PDFAxialShading;
                    if(axialShading.StartPoint == null) {
                        throw new ArgumentException("StartPoint cannot be null for an axial shading.", "shading");
                    }
                    if(axialShading.EndPoint == null) {
                        throw new ArgumentException("EndPoint cannot be null for an axial shading.", "shading");
                    }
                    axialShading.ShadingObject.Dictionary["/Coords"] = new PDFArray(new double[] { axialShading.StartPoint.X, axialShading.StartPoint.Y, axialShading.EndPoint.X, axialShading.EndPoint.Y });
                    break;
                case PDFShadingType.Radial:
                    PDFRadialShading radialShading = shading as PDFRadialShading;
                    if(radialShading.StartCircleCenter == null) {
                        throw new ArgumentException("StartCircleCenter cannot be null for a radial shading.", "shading");
                    }
                    if(radialShading.EndCircleCenter == null) {
                        throw new ArgumentException("EndCircleCenter cannot be null for a radial shading.", "shading");
                    }
                    radialShading.ShadingObject.Dictionary["/Coords"] =
                        new PDFArray(new double[] {
                            radialShading.StartCircleCenter.X, radialShading.StartCircleCenter.Y, radialShading.StartCircleRadius,
                            radialShading.EndCircleCenter.X, radialShading.EndCircleCenter.Y, radialShading.EndCircleRadius
                        });
                    break;
                default:
                    break;
            }

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary shadings = resources.GetDictionary("/Shading", null);
            if(shadings == null) {
                shadings = new PDFDictionary();
                resources.SetDictionary("/Shading", shadings);
            }
            
            // The shading is registered under its name before the sh operator refers to it.
            shadings.SetCosObject(shading.Name, shading.ShadingObject);

            ColorSpaceInfo.PaintShading(this.RawStream.InternalStream, shading.Name);
        }
        #endregion Draw shading

        #region Clip region
        /// <summary>
        /// Sets a clip region.
        /// </summary>
        /// <param name="clipPath">Path to use as clip region.</param>
        public void SetClipRegion(PDFPath clipPath) {
            this.SetClipRegion(clipPath, PDFFillMode.NonZeroWinding);
        }

        /// <summary>
        /// Sets a clip region.
        /// </summary>
        /// <param name="clipPath">Path to use as clip region.</param>
        /// <param name="fillMode">Algorithm used to determine the insideness of the path.</param>
        public void SetClipRegion(PDFPath clipPath, PDFFillMode fillMode) {
            #region Parameter validation
            if(clipPath == null) {
                throw new ArgumentNullException("clipPath", "clipPath cannot be null.");
            }
            #endregion Parameter validation

            // The pushed state is paired with the save operator written below. ResetClipRegion
            // pops both together, which keeps the managed stack and the stream's save/restore
            // nesting in step.
            CanvasGraphicsState newState = new CanvasGraphicsState(this.ActiveCanvasState);
            this.canvasStateStack.Push(newState);
            
            ColorSpaceInfo.SaveState(this.RawStream.InternalStream);
            clipPath.Stream.WriteTo(this.RawStream.InternalStream);
            if(fillMode == PDFFillMode.NonZeroWinding) {
                ColorSpaceInfo.ClipNonZero(this.RawStream.InternalStream);
            }
            else {
                ColorSpaceInfo.ClipEvenOdd(this.RawStream.InternalStream);
            }
        }

        /// <summary>
        /// Resets a clip region.
        /// </summary>
        public void ResetClipRegion() {
            // The bottom state is kept, so an unmatched reset writes no restore operator and does
            // not unbalance the stream.
            if(this.canvasStateStack.Count > 1) {
                ColorSpaceInfo.RestoreState(this.RawStream.InternalStream);
                this.canvasStateStack.Pop();
            }
        }

        /// <summary>
        /// Save the current graphic state onto graphic engine operator stack.
        /// </summary>
        public void SaveGraphicState() {
            CanvasGraphicsState newState = new CanvasGraphicsState(this.ActiveCanvasState);
            this.canvasStateStack.Push(newState);
            ColorSpaceInfo.SaveState(this.RawStream.InternalStream);
        }

        /// <summary>
        /// Restores the graphic state from graphic operator stack saved by method SaveGraphicState.
        /// </summary>
        public void RestoreGraphicState() {
            // The same guard as ResetClipRegion applies. A restore with no matching save is
            // silently ignored.
            if(this.canvasStateStack.Count > 1) {
                ColorSpaceInfo.RestoreState(this.RawStream.InternalStream);
                this.canvasStateStack.Pop();
            }
        }
        #endregion Clip region

        #region Set extended graphic state
        /// <summary>
        /// Sets an extended graphic state.
        /// </summary>
        /// <param name="extendedGraphicState">Extended graphic state.</param>
        public void SetExtendedGraphicState(PDFExtendedGraphicState extendedGraphicState) {
            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary extendedGraphicStates = resources.GetDictionary("/ExtGState", null);
            if(extendedGraphicStates == null) {
                extendedGraphicStates = new PDFDictionary();
                resources.SetDictionary("/ExtGState", extendedGraphicStates);
            }
            // An equivalent graphics state already in the resources may replace this one, so
            // repeated settings share one entry.
            extendedGraphicState.ExtendedGraphicStateObject = this.graphicsContainer.FindExtGState(resources, extendedGraphicState.ExtendedGraphicStateObject);
                
            extendedGraphicStates.SetCosObject(extendedGraphicState.Name, extendedGraphicState.ExtendedGraphicStateObject);

            ColorSpaceInfo.SetGraphicStateParameters(this.RawStream.InternalStream, extendedGraphicState.Name);
        }

        /// <summary>
        /// Sets overprint mode.
        /// </summary>
        /// <param name="strokeOverprint">Overprint mode for stroking.</param>
        /// <param name="fillOverprint">Overprint mode for filling.</param>
        public void SetOverprint(bool strokeOverprint, bool fillOverprint) {
            PDFExtendedGraphicState egs = new PDFExtendedGraphicState();
            egs.StrokeOverprint = strokeOverprint;
            egs.FillOverprint = fillOverprint;
            // /OPM is always 1. The name encodes the two flags, so stroke on with fill off gives
            // "/Overprint_10" and equal settings share one name.
            egs.Dictionary["/OPM"] = new PDFNumber(1);
            string name = String.Format(System.Globalization.CultureInfo.InvariantCulture, "/Overprint_{0}{1}", strokeOverprint ? 1 : 0, fillOverprint ? 1 : 0);
            egs.ExtendedGraphicStateObject.Dictionary.SetName("/Name", name);

            this.SetExtendedGraphicState(egs);
        }

        /// <summary>
        /// Sets a transparency.
        /// </summary>
        /// <param name="transparency">Transparency value in range [0..100].</param>
        public void SetTransparency(double transparency) {
            // Input is clamped to 0–100.
            if(transparency > 100) {
                transparency = 100;
            }
            if(transparency < 0) {
                transparency = 0;
            }
            PDFExtendedGraphicState egs = new PDFExtendedGraphicState();
            // Transparency is the complement of alpha on the same 0–100 scale. Example: 25 gives
            // alpha 75 and the name "/Transparency_25".
            egs.StrokeAlpha = 100.0 - transparency;
            egs.FillAlpha = 100.0 - transparency;
            string name = String.Format(System.Globalization.CultureInfo.InvariantCulture, "/Transparency_{0:0.########}", transparency);
            egs.ExtendedGraphicStateObject.Dictionary.SetName("/Name", name);

            this.SetExtendedGraphicState(egs);
        }

        /// <summary>
        /// Sets a blend mode.
        /// </summary>
        /// <param name="blendMode">Blend mode.</param>
        public void SetBlendMode(PDFBlendMode blendMode) {
            PDFExtendedGraphicState egs = new PDFExtendedGraphicState();
            egs.BlendMode = blendMode;

            this.SetExtendedGraphicState(egs);
        }
        #endregion Set extended graphic state

        #region Custom graphic operator
        /// <summary>
        /// Draws a graphic operator.
        /// </summary>
        /// <param name="op">A <see cref="PDFGraphicOperator"/> object.</param>
        public void DrawGraphicOperator(PDFGraphicOperator op) {
            if(op == null) {
                throw new ArgumentNullException("op");
            }

            // Operators taken from another container may name resources that exist only there. The
            // matching entry is copied into this container first, so the operator resolves.
            PDFDictionary resourceSource = null;
            if(op.Context != null) {
                resourceSource = op.Context.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            }
            
            PDFDictionary resourceTarget = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resourceTarget == null) {
                resourceTarget = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary["/Resources"] = resourceTarget;
            }

            if(resourceSource != null) {
                // Only named operators read their parameters. Other operators are written
                // unchanged.
                PDFCosObjectParamOperator cosOp = op as PDFCosObjectParamOperator;
                switch(op.Name) {
                    case "CS":
                    case "cs":
                        PDFDictionary resourceSourceTypedDictionary = resourceSource.GetDictionary("/ColorSpace", null);
                        if(resourceSourceTypedDictionary != null) {
                            string resourceName = cosOp.Parameters[0].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/ColorSpace", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/ColorSpace"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    case "gs":
                        resourceSourceTypedDictionary = resourceSource.GetDictionary("/ExtGState", null);
                        if(resourceSourceTypedDictionary != null) {
                            string resourceName = cosOp.Parameters[0].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/ExtGState", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/ExtGState"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    case "Do":
                        resourceSourceTypedDictionary = resourceSource.GetDictionary("/XObject", null);
                        if(resourceSourceTypedDictionary != null) {
                            string resourceName = cosOp.Parameters[0].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/XObject", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/XObject"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    case "Tf":
                        resourceSourceTypedDictionary = resourceSource.GetDictionary("/Font", null);
                        if(resourceSourceTypedDictionary != null) {
                            string resourceName = cosOp.Parameters[0].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/Font", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/Font"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    case "sh":
                        resourceSourceTypedDictionary = resourceSource.GetDictionary("/Shading", null);
                        if(resourceSourceTypedDictionary != null) {
                            string resourceName = cosOp.Parameters[0].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/Shading", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/Shading"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    case "BDC":
                    case "DP":
                        resourceSourceTypedDictionary = resourceSource.GetDictionary("/Properties", null);
                        if(resourceSourceTypedDictionary != null) {
                            // For marked content the property name is the second operand. The
                            // first is the tag.
                            string resourceName = cosOp.Parameters[1].ToString();
                            PDFObject resource = resourceSourceTypedDictionary[resourceName];
                            if(resource != null) {
                                PDFDictionary resourceTargetTypedDictionary = resourceTarget.GetDictionary("/Properties", null);
                                if(resourceTargetTypedDictionary == null) {
                                    resourceTargetTypedDictionary = new PDFDictionary();
                                    resourceTarget["/Properties"] = resourceTargetTypedDictionary;
                                }
                                resourceTargetTypedDictionary[resourceName] = resource;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // The operator is written after its resource has been copied.
            op.WriteOperator(this.RawStream.InternalStream);
        }
        #endregion Custom graphic operator

        #region Coordinate system management
        public virtual void ResetCoordinateSystem() {
            // These methods run only when the container has a /BBox. Otherwise nothing is written.
            PDFArray cooridantes = this.graphicsContainer.GraphicsContainerObject.Dictionary["/BBox"] as PDFArray;
            if(cooridantes != null) {
                double[] coordinates = cooridantes.ToDoubleArray();
                ColorSpaceInfo.WriteCoordinateSystemReset(this.RawStream.InternalStream,
                    coordinates[0], coordinates[1],
                    coordinates[2], coordinates[3], 0);
            }
        }

        public virtual void SetupCoordinateSystem() {
            PDFArray cooridantes = this.graphicsContainer.GraphicsContainerObject.Dictionary["/BBox"] as PDFArray;
            if(cooridantes != null) {
                double[] coordinates = cooridantes.ToDoubleArray();
                ColorSpaceInfo.WriteCoordinateSystemSetup(this.RawStream.InternalStream,
                    coordinates[0], coordinates[1],
                    coordinates[2], coordinates[3], 0);
            }
        }

        internal void ConcatenateMatrix(double m11, double m12, double m21, double m22, double dx, double dy)
        {            
            // Every matrix concatenated through this path is wrapped in a save. PopGraphicState
            // restores it, so each call must be balanced by one pop.
            this.SaveGraphicState();
            ColorSpaceInfo.ConcatenateTransform(this.RawStream.InternalStream, m11, m12, m21, m22, dx, dy);
        }       

        internal void ApplyMatrix(double m11, double m12, double m21, double m22, double dx, double dy)
        {
            // An identity matrix is treated as a request to undo the last concatenation. It pops
            // the saved state and does not push a new one.
            if (m11 == 1 && m12 == 0 && m21 == 0 && m22 == 1 && dx == 0 && dy == 0)
            {
                PopGraphicState();
                return;
            }
            this.ConcatenateMatrix(m11, m12, m21, m22, dx, dy);
        }

        internal void ConcatenateTranslation(double dx, double dy)
        {
            this.ConcatenateMatrix(1, 0, 0, 1, dx, dy);
        }        

        internal void ConcatenateScale(double sx, double sy)
        {
            this.ConcatenateMatrix(sx, 0, 0, sy, 0, 0);
        }

        internal void ConcatenateRotation(double rotate)
        {
            // The angle is reduced to float precision before it is written to the matrix.
            float sinus = (float)Math.Sin(rotate * Math.PI / 180);
            float cosinus = (float)Math.Cos(rotate * Math.PI / 180);
            this.ConcatenateMatrix(cosinus, sinus, -sinus, cosinus, 0, 0);
        }

        internal void PopGraphicState()
        {
            this.RestoreGraphicState();
        }
        #endregion

        #region Local coordinate system managment
        /// <summary>
        /// Sets the scale of unit logical to PDF unit.
        /// </summary>
        /// <param name="logicalUnit">The scale of the new unit.</param>
        public void SetLogicalUnit(PDFLogicalUnitBase logicalUnit) {
            if(logicalUnit == null) {
                throw new ArgumentNullException("logicalUnit", "logicalUnit cannot be null.");
            }
            // The factor is divided by the current scale because the new transform multiplies the
            // existing one. Example: current ScaleX 2 and a new unit of 3 write 1.5, so the net
            // scale becomes 3.
            ColorSpaceInfo.ConcatenateTransform(this.RawStream.InternalStream,
                logicalUnit.ToPDFUnitX(1) / this.ActiveCanvasState.ScaleX, 0, 0,
                logicalUnit.ToPDFUnitY(1) / this.ActiveCanvasState.ScaleY, 0, 0);
            // The absolute scale is recorded so the next SetLogicalUnit can compute its relative
            // factor.
            this.ActiveCanvasState.ScaleX = logicalUnit.ToPDFUnitX(1);
            this.ActiveCanvasState.ScaleY = logicalUnit.ToPDFUnitY(1);
        }

        /// <summary>
        /// Sets the origin of the coordinate system corresponding to logical unit.
        /// </summary>
        /// <param name="newXAxisOrigin">The new coordinate of x origin measured in current coordinate system.</param>
        /// <param name="newYAxisOrigin">The new coordinate of y origin measured in current coordinate system.</param>
        public void SetOrigin(double newXAxisOrigin, double newYAxisOrigin) {
            ColorSpaceInfo.ConcatenateTransform(this.RawStream.InternalStream, 1, 0, 0, 1, newXAxisOrigin, newYAxisOrigin);
        }

        /// <summary>
        /// Sets the direction of the axis corresponding to logical unit.
        /// </summary>
        /// <param name="xAxisDirection">The new direction of x axis measured in current coordinate system.</param>
        /// <param name="yAxisDirection">The new direction of y axis measured in current coordinate system.</param>
        public void SetAxesDirection(PDFXAxisDirection xAxisDirection, PDFYAxisDirection yAxisDirection) {
            // An axis is flipped only when its direction actually changes. Setting the same
            // direction again writes an identity scale for that axis.
            int xscale = (xAxisDirection == this.ActiveCanvasState.XAxisDirection) ? 1 : -1;
            int yscale = (yAxisDirection == this.ActiveCanvasState.YAxisDirection) ? 1 : -1;

            this.ActiveCanvasState.XAxisDirection = xAxisDirection;
            this.ActiveCanvasState.YAxisDirection = yAxisDirection;
            // The state is updated before the transform is written, so later drawing calls see the
            // new directions.
            ColorSpaceInfo.ConcatenateTransform(this.RawStream.InternalStream, xscale, 0, 0, yscale, 0, 0);
        }
		#endregion

        #region Transform managment
        /// <summary>
        /// Directly multiplies the specified matrix with the current transformation matrix
        /// and applies the new transformation matrix.
        /// </summary>
        /// <param name="m11">Value of position (1, 1) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the x scale.</param>
        /// <param name="m12">Value of position (1, 2) in the transformation matrix to be multiplied with the current transformation matrix.</param>
        /// <param name="m21">Value of position (2, 1) in the transformation matrix to be multiplied with the current transformation matrix.</param>
        /// <param name="m22">Value of position (2, 2) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the y scale.</param>
        /// <param name="dx">Value of position (3, 1) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the x translation (horizontal shift).</param>
        /// <param name="dy">Value of position (3, 2) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the y translation (vertical shift).</param>
        public void MultiplyTransform(double m11, double m12, double m21, double m22, double dx, double dy) {
            ColorSpaceInfo.ConcatenateTransform(this.RawStream.InternalStream, m11, m12, m21, m22, dx, dy);
        }

        /// <summary>
        /// Directly multiplies the translation matrix with the current transformation matrix
        /// and applies the new transformation matrix.
        /// </summary>
        /// <param name="dx">Value of position (3, 1) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the x translation (horizontal shift).</param>
        /// <param name="dy">Value of position (3, 2) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the y translation (vertical shift).</param>
        public void TranslateTransform(double dx, double dy) {
            this.MultiplyTransform(1, 0, 0, 1, dx, dy);
        }

        /// <summary>
        /// Directly multiplies the scaling matrix with the current transformation matrix
        /// and applies the new transformation matrix.
        /// </summary>
        /// <param name="sx">Value of position (1, 1) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the x scale.</param>
        /// <param name="sy">Value of position (2, 2) in the transformation matrix to be multiplied with the current transformation matrix. This member specifies the y scale.</param>
        public void ScaleTransform(double sx, double sy) {
            this.MultiplyTransform(sx, 0, 0, sy, 0, 0);
        }

        /// <summary>
        /// Directly multiplies the rotation matrix with the current transformation matrix
        /// and applies the new transformation matrix.
        /// </summary>
        /// <param name="rotate">Rotation angle specified in degrees.</param>
        public void RotateTransform(double rotate) {
            float sinus = (float)Math.Sin(rotate * Math.PI / 180);
            float cosinus = (float)Math.Cos(rotate * Math.PI / 180);
            this.MultiplyTransform(cosinus, sinus, -sinus, cosinus, 0, 0);
        }
        #endregion Transform managment

        #region barcode
        /// <summary>
        /// Draws barcode.
        /// </summary>
        /// <param name="barcode">Barcode object to draw.</param>
        public void DrawBarcode(PDFBarcode barcode) {
            barcode.Canvas = this;
            barcode.Render();
        }

        /// <summary>
        /// Draws barcode.
        /// </summary>
        /// <param name="barcode"><see cref="PDFBarcode"/> object to draw.</param>
        /// <param name="left">The x-coordinate of the upper-left corner of the barcode.</param>
        /// <param name="top">The y-coordinate of the upper-left corner of the barcode.</param>
        public void DrawBarcode(PDFBarcode barcode, double left, double top) {
            barcode.Left = left;
            barcode.Top = top;
            barcode.Canvas = this;
            barcode.Render();
        }

		/// <summary>
		/// Draws a form x object.
		/// </summary>
        /// <param name="formXObject">A <see cref="PDFFormXObject"/> object.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
        /// <param name="width">The width of the drawn content.</param>
        /// <param name="height">The height of the drawn content.</param>
        public void DrawFormXObject(PDFFormXObject formXObject, double left, double top, double width, double height) {
            this.DrawFormXObject(formXObject, left, top, width, height, 0, PDFContentMirroring.NoMirroring);
        }

		/// <summary>
		/// Draws a Form XObject.
		/// </summary>
        /// <param name="formXObject">A <see cref="PDFFormXObject"/> object.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
        /// <param name="width">The width of the drawn content.</param>
        /// <param name="height">The height of the drawn content.</param>
        /// <param name="orientation">The orientation of the drawn content.</param>
		public void DrawFormXObject(PDFFormXObject formXObject, double left, double top, double width, double height, double orientation) {
		    this.DrawFormXObject(formXObject, left, top, width, height, orientation, PDFContentMirroring.NoMirroring);
		}

		/// <summary>
		/// Draws a Form XObject.
		/// </summary>
        /// <param name="formXObject">A <see cref="PDFFormXObject"/> object.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
        /// <param name="width">The width of the drawn content.</param>
        /// <param name="height">The height of the drawn content.</param>
        /// <param name="contentMirroring">A <see cref="PDFContentMirroring"/> object that specifies if the content should be mirroring or not.</param>
        public void DrawFormXObject(PDFFormXObject formXObject, double left, double top, double width, double height, PDFContentMirroring contentMirroring) {
            this.DrawFormXObject(formXObject, left, top, width, height, 0, contentMirroring);
        }

		/// <summary>
		/// Draws a Form XObject.
		/// </summary>
        /// <param name="formXObject">A <see cref="PDFFormXObject"/> object.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
        /// <param name="width">The width of the drawn content.</param>
        /// <param name="height">The height of the drawn content.</param>
        /// <param name="orientation">The orientation of the drawn content.</param>
        /// <param name="contentMirroring">A <see cref="PDFContentMirroring"/> object that specifies if the content should be mirroring or not.</param>
        public void DrawFormXObject(PDFFormXObject formXObject, double left, double top, double width, double height, double orientation, PDFContentMirroring contentMirroring) {
            if(formXObject == null) {
                throw new ArgumentNullException("formXObject", "formXObject cannot be null");
            }
            if(width == 0) {
                throw new ArgumentOutOfRangeException("width", "Form XObject width cannot be zero");
            }
            if(height == 0) {
                throw new ArgumentOutOfRangeException("height", "Form XObject height cannot be zero");
            }

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
            if(xObjects == null) {
                xObjects = new PDFDictionary();
                resources.SetDictionary("/XObject", xObjects);
            }

            // The form is registered under its name before the Do operator refers to it.
            xObjects.SetCosObject(formXObject.Name, formXObject.GraphicsContainerObject);
            
            int xAxisMirroring = (contentMirroring & PDFContentMirroring.XAxisMirroring) == PDFContentMirroring.XAxisMirroring ? -1 : 1;
            int yAxisMirroring = (contentMirroring & PDFContentMirroring.YAxisMirroring) == PDFContentMirroring.YAxisMirroring ? -1 : 1;

			// This makes the same bottom-to-top adjustment as DrawImage, forcing X mirroring.
			if(this.ActiveCanvasState.YAxisDirection == PDFYAxisDirection.BottomToTop) {
                // If need to change the drawing direction, mirroring must be changed here.
                xAxisMirroring = -1;
                // PDF coordinate system uses SW vertice as the origin which corresponds to the top left point on the logical drawing surface that Windows Forms uses.
                // Need to adjust the angle considering the difference of coordinate systems.
                // Length of axis X and axis -Y are always strictly positive
                // So if orientation is below 360, we need to transform the position 
                // that x = x + sin(angle)*height, y = y - cos(angle)*height
                // to make it consistent with the rotation method in Windows Forms, so there is no need to rotate 360 for the image rotation.
                double sinor = Math.Sin(Math.PI * orientation / 180);
                double cosor = Math.Cos(Math.PI * orientation / 180);
                top -= height* cosor;
                left += height * sinor;
                if (orientation!=0)
					orientation = 360- orientation;
            }

            // The scale maps the form's own size onto the target. Example: a 100-wide form drawn
            // 50 wide gives 0.5.
            ColorSpaceInfo.WriteXObject(this.RawStream.InternalStream, formXObject.Name, left, top, 
				width, height, orientation,
				width / formXObject.Width, height / formXObject.Height,
                xAxisMirroring, yAxisMirroring
			);
        }
		#endregion

		#region Draw content imported from external source
		/// <summary>
		/// Draws an imported content.
		/// </summary>
		/// <param name="importedContent">The imported content to draw.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="width">The width of the drawn content.</param>
		/// <param name="height">The height of the drawn content.</param>
        public void DrawImportedContent(PDFImportedContent importedContent, double left, double top, double width, double height) {
            this.DrawImportedContent(importedContent, left, top, width, height, 0, PDFContentMirroring.NoMirroring);
        }

		/// <summary>
		/// Draws an imported content.
		/// </summary>
		/// <param name="importedContent">The imported content object to draw.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="width">The width of the drawn content.</param>
		/// <param name="height">The height of the drawn content.</param>
		/// <param name="orientation">The orientation of the drawn content.</param>
        public void DrawImportedContent(PDFImportedContent importedContent, double left, double top, double width, double height, double orientation) {
            this.DrawImportedContent(importedContent, left, top, width, height, orientation, PDFContentMirroring.NoMirroring);
        }

		/// <summary>
		/// Draws an imported content.
		/// </summary>
		/// <param name="importedContent">The imported content object to draw.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="width">The width of the drawn content.</param>
		/// <param name="height">The height of the drawn content.</param>
		/// <param name="contentMirroring">The <see cref="PDFContentMirroring"/> enumeration that defines if the drawn content is mirroring or not.</param>
        public void DrawImportedContent(PDFImportedContent importedContent, double left, double top, double width, double height, PDFContentMirroring contentMirroring) {
            this.DrawImportedContent(importedContent, left, top, width, height, 0, contentMirroring);
        }

		/// <summary>
		/// Draws an imported content.
		/// </summary>
		/// <param name="importedContent">The imported content object to draw.</param>
		/// <param name="left">The x-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="top">The y-coordinate of the upper-left corner of the drawn content.</param>
		/// <param name="width">The width of the drawn content.</param>
		/// <param name="height">The height of the drawn content.</param>
		/// <param name="orientation">The orientation of the drawn content.</param>
		/// <param name="contentMirroring">The <see cref="PDFContentMirroring"/> enumeration that defines if the drawn content is mirroring or not.</param>
        public void DrawImportedContent(PDFImportedContent importedContent, double left, double top, double width, double height, double orientation, PDFContentMirroring contentMirroring) {
            if(importedContent == null) {
                throw new ArgumentNullException("importedContent", "Imported content cannot be null");
            }
            if(width == 0) {
                throw new ArgumentOutOfRangeException("width", "Imported content width cannot be zero");
            }
            if(height == 0) {
                throw new ArgumentOutOfRangeException("height", "Imported content height cannot be zero");
            }

            PDFDictionary resources = this.graphicsContainer.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if(resources == null) {
                resources = new PDFDictionary();
                this.graphicsContainer.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
            }
            PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
            if(xObjects == null) {
                xObjects = new PDFDictionary();
                resources.SetDictionary("/XObject", xObjects);
            }
          
            xObjects.SetCosObject(importedContent.Name, importedContent.GraphicsContainerObject);

            int xAxisMirroring = (contentMirroring & PDFContentMirroring.XAxisMirroring) == PDFContentMirroring.XAxisMirroring ? -1 : 1;
            int yAxisMirroring = (contentMirroring & PDFContentMirroring.YAxisMirroring) == PDFContentMirroring.YAxisMirroring ? -1 : 1;

            // Imported content is scaled against its clip size and gets no bottom-to-top
            // adjustment.
            ColorSpaceInfo.WriteXObject(this.RawStream.InternalStream, importedContent.Name, left, top,
                width, height, orientation,
                width / importedContent.ClipWidth, height / importedContent.ClipHeight,
                xAxisMirroring, yAxisMirroring
            );

            if(importedContent.SeparationInfo != null) {
                PDFPage page = this.graphicsContainer as PDFPage;
                if(page != null) {
                    // Only the first separation info set on a page is kept.
                    if(page.SeparationInfo == null) {
                        page.SeparationInfo = importedContent.SeparationInfo;
                    }
                }
            }
        }
        #endregion

        #region Layout Managment
        /// <summary>
        /// Calculates position to split plain text to fit width and height of the rectangle.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the rectangle to fit text into.</param>
        /// <param name="height">The height of the rectangle to fit text into.</param>
        /// <returns>A character index to the char in <see cref="String"/> at which the split happens.</returns>
        public int FitText(string text, PDFFontBase font, double width, double height) {
            return this.FitText(text, font, width, height, new PDFTextFormatOptions());
        }

        /// <summary>
        /// Calculates position to split plain text to fit width and height of the rectangle.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the rectangle to fit text into.</param>
        /// <param name="height">The height of the rectangle to fit text into.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting from fitting</param>
        /// <returns>A character index to the char in <see cref="String"/> at which the split happens.</returns>
        public int FitText(string text, PDFFontBase font, double width, double height, PDFTextFormatOptions textFormatOptions) {
            // The lines that fit are counted with a fixed line height. Example: height 100 with
            // font height 12 and spacing 2 gives 7 lines.
            double lineHeight = textFormatOptions.LineSpacing + font.Height;
            System.Collections.Generic.List<string> output = FormField.PartitionText(text, font, width, textFormatOptions);
            int cntLinesPerPage = (int)(height / lineHeight);
            // If every line fits, the whole length is returned.
            if(cntLinesPerPage >= output.Count) {
                return text.Length;
            }
            else {
                int txtStartIndex = 0;
                // Tabs are searched as spaces, so the line text can be found in the source text.
                string str = text.Replace("\t", " ");
                for(int i = 0; i < cntLinesPerPage; i++) {
                    // Each line is found from the previous end, and the index then moves past its
                    // length. The result is the character index where the next line starts.
                    txtStartIndex = str.IndexOf(output[i].Trim(new char[] { '\r', '\n' }), txtStartIndex);
                    txtStartIndex += output[i].Length;
                }
                return txtStartIndex;
            }
        }

        /// <summary>
        /// Calculates height of the text box after plain text partitions.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <returns>Height of the text box calculated from number of lines in partitioned text, font height, line spacing.</returns>
        public double GetTextBoxHeight(string text, PDFFontBase font, double width) {
            return this.GetTextBoxHeight(text, font, width, new PDFTextFormatOptions());
        }

        /// <summary>
        /// Calculates height of the text box after plain text partitions.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting.</param>
        /// <returns>Height of the text box calculated from number of lines in partitioned text, font height, line spacing.</returns>
        public double GetTextBoxHeight(string text, PDFFontBase font, double width, PDFTextFormatOptions textFormatOptions) {
            if(textFormatOptions == null) {
                textFormatOptions = new PDFTextFormatOptions();
            }
            System.Collections.Generic.List<string> output = FormField.PartitionText(text, font, width, textFormatOptions);

            // Spacing falls between lines only. Example: 3 lines of height 12 with spacing 2 give
            // 40.
            return output.Count * font.Height + (output.Count - 1) * textFormatOptions.LineSpacing;
        }

        /// <summary>
        /// Calculates a width of the last line of the text box after plain text partitions.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting.</param>
        /// <returns>The width of the last line of the text.</returns>
        public double GetTextBoxLastLineWidth(string text, PDFFontBase font, double width, PDFTextFormatOptions textFormatOptions) {
            System.Collections.Generic.List<string> output = FormField.PartitionText(text, font, width, textFormatOptions);
            // This assumes the split returns at least one line.
            return font.MeasureString(output[output.Count - 1]);
        }

        /// <summary>
        /// Calculates a character index at which the split happens for text in HTML.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the rectangle to fit text into.</param>
        /// <param name="height">The height of the rectangle to fit text into.</param>
        /// <returns>Character index at which the split happens.</returns>
        public int FitHtmlText(string text, int startDisplayFrom, PDFFontBase font, double width, double height) {
            return this.FitHtmlText(text, startDisplayFrom, font, width, height, new PDFTextFormatOptions());
        }

        /// <summary>
        /// Calculates a character index at which the split happens for text in HTML.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the rectangle to fit text into.</param>
        /// <param name="height">The height of the rectangle to fit text into.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting from fitting</param>
        /// <returns>Character index at which the split happens.</returns>
        public int FitHtmlText(string text, int startDisplayFrom, PDFFontBase font, double width, double height, PDFTextFormatOptions textFormatOptions) {
            double currentHeight = 0;
            System.Collections.Generic.List<TextLine> lines = FormField.PartitionText(text, startDisplayFrom, font, null, null, width, textFormatOptions, new ObjectDictionary());
           
            int k = 0;
            // Line heights and spacing are added until the height is passed. The loop runs one
            // line too far when it overflows, and the decrement below takes that line back.
            for(; k < lines.Count && currentHeight <= height; k++) {
                TextLine line = lines[k];
               
                // Font size is used here rather than font height, unlike GetHtmlTextBoxHeight.
                currentHeight += line.MaxHeightFont.Size;
                if(k > 0) {
                    currentHeight += textFormatOptions.LineSpacing;
                }
            }
            if(currentHeight > height) {
                k--;
            }

            string str = text;
            if(k >= lines.Count) {
                // The result counts characters from startDisplayFrom.
                return str.Length - startDisplayFrom;
            }

            int txtStartIndex = startDisplayFrom;
            for(int i = 0; i < k; i++) {
                TextLine line = lines[i];
                for(int jj = 0; jj < line.HTMLFragments.Count; jj++) {
                    TextSegment fr = line.HTMLFragments[jj];
                    // Fragment text may differ from the source, for example after entity
                    // conversion. When the plain search fails, the converted form is searched.
                    int nextIndex = str.IndexOf(fr.Text, txtStartIndex);
                    if(nextIndex == -1) {
                        string nextTxt = CharacterMap.RegExp(fr.Text, true);
                        nextIndex = str.IndexOf(nextTxt, txtStartIndex);
                    }
                    txtStartIndex = nextIndex + fr.Text.Length;
                }
            }
            return txtStartIndex - startDisplayFrom;
        }

        /// <summary>
        /// Calculates height of the text box after partitions for html text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <returns>Height of the text box.</returns>
        public double GetHtmlTextBoxHeight(string text, int startDisplayFrom, PDFFontBase font, double width) {
            return this.GetHtmlTextBoxHeight(text, startDisplayFrom, font, width, new PDFTextFormatOptions());
        }

        /// <summary>
        /// Calculates height of the text box after partitions for html text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting.</param>
        /// <returns>Height of the text box calculated from number of lines in partitioned text, font height, line spacing.</returns>
        public double GetHtmlTextBoxHeight(string text, int startDisplayFrom, PDFFontBase font, double width, PDFTextFormatOptions textFormatOptions) {
            double height = 0;

            System.Collections.Generic.List<TextLine> output = FormField.PartitionText(text, startDisplayFrom, font, null, null, width, textFormatOptions, new ObjectDictionary());
            for(int i = 0; i < output.Count; i++) {
                // Spacing is added for every line, including the first.
                height += textFormatOptions.LineSpacing;
                height += output[i].MaxHeightFont.Height;
            }

            return height;
        }

        /// <summary>
        /// Calculates a width of the last line of the text box after plain text partitions.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <returns>The width of the last line of the text.</returns>
        public double GetHtmlTextBoxLastLineWidth(string text, int startDisplayFrom, PDFFontBase font, double width) {
            return this.GetHtmlTextBoxLastLineWidth(text, startDisplayFrom, font, width, new PDFTextFormatOptions());
        }

        /// <summary>
        /// Calculates a width of the last line of the text box after partitions for html text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="startDisplayFrom">Index of char in <see cref="String"/> from which to start draw the <see cref="String"/>.</param>
        /// <param name="font">Type of the font used in drawing operations.</param>
        /// <param name="width">The width of the text box.</param>
        /// <param name="textFormatOptions">Specifies text layout properties for formatting.</param>
        /// <returns>The width of the last line of the text.</returns>
        public double GetHtmlTextBoxLastLineWidth(string text, int startDisplayFrom, PDFFontBase font, double width, PDFTextFormatOptions textFormatOptions) {
            System.Collections.Generic.List<TextLine> output = FormField.PartitionText(text, startDisplayFrom, font, null, null, width, textFormatOptions, new ObjectDictionary());
            return output[output.Count - 1].LineWidth;
        }
        #endregion Layout Managment

        #region Text rendering parameters
        /// <summary>
        /// Sets character spacing (a state parameter for text).
        /// </summary>
        /// <param name="cs">An additional space value (in unscaled text space units)
        /// to be added to the horizontal or vertical component of the glyph’s displacement.
        /// For vertical writing, a positive value of cs reduces the spacing between characters.
        /// If the font’s writing mode is vertical, or the current transformation matrix (CTM)
        /// causes the text to be rotated so that its baseline runs vertically, the spacing is applied to
        /// the vertical component of the glyph’s displacement; otherwise, it is applied to the horizontal component.</param>
        public void SetCharSpace(double cs) {
            ColorSpaceInfo.SetCharSpacing(this.RawStream.InternalStream, cs);
        }

        /// <summary>
        /// Sets word spacing (a state parameter for text). Works only with simple fonts or CID fonts with a single-byte encoding.
        /// </summary>
        /// <param name="ws">An additional space value (in unscaled text space units)
        /// to be added to the horizontal or vertical component of a character displacement.
        /// For vertical writing, a positive value of ws reduces the spacing between words.
        /// If the font’s writing mode is vertical, or the current transformation matrix (CTM)
        /// causes the text to be rotated so that its baseline runs vertically, the spacing is applied to
        /// the vertical component of the glyph’s displacement; otherwise, it is applied to the horizontal component.</param>
        public void SetWordSpace(double ws) {
            ColorSpaceInfo.SetWordSpacing(this.RawStream.InternalStream, ws);
        }


        /// <summary>
        /// Sets horizontal scaling (a state parameter for text).
        /// </summary>
        /// <param name="hs">Horizontal scaling by which glyphs shall be stretched, compressed or left unchanged.</param>
        public void SetHorizontalScaling(double hs) {
            ColorSpaceInfo.SetHorizontalScaling(this.RawStream.InternalStream, hs);
        }
        #endregion Text rendering parameters

        #region Clear and direct drawing
        /// <summary>
        /// Deletes everything drawn with this object.
        /// </summary>
		/// <remarks>
		/// All graphic state is reset to default.
		/// </remarks>
        public void Clear() {
            ResetContentStream();
            // After the reset the stream is empty, so re-assigning the same rectangle writes a new
            // setup prefix in front of all later drawing. This assumes boundingRectangle is not
            // null.
            this.BoundingRectangle = this.boundingRectangle;
        }

        /// <summary>
        /// Prints a directly the specified buffer onto the contents stream (ASCII or binary)
        /// </summary>
        /// <param name="buffer">Buffer to draw.</param>
        public void DrawDirect(byte[] buffer) {
            #region Parameter validation
            if(buffer == null) {
                throw new ArgumentNullException("buffer");
            }
            #endregion Parameter validation

            DrawDirect(buffer, 0, buffer.Length);
        }

        /// <summary>
		/// Prints a directly the specified buffer onto the contents stream (ASCII or binary)
		/// </summary>
		/// <param name="buffer">Buffer to draw.</param>
		public void DrawDirect(byte[] buffer, int offset, int count) {
            #region Parameter validation
            if(buffer == null) {
				throw new ArgumentNullException("buffer");
			}
            #endregion Parameter validation

            // Bytes are written at the current stream position, with no check that they form valid
            // operators.
            this.RawStream.InternalStream.Write(buffer, offset, count);
        }
        #endregion
        #region ToString
        /// <summary>
        /// Returns a string representation of this container.
        /// </summary>
        public override string ToString() {
            // The decoded stream is turned back into text with the library's own text encoding.
            byte[] content = this.RawStream.DecodedStream;
            return CharacterMap.TextEncoding.GetString(content, 0, content.Length);
        }
        #endregion ToString
        #endregion Public Methods
    }
}

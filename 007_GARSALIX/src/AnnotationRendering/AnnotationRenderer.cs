/*
 * Renders one PDF annotation into a cached bitmap, draws it and its selection marks onto a page
 * display, and turns pixel drags into moves or resizes of the annotation. RebuildAppearance
 * interprets the appearance stream into an operator list, scaled so the stream's /BBox fills the
 * /Rect. RenderImage replays that list into a PixelBuffer. UpdateBounds sets the pixel offset and
 * size that the drawing and hit-area methods use, and MoveOrResize edits them during a drag.
 * RebuildAppearance must run before RenderImage so the operators and captured rect size exist,
 * UpdateBounds must run before drawing, and Dispose releases the bitmap and operators.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfContent;

namespace AnnotationRendering
{
    internal class AnnotationRenderer : IDisposable
    {
        /// <summary>
        /// Converts between PDF and display coordinates for DrawHandles and MoveOrResize, and gives
        /// the page's display location.
        /// </summary>
        private PageRenderer pageRenderer;
        private PDFAnnotation annotation;
        /// <summary>
        /// Set by MoveOrResize: true after an edge or corner drag, false after a plain move.
        /// </summary>
        private bool resized;
        private bool visible;
        /// <summary>
        /// Drawing operators produced from the appearance stream. This object owns them and
        /// disposes them on a reset rebuild and in Dispose.
        /// </summary>
        private List<PdfRendering.OperatorContext> operators;
        /// <summary>
        /// Bitmap cached by RenderImage. While it is null, the next RenderImage call renders even
        /// without force.
        /// </summary>
        private PixelBuffer imageBuffer;
        /// <summary>
        /// Top-left corner in device pixels, relative to the page's display origin.
        /// </summary>
        private Point offset;
        private Size size;
        /// <summary>
        /// Width and height of /Rect when the operators were last built. RenderImage divides the
        /// current rect size by these, so an older operator list is stretched to fit a changed
        /// rect.
        /// </summary>
        private double rectWidth;
        private double rectHeight;

        /// <summary>
        /// Starts visible with no operators and no bitmap. Offset and size stay zero until
        /// UpdateBounds runs.
        /// </summary>
        internal AnnotationRenderer(PDFAnnotation annotation, PageRenderer pageRenderer)
        {
            this.annotation = annotation;
            this.pageRenderer = pageRenderer;
            this.operators = new List<PdfRendering.OperatorContext>();
            this.resized = false;
            this.visible = true;
        }
        internal PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
            }
        }
        /// <summary>
        /// When false, every draw, fill, outline, border and handle method does nothing.
        /// </summary>
        internal void SetVisible(bool value)
        {
            this.visible = value;
        }
        internal Point GetOffset()
        {
            return this.offset;
        }

        internal Size GetSize()
        {
            return this.size;
        }
        /// <summary>
        /// Builds the operator list only when it is empty or reset is true. Example: /Rect [100 200
        /// 300 250] gives width 200 and height 50. A /BBox of [0 0 100 25] with an identity /Matrix
        /// then gives scale 2 on both axes, so the stream draws across the full rect.
        /// </summary>
        internal void RebuildAppearance(Hashtable resourceCache, Hashtable objectCache, bool reset)
        {
            // Absolute differences let the rect corners come in either order.
            PdfArray rectArray = this.annotation.GetDictionary().GetArray("/Rect", null);
            double[] rectValues = rectArray.ToDoubleArray();

            double width = Math.Abs(rectValues[2] - rectValues[0]);
            double height = Math.Abs(rectValues[3] - rectValues[1]);

            // A zero-size rect returns at once, keeping the old operators and captured rect size.
            if ((width == 0) || (height == 0))
                return;

            // A reset disposes the old operators so the list is empty and gets rebuilt below.
            // Without a reset, an existing list is reused unchanged.
            if (reset)
            {
                for (var i = 0; i < this.operators.Count; i++)
                {
                    this.operators[i].Dispose();
                }
                this.operators.Clear();
            }

            if (this.operators.Count == 0)
            {
                PdfStreamObject appearance = this.annotation.GetAppearanceStream();

                // With no appearance stream, the annotation is asked to create one. If it still
                // has none, the operator list stays empty.
                if (appearance == null)
                {
                    this.annotation.CreateAppearance();
                    appearance = this.annotation.GetAppearanceStream();
                }
                if (appearance != null)
                {
                    PdfDictionary resources = appearance.GetDictionary().GetSubDictionary("/Resources", null);
                    PdfRendering.PdfGraphicsState graphicsState = new PdfRendering.PdfGraphicsState();
                    PdfDictionary appearanceDictionary = appearance.GetDictionary();
                    string key = "/Matrix";
                    double[] identity = new double[] { 1, 0, 0, 1, 0, 0 };
                    // A missing /Matrix falls back to the identity.
                    PdfArray matrixArray = appearanceDictionary.GetArray(key, new PdfArray(identity));
                    PDFMatrix appearanceMatrix = new PDFMatrix(matrixArray.ToDoubleArray());
                    double angle = ViewerRendering.MatrixGeometry.GetRotationAngle(appearanceMatrix);

                    rectWidth = width;
                    rectHeight = height;

                    PdfArray bboxArray = appearance.GetDictionary().GetArray("/BBox", null);
                    double[] bbox = bboxArray.ToDoubleArray();
                    // Only an unrotated identity matrix moves the /BBox origin to 0,0. For
                    // example, a /BBox of [10 10 110 35] is translated by -10, -10 so drawing
                    // starts at the rect corner.
                    if ((angle == 0) && appearanceMatrix.IsIdentity())
                    {
                        appearanceMatrix.Translate(-bbox[0], -bbox[1]);
                    }

                    // The /BBox corners, passed through the appearance matrix, give the stream's
                    // drawn extent. That extent divided into the rect size gives the scale.
                    PDFPoint[] corners = new PDFPoint[]
                    {
                        new PDFPoint(bbox[0], bbox[1]),
                        new PDFPoint(bbox[2], bbox[3])
                    };
                    appearanceMatrix.TransformPoints(corners);

                    double transformedWidth = Math.Abs(corners[1].X - corners[0].X);
                    double transformedHeight = Math.Abs(corners[1].Y - corners[0].Y);
                    double scaleX = width / transformedWidth;
                    double scaleY = height / transformedHeight;

                    // Combines the rect-fitting scale with the appearance matrix as the
                    // interpreter's starting device matrix.
                    PDFMatrix deviceMatrix = new PDFMatrix();
                    deviceMatrix.Scale(scaleX, scaleY);
                    deviceMatrix.Multiply(appearanceMatrix);
                    graphicsState.DeviceMatrix = deviceMatrix;

                    this.operators = new List<PdfRendering.OperatorContext>();
                    // The interpreter decodes the stream with its resources and the shared caches,
                    // and appends operators to this.operators. It is disposed straight after the
                    // run.
                    PdfRendering.ContentStreamInterpreter interpreter = new PdfRendering.ContentStreamInterpreter(appearance.GetDecodedData(), true, resources, resourceCache, objectCache, graphicsState, this.operators, true);
                    interpreter.RunContentStream();
                    interpreter.Dispose();
                }
            }
        }
        /// <summary>
        /// Zoom arrives as a percentage. The display rectangle, in points at 72 per inch, is
        /// converted to pixels and rounded by adding 0.5 and truncating. Example: zoom 150, dpi 96,
        /// Left 100 gives 1.5*100*96/72 = 200 px, and a width of 200 gives 400 px.
        /// </summary>
        internal void UpdateBounds(double zoom, double dpiX, double dpiY)
        {
            zoom /= 100;
            DisplayRectangle displayRectangle = this.annotation.DisplayRectangle;

            this.offset = new Point((int)(((zoom * displayRectangle.Left) * dpiX) / 72 + 0.5), (int)(((zoom * displayRectangle.Top) * dpiY) / 72 + 0.5));
            this.size = new Size((int)(((zoom * displayRectangle.Width) * dpiX) / 72 + 0.5), (int)(((zoom * displayRectangle.Height) * dpiY) / 72 + 0.5));
        }
        /// <summary>
        /// Zoom is a percentage. The bitmap is rebuilt only when force is true or no bitmap exists
        /// yet; otherwise the cached one is kept.
        /// </summary>
        internal void RenderImage(double zoom, double dpiX, double dpiY, bool force)
        {
            zoom /= 100;

            if (this.imageBuffer == null)
            {
                force = true;
            }
            if (force)
            {
                // Replays the operators built by RebuildAppearance.
                PdfRendering.PageRenderer renderer = new PdfRendering.PageRenderer(this.operators, 1, 0, false, false);

                PdfStreamObject appearance = annotation.GetAppearanceStream();
                if (appearance != null)
                {
                    PdfArray bboxArray = appearance.GetDictionary().GetArray("/BBox", null);
                    if (bboxArray != null)
                    {
                        double[] bbox = bboxArray.ToDoubleArray();

                        double bboxWidth = Math.Abs(bbox[2] - bbox[0]);
                        double bboxHeight = Math.Abs(bbox[3] - bbox[1]);

                        // A zero-size /BBox returns without rendering and keeps the previous
                        // bitmap.
                        if ((bboxWidth == 0) || (bboxHeight == 0))
                            return;

                        PdfArray rectArray = annotation.GetDictionary().GetArray("/Rect", null);
                        double[] rectValues = rectArray.ToDoubleArray();

                        double width = Math.Abs(rectValues[2] - rectValues[0]);
                        double height = Math.Abs(rectValues[3] - rectValues[1]);

                        // Rects larger than 32000 points on either side are not rendered, and the
                        // old bitmap is kept.
                        if ((width > 32000) || (height > 32000))
                        {
                            return;
                        }
                        if (this.imageBuffer != null)
                        {
                            this.imageBuffer.Dispose();
                        }

                        // Same point-to-pixel rounding as UpdateBounds.
                        int pixelWidth = (int)(((zoom * width) * dpiX) / 72 + 0.5);
                        int pixelHeight = (int)(((zoom * height) * dpiY) / 72 + 0.5);

                        // 108000 is 1500*72, so the zoom is lowered until the larger side is about
                        // 1500 px. Example: width 1000 pt at 96 dpi and zoom 1.5 gives 2000 px.
                        // zoomX = 108000/96000 = 1.125, which gives 1000*1.125*96/72 = 1500 px.
                        if ((pixelWidth > 1500) || (pixelHeight > 1500))
                        {
                            double zoomX = 108000.0 / (width * dpiX);
                            double zoomY = 108000.0 / (height * dpiY);
                            zoom = Math.Min(zoomX, zoomY);

                            pixelWidth = (int)(((zoom * width) * dpiX) / 72 + 0.5);
                            pixelHeight = (int)(((zoom * height) * dpiY) / 72 + 0.5);
                        }
                        // On pages turned 90 or 270 degrees, the bitmap takes the page's turned
                        // layout, so its sides swap.
                        if ((this.annotation.Page.Rotation == PDFPageRotation.Rotate90Degrees) || (this.annotation.Page.Rotation == PDFPageRotation.Rotate270Degrees))
                        {
                            int swap = pixelWidth;
                            pixelWidth = pixelHeight;
                            pixelHeight = swap;
                        }
                        if ((pixelWidth > 0) && (pixelHeight > 0))
                        {
                            PixelBuffer buffer = new PixelBuffer(pixelWidth, pixelHeight, 0u);
                            // Matching the bitmap resolution to dpi and drawing in points scaled
                            // by zoom makes one PDF unit cover the same pixels used to size the
                            // bitmap.
                            buffer.GetBitmap().SetResolution((float)dpiX, (float)dpiY);
                            Graphics graphics = Graphics.FromImage(buffer.GetBitmap());
                            graphics.SmoothingMode = SmoothingMode.AntiAlias;
                            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                            graphics.PageUnit = GraphicsUnit.Point;
                            graphics.ScaleTransform((float)(zoom), (float)(zoom), MatrixOrder.Prepend);
                            // Each transform is prepended, so the last one added acts first on
                            // operator coordinates. Each case maps PDF's bottom-up y axis into the
                            // bitmap. At 0 degrees, (x, y) becomes (x, height - y). At 90, it
                            // becomes (y, x). At 180, it becomes (width - x, y). At 270, it
                            // becomes (height - y, width - x). Zoom is applied afterwards.
                            switch (annotation.Page.Rotation)
                            {
                                case PDFPageRotation.Rotate0Degrees:
                                    graphics.TranslateTransform(0f, (float)height, MatrixOrder.Prepend);
                                    Matrix flipY = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
                                    graphics.MultiplyTransform(flipY, MatrixOrder.Prepend);
                                    flipY.Dispose();
                                    break;

                                case PDFPageRotation.Rotate90Degrees:
                                    graphics.RotateTransform(90);
                                    Matrix flipY90 = new Matrix(1f, 0f, 0f, -1f, 0f, 0f);
                                    graphics.MultiplyTransform(flipY90, MatrixOrder.Prepend);
                                    flipY90.Dispose();
                                    break;

                                case PDFPageRotation.Rotate180Degrees:
                                    graphics.TranslateTransform((float)width, 0f, MatrixOrder.Prepend);
                                    Matrix flipX = new Matrix(-1f, 0f, 0f, 1f, 0f, 0f);
                                    graphics.MultiplyTransform(flipX, MatrixOrder.Prepend);
                                    flipX.Dispose();
                                    break;

                                case PDFPageRotation.Rotate270Degrees:
                                    graphics.TranslateTransform((float)height, (float)width, MatrixOrder.Prepend);
                                    graphics.RotateTransform(90);
                                    Matrix flipX270 = new Matrix(-1f, 0f, 0f, 1f, 0f, 0f);
                                    graphics.MultiplyTransform(flipX270, MatrixOrder.Prepend);
                                    flipX270.Dispose();
                                    break;
                            }
                            // Prepended last, so it acts first. It is 1 when the rect has not
                            // changed since the rebuild. A rect widened from 200 to 400 points
                            // stretches the drawing by 2.
                            graphics.ScaleTransform((float)(width / rectWidth), (float)(height / rectHeight), MatrixOrder.Prepend);
                            renderer.Render(graphics, 0, 0, width, height);
                            graphics.Dispose();

                            // The new bitmap replaces the cached one, whose disposal happened
                            // before rendering.
                            this.imageBuffer = buffer;
                        }
                    }
                }
                else if (this.imageBuffer != null)
                {
                    this.imageBuffer.Dispose();
                }
                renderer.Dispose();
            }
        }
        /// <summary>
        /// Stretches the cached bitmap into the pixel offset and size, relative to the page origin
        /// x, y. Only visible, interactive annotations are drawn. Drawing errors are caught and
        /// ignored, so painting goes on.
        /// </summary>
        internal void DrawCachedImage(Graphics graphics, int x, int y)
        {
            if ((this.visible && (this.imageBuffer != null)) && ((this.imageBuffer.GetBitmap() != null) && this.annotation.IsInteractive()))
            {
                try
                {
                    graphics.DrawImage(this.imageBuffer.GetBitmap(), x + this.offset.X, y + this.offset.Y, this.size.Width, this.size.Height);

                    PDFFieldWidget fieldWidget = this.Annotation as PDFFieldWidget;

                    // Drop-down list fields get a button drawn over their right end. Example: size
                    // 120×20 at offset 0,0 and x = y = 0 gives a button from x 110 to 120. Its
                    // triangle runs from (112.5, 6.67) to (117.5, 6.67) and points down to (115,
                    // 13.33).
                    if (fieldWidget != null && fieldWidget.Field.Type == PDFFieldType.DropDownList)
                    {
                        graphics.SmoothingMode = SmoothingMode.AntiAlias;

                        float width = size.Width;
                        float height = size.Height;
                        float inset = 0;

                        // The button is half the height wide and ends at the right edge.
                        float xLeft = (float)(x + offset.X + width - height / 2 - inset);

                        float buttonWidth = height / 2;

                        //Control stroke with offset
                        graphics.FillRectangle(System.Drawing.SystemBrushes.Control, xLeft, (float)(y + offset.Y + inset),
                            buttonWidth, height - 2 * inset);

                        PointF[] triangle = new PointF[]
                        {
                            new PointF(xLeft + buttonWidth /4, (float)(y + offset.Y + height/3)),
                            new PointF(xLeft + buttonWidth*3/4, (float)(y + offset.Y + height/3)), 
                            new PointF(xLeft + buttonWidth/2, (float)(y + offset.Y + height*2/3))
                        };

                        graphics.FillPolygon(System.Drawing.SystemBrushes.ControlText, triangle);
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Fills the annotation's pixel rectangle with the given colour, for visible interactive
        /// annotations only.
        /// </summary>
        internal void FillBounds(Graphics graphics, int x, int y, Color color)
        {
            if (this.visible && this.annotation.IsInteractive())
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    graphics.FillRectangle(brush, (float)(x + this.offset.X), (float)(y + this.offset.Y), (float)(this.size.Width), (float)(this.size.Height));
                }
            }
        }

        /// <summary>
        /// Draws a 1-pixel outline around the pixel rectangle, for visible interactive annotations
        /// only.
        /// </summary>
        internal void OutlineBounds(Graphics graphics, int x, int y, Color color)
        {
            if (this.visible && this.annotation.IsInteractive())
            {
                using (Pen pen = new Pen(color, 1f))
                {
                    graphics.DrawRectangle(pen, x + this.offset.X, y + this.offset.Y, this.size.Width, this.size.Height);
                }
            }
        }
        /// <summary>
        /// Draws two dashed rectangles, one pixel apart. Line and Measure annotations are skipped,
        /// since DrawHandles marks their endpoints instead.
        /// </summary>
        internal void DrawDashedBorder(Graphics graphics, int x, int y)
        {
            if (this.visible && this.annotation.Type != PDFAnnotationType.Measure && this.annotation.Type != PDFAnnotationType.Line && this.annotation.IsInteractive())
            {
                using (Pen pen = new Pen(Color.Black, 1f))
                {
                    pen.DashStyle = DashStyle.Dash;
                    graphics.DrawRectangle(pen, x + this.offset.X, y + this.offset.Y, this.size.Width, this.size.Height);
                    graphics.DrawRectangle(pen, x + this.offset.X + 1, y + this.offset.Y + 1, this.size.Width - 2, this.size.Height - 2);
                }
            }
        }

        /// <summary>
        /// Handles appear only on visible, interactive, resizable annotations.
        /// </summary>
        internal void DrawHandles(Graphics graphics, int x, int y)
        {
            if (((this.annotation.IsResizable() && this.visible) && this.annotation.IsInteractive()))
            {
                // Line and Measure annotations get an 8×8 black square centred on each endpoint.
                // Endpoints go through pageRenderer.ToDisplayPoint, so x and y are not added. The
                // /L entry is used when present; otherwise points come from the measure
                // annotation's line direction.
                if (this.annotation.Type == PDFAnnotationType.Measure || this.annotation.Type == PDFAnnotationType.Line)
                {
                    PDFMeasureAnnotation measureAnnotation = (this.annotation as PDFMeasureAnnotation);
                    double[] linePoints = null;

                    PdfArray lineArray = (this.annotation.GetDictionary()["/L"]) as PdfArray;
                    if (lineArray != null)
                    {
                        linePoints = lineArray.ToDoubleArray();
                    }
                    else
                    {
                        linePoints = measureAnnotation.GetLinePoints(measureAnnotation.LineDirection);
                    }

                    double startX = linePoints[0];
                    double startY = linePoints[1];
                    double endX = linePoints[2];
                    double endY = linePoints[3];

                    Point startPoint = this.pageRenderer.ToDisplayPoint(new PDFPoint(startX, startY));
                    Point endPoint = this.pageRenderer.ToDisplayPoint(new PDFPoint(endX, endY));

                    graphics.FillRectangle(System.Drawing.Brushes.Black, startPoint.X - 4, startPoint.Y - 4, 8, 8);
                    graphics.FillRectangle(System.Drawing.Brushes.Black, endPoint.X - 4, endPoint.Y - 4, 8, 8);
                }
                else
                {
                    // All other types get the standard handle set around their pixel bounds.
                    RectangleF bounds = new RectangleF((float)(x + this.offset.X), (float)(y + this.offset.Y), (float)(this.size.Width), (float)(this.size.Height));

                    SelectionHandles.DrawHandles(graphics, bounds);
                }
            }
        }
        /// <summary>
        /// dx and dy are pixel deltas, converted once to a PDF-space delta for the line and polygon
        /// cases.
        /// </summary>
        internal void MoveOrResize(ResizeHandle handle, int dx, int dy, bool commit)
        {
            PDFPoint startPoint = null;
            PDFPoint endPoint = null;

            PDFSize pdfDelta = this.pageRenderer.ToPdfSize(new Size(dx, dy));

            // Line and Measure annotations edit endpoints in PDF units. Move shifts both
            // endpoints, TopLeft shifts the start, and BottomRight shifts the end. MiddleLeft and
            // any other handle leave both unchanged. Lines get their points on every call, but
            // Measure annotations only when commit is true.
            if (this.annotation.Type == PDFAnnotationType.Line || this.annotation.Type == PDFAnnotationType.Measure)
            {
                PDFLineAnnotation lineAnnotation = null;
                PDFMeasureAnnotation measureAnnotation = null;

                if (this.annotation.Type == PDFAnnotationType.Line)
                {
                    lineAnnotation = this.annotation as PDFLineAnnotation;
                    startPoint = lineAnnotation.StartPoint;
                    endPoint = lineAnnotation.EndPoint;
                }
                if (this.annotation.Type == PDFAnnotationType.Measure)
                {
                    measureAnnotation = this.annotation as PDFMeasureAnnotation;
                    startPoint = measureAnnotation.StartPoint;
                    endPoint = measureAnnotation.EndPoint;
                }

                switch (handle)
                {
                    case ResizeHandle.Move:
                        startPoint.X += pdfDelta.Width;
                        startPoint.Y += pdfDelta.Height;
                        endPoint.X += pdfDelta.Width;
                        endPoint.Y += pdfDelta.Height;
                        break;

                    case ResizeHandle.TopLeft:
                        startPoint.X += pdfDelta.Width;
                        startPoint.Y += pdfDelta.Height;
                        break;

                    case ResizeHandle.BottomRight:
                        endPoint.X += pdfDelta.Width;
                        endPoint.Y += pdfDelta.Height;
                        break;

                    case ResizeHandle.MiddleLeft:
                        break;
                }

                if (this.annotation.Type == PDFAnnotationType.Line) lineAnnotation.SetLinePoints(startPoint, endPoint);
                if (this.annotation.Type == PDFAnnotationType.Measure)
                {
                    if (commit) measureAnnotation.SetLinePoints(startPoint, endPoint);
                }
                return;
            }

            // Other types edit the pixel offset and size so the edge opposite the handle stays
            // put. Example: TopLeft with dx 5 and dy -3 moves the left edge right by 5 and the top
            // up by 3. Width shrinks by 5 and height grows by 3. Handles not listed leave the
            // pixel rect as it is.
            switch (handle)
            {
                case ResizeHandle.None:
                    return;

                case ResizeHandle.Move:
                    // Polygon-type annotations also move their vertices by the PDF delta, since
                    // the rect alone would not move them.
                    if (this.annotation.Type == PDFAnnotationType.Polygon || this.annotation.Type == PDFAnnotationType.PolyLine || this.annotation.Type == PDFAnnotationType.PolyMeasure)
                        this.annotation.ResizeByHandle(handle, pdfDelta.Width, pdfDelta.Height);
                    this.offset.X += dx;
                    this.offset.Y += dy;
                    this.resized = false;
                    break;

                case ResizeHandle.MiddleLeft:
                    this.offset.X += dx;
                    this.size.Width -= dx;
                    this.resized = true;
                    break;

                case ResizeHandle.TopLeft:
                    this.offset.X += dx;
                    this.size.Width -= dx;
                    this.offset.Y += dy;
                    this.size.Height -= dy;
                    this.resized = true;
                    break;

                case ResizeHandle.TopCenter:
                    this.offset.Y += dy;
                    this.size.Height -= dy;
                    this.resized = true;
                    break;

                case ResizeHandle.TopRight:
                    this.size.Width += dx;
                    this.offset.Y += dy;
                    this.size.Height -= dy;
                    this.resized = true;
                    break;

                case ResizeHandle.MiddleRight:
                    this.size.Width += dx;
                    this.resized = true;
                    break;

                case ResizeHandle.BottomRight:
                    this.size.Width += dx;
                    this.size.Height += dy;
                    this.resized = true;
                    break;

                case ResizeHandle.BottomCenter:
                    this.size.Height += dy;
                    this.resized = true;
                    break;
                // Moves the left edge and the bottom edge together.
                case ResizeHandle.FloatingMiddleLeft:
                    this.size.Height += dy;
                    this.offset.X += dx;
                    this.size.Width -= dx;
                    this.resized = true;
                    break;
            }

            // The page's display location plus the offset gives the edited corners in display
            // coordinates, which are then converted back to PDF points.
            Point topLeft = new Point(this.pageRenderer.GetDisplayLocation().X + this.offset.X, this.pageRenderer.GetDisplayLocation().Y + this.offset.Y);
            Point bottomRight = new Point((this.pageRenderer.GetDisplayLocation().X + this.offset.X) + this.size.Width, (this.pageRenderer.GetDisplayLocation().Y + this.offset.Y) + this.size.Height);

            startPoint = this.pageRenderer.ToPdfPoint(topLeft);
            endPoint = this.pageRenderer.ToPdfPoint(bottomRight);

            PDFRectangle pdfRectangle = new PDFRectangle(startPoint, endPoint);
            // A commit assigns the rectangle through the annotation's property. A preview only
            // overwrites the /Rect array in the dictionary.
            if (commit)
            {
                this.annotation.PDFRectangle = pdfRectangle;
            }
            else
            {
                if (this.annotation.Type != PDFAnnotationType.Line)
                    this.annotation.GetDictionary()["/Rect"] = pdfRectangle.GetBoundsArray();
            }
        }

        /// <summary>
        /// Releases the cached bitmap and every operator, then empties the list.
        /// </summary>
        public void Dispose()
        {
            if (this.imageBuffer != null)
            {
                this.imageBuffer.Dispose();
            }
            for (var i = 0; i < this.operators.Count; i++)
            {
                this.operators[i].Dispose();
            }
            this.operators.Clear();
        }
    }
}

/*
 * Provides the base for the interactive shapes drawn while the user places annotations or form
 * fields on a page, and a factory that picks the concrete shape for the current work mode. Each
 * tool keeps its points in PDF page coordinates in a list that subclasses fill. Tools draw those
 * points by converting each one through the page renderer that Create assigns. The caller feeds
 * mouse positions through SetStartPoint and SetLastPoint, then calls DrawIfEnabled, which runs the
 * subclass's DrawContent only while drawing is enabled. The base class itself draws nothing and
 * keeps a single point.
 */
using System.Collections.Generic;
using System.Drawing;
using GARSALIX.Components.PDFView4NET;

namespace AnnotationTools
{
    // Bütün çizim toollarýnýn türedinđi ata sýnýf olarak kullanýlacak.
    internal class AnnotationTool
    {
        #region Constructor and Destructor
        //-----------------------------------
        internal AnnotationTool()
        {
            // The list starts empty; subclasses add their fixed slots in their own constructors,
            // which run after this one.
            this.points = new List<PDFPoint>();
            // Drawing is on by default. The zoom factor is fixed at 1.0, since Zoom has no setter
            // and nothing in this class assigns it again.
            this.handle = true;
            this.zoom = 1.0;
        }
        //-----------------------------------
        #endregion

        #region Variables
        //-----------------------------------
        protected List<PDFPoint> points;
        /// <summary>
        /// Color.Empty in either field means that part is skipped by the ellipse, line, polyline
        /// and highlight tools, which test IsEmpty before filling or stroking.
        /// </summary>
        private Color interiorColor, borderColor;
        private double borderWidth; // Bu Rectangle ve Ellipse Annotationlarda kullanacaklar. Hepsini burada topladým.
        /// <summary>
        /// Maps page points to display pixels. Every DrawContent override calls it, so it must be
        /// assigned, by Create or SetConverter, before the first draw.
        /// </summary>
        private AnnotationRendering.PageRenderer converter;
        /// <summary>
        /// Backs GetDrawEnabled and SetDrawEnabled, and DrawIfEnabled checks it before every draw.
        /// </summary>
        private bool handle;
        private double zoom;
        //-----------------------------------
        #endregion

        #region Accessor Methods
        //-----------------------------------
        internal List<PDFPoint> Points
        {
            get
            {
                return this.points;
            }
        }
        //-----
        internal PDFPoint StartPoint
        {
            get
            {
                // Throws ArgumentOutOfRangeException while the list is empty, which for the base
                // tool lasts until the first SetStartPoint call.
                return this.points[0];
            }
        }
        //-----
        internal void SetStartPoint(PDFPoint value)
        {
            // Adds the first point to an empty list and otherwise overwrites slot 0, so the point
            // count never grows past one here; subclasses that pre-fill two slots keep both.
            if (this.points.Count == 0)
                this.points.Add(value);
            else
                this.points[0] = value;
        }
        //-----
        internal System.Drawing.Color InteriorColor
        {
            get
            {
                return this.interiorColor;
            }
            set
            {
                this.interiorColor = value;
            }
        }
        //-----
        internal System.Drawing.Color GetBorderColor()
        {
            return this.borderColor;
        }
        //-----
        internal void SetBorderColor(System.Drawing.Color value)
        {
            this.borderColor = value;
        }
        //-----
        internal double GetBorderWidth()
        {
            return this.borderWidth;
        }
        //-----
        internal void SetBorderWidth(double value)
        {
            this.borderWidth = value;
        }
        //-----
        internal AnnotationRendering.PageRenderer GetConverter()
        {
            return converter;
        }
        //-----
        internal void SetConverter(AnnotationRendering.PageRenderer value)
        {
            converter = value;
        }
        //-----
        internal bool GetDrawEnabled()
        {
            return handle;
        }
        //-----
        internal void SetDrawEnabled(bool value)
        {
            handle = value;
        }
        //-----
        public double Zoom
        {
            get
            {
                return zoom;
            }
        }
        //-----------------------------------
        #endregion

        #region Methods
        //-----------------------------------
        /// <summary>
        /// Çizgilerin ilk bitiţ noktasý StartPoint tarafýndan kontrol edilmekte.
        /// </summary>
        internal virtual void SetLastPoint(PDFPoint point)
        {
            // The base tool holds one point, so the last point simply replaces the start.
            // Two-point and polyline subclasses override this to write slot 1 or to append.
            this.SetStartPoint(point);
        }
        //-----
        internal void DrawIfEnabled(Graphics graphics)
        {
            // When drawing is disabled the tool keeps its points but paints nothing.
            if (this.handle)
                this.DrawContent(graphics);
        }
        //-----
        protected virtual void DrawContent(Graphics graphics)
        {

        }
        //-----
        internal static AnnotationTool Create(PDFPageView pageView, UserInteractiveWorkMode uiwm, AnnotationRendering.PageRenderer pagePointTransformation)
        {
            // The tool stays null for EditAnnotations and for any mode not listed below, so
            // callers must handle a null result.
            AnnotationTool tmpTool = null;
            switch (uiwm)
            {
                case UserInteractiveWorkMode.AddTextAnnotation:
                case UserInteractiveWorkMode.AddStampAnnotation:
                case UserInteractiveWorkMode.AddFileAttachmentAnnotation:
                case UserInteractiveWorkMode.AddBarcodeAnnotation:
                    tmpTool = new AnnotationTool(); // Bu Annotationlarýn hepsi için seçici kutu görüntülenecek. O kutuyu temsil eden bir DrawingTool yok. O yüzden ilk DrawingTool kullanýlýdý.
                    break;
                // Rectangle annotations are the only rectangle case here that takes interior color
                // and border width from the page view.
                case UserInteractiveWorkMode.AddRectangleAnnotation:
                    tmpTool = new RectangleShape();
                    tmpTool.InteriorColor = pageView.DefaultRectangleAnnotationInteriorColor;
                    tmpTool.SetBorderColor(pageView.DefaultRectangleAnnotationBorderColor);
                    tmpTool.SetBorderWidth(pageView.DefaultRectangleAnnotationBorderWidth);
                    break;
                // These markup, link and free text modes get a rectangle with no colors assigned
                // here.
                case UserInteractiveWorkMode.AddLinkAnnotation:
                case UserInteractiveWorkMode.AddUnderlineAnnotation:
                case UserInteractiveWorkMode.AddStrikeOutAnnotation:
                case UserInteractiveWorkMode.AddSquigglyAnnotation:
                case UserInteractiveWorkMode.AddFreeTextAnnotation:
                    tmpTool = new RectangleShape();
                    break;
                // The page view's highlight color overwrites the half-transparent default set in
                // HighlightAnnotationTool's constructor, because the constructor runs first.
                case UserInteractiveWorkMode.AddHighlightAnnotation:
                    tmpTool = new HighlightAnnotationTool();
                    tmpTool.InteriorColor = pageView.DefaultHighlightAnnotationColor;
                    break;
                case UserInteractiveWorkMode.AddEllipseAnnotation:
                    tmpTool = new EllipseAnnotationTool();
                    tmpTool.InteriorColor = pageView.DefaultEllipseAnnotationInteriorColor;
                    tmpTool.SetBorderColor(pageView.DefaultEllipseAnnotationBorderColor);
                    tmpTool.SetBorderWidth(pageView.DefaultEllipseAnnotationBorderWidth);
                    break;
                // All four multi-point modes share the polyline tool, which appends one point per
                // distinct position.
                case UserInteractiveWorkMode.AddInkAnnotation:
                case UserInteractiveWorkMode.AddPolygonAnnotation:
                case UserInteractiveWorkMode.AddPolylineAnnotation:
                case UserInteractiveWorkMode.AddPolyMeasureAnnotation:
                    tmpTool = new PolylineAnnotationTool();
                    break;
                case UserInteractiveWorkMode.AddLineAnnotation:
                    tmpTool = new LineAnnotationTool();
                    break;
                case UserInteractiveWorkMode.AddMeasureAnnotation:
                    tmpTool = new MeasureArrow();
                    break;
                case UserInteractiveWorkMode.TextSelect:
                    // TextSelectTool also receives the renderer in its constructor; SetConverter
                    // below assigns the same renderer again.
                    tmpTool = new TextSelectTool(pagePointTransformation);
                    break;
                case UserInteractiveWorkMode.AddCheckBoxField:
                    tmpTool = new CheckBoxFieldTool();
                    break;
                case UserInteractiveWorkMode.AddRadioButtonField:
                    tmpTool = new EllipseShape();
                    break;
                // Form field rectangles get only a black border and no interior color.
                case UserInteractiveWorkMode.AddTextBoxField:
                case UserInteractiveWorkMode.AddListBoxField:
                case UserInteractiveWorkMode.AddDropDownListField:
                case UserInteractiveWorkMode.AddPushButtonField:
                case UserInteractiveWorkMode.AddSignatureField:
                    tmpTool = new RectangleShape();
                    tmpTool.SetBorderColor(Color.Black);
                    break;
                case UserInteractiveWorkMode.ZoomMarquee:
                    tmpTool = new HighlightRectangle();
                    break;
                case UserInteractiveWorkMode.EditAnnotations:
                    break;
            }

            // Every tool that Create returns has its converter set, which the DrawContent
            // overrides need before they can draw.
            if (tmpTool != null)
                tmpTool.SetConverter(pagePointTransformation);

            return tmpTool;
        }
        //-----
        #endregion
    }
}

/*
 * Defines a closed markup annotation through several vertices, keeping its state in the PDF
 * dictionary apart from the border wrapper. Vertices are a flat x,y list in /Vertices. Assigning
 * Points recomputes /Rect from their bounds and the border width and drops the display-space
 * copies. Assigning PDFRectangle works the other way and rescales the vertices into the new
 * rectangle. Fill and hatch settings live in /PIC and private /GARSALIX: keys, with colors stored
 * as 0 to 1 RGB triples. Detached annotations keep display-space vertices, which
 * PrepareForCopyPaste saves and ApplyDisplayRectangle converts back once a page is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using GARSALIX.Components.PDFView4NET.Graphics;
using PdfContent;
using ViewerRendering;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>Represents PDF Polygon Annotation.
    /// </summary>
    /// <example>
    /// <code>
    /// //Create a polygon annotation and add it to page annotation collection
    /// PDFPolygonAnnotation polygon = new PDFPolygonAnnotation();
    /// content.Annotations.Add(polygon);
    /// //Set annotation border
    /// polygon.Border = new PDFAnnotationBorder(10);
    /// //Set border color
    /// polygon.Color = Color.Blue;
    /// //Set hatch style
    /// polygon.HatchType = PDFHatchType.DiagonalHatch;
    /// //Set hatch color
    /// polygon.HatchColor = new PDFRgbColor(50, 150, 250);
    /// //Set hatch width
    /// polygon.HatchWidth = 5;
    /// //Set points
    /// polygon.DisplayPoints = points;
    /// </code>
    /// </example>
    [Serializable]
    public class PDFPolygonAnnotation : PDFMarkupAnnotation, ISerializable
    {
        #region Fields

        /// <summary>
        /// Border wrapper stored under /BS and watched for width changes. It is null when a loaded
        /// dictionary lacks /BS, and UpdateRectangle and the detached DisplayPoints path then use
        /// width 0.
        /// </summary>
        private PDFAnnotationBorder _border;
        #endregion

        #region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFPolygonAnnotation()
            : base()
        {
			// A new polygon gets the /Polygon subtype, an empty /Vertices array, a default border
			// written through the Border property, and red color; hatch and fill keys are not set
			// here.
			this.GetDictionary().SetName("/Subtype", "/Polygon");
			this.GetDictionary()["/Vertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray();
			this.Border = new PDFAnnotationBorder();
			this.Color = new PDFRgbColor(255, 0, 0);

			annotationType = PDFAnnotationType.Polygon;
			isResizable = false;
        }
        /// <summary>
        /// Loading wraps /BS only when present and hooks the handler on the field directly, without
        /// writing /BS back or raising a Border notification.
        /// </summary>
        internal PDFPolygonAnnotation(GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject annotationDictionary)
            : base(annotationDictionary)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary borderDictionary = this.GetDictionary().GetSubDictionary("/BS", null);
            if (borderDictionary != null)
            {
                _border = new PDFAnnotationBorder(borderDictionary);
                _border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
            }

			annotationType = PDFAnnotationType.Polygon;
			isResizable = false;
        }
        /// <summary>
        /// Initialize an instance of <see cref="PDFPolygonAnnotation"/> class with serialized data. 
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected PDFPolygonAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
			// The base restores the dictionary first; the border wrapper and handler are then
			// rebuilt from /BS like in the loading constructor.
			annotationType = PDFAnnotationType.Polygon;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary borderDictionary = this.GetDictionary().GetSubDictionary("/BS", null);
            if (borderDictionary != null)
            {
                _border = new PDFAnnotationBorder(borderDictionary);
                _border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
            }
			isResizable = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the hatch type of annotation.
        /// </summary>
        public PDFHatchType HatchType
        {
            get
            {
                PDFHatchType hatchType = PDFHatchType.None;
                // The stored name is read as text, its first character (the slash the setter
                // writes) is dropped, and the rest is parsed case-insensitively. A missing key, or
                // text matching no PDFHatchType member, yields None through the empty catch.
                string strHatchType = this.GetDictionary().GetObjectText("/GARSALIX:HatchType", "");
                if (strHatchType.Length > 0)
                {
                    strHatchType = strHatchType.Substring(1);
                    try
                    {
                        hatchType = (PDFHatchType)System.Enum.Parse(typeof(PDFHatchType), strHatchType, true);
                    }
                    catch 
                    {
                    }
                }

                return hatchType;
            }
            set
            {
                // Writes and notifies only on a real change, storing the member name as a PDF name
                // such as /DiagonalHatch.
                if (value != this.HatchType)
                {
                    this.GetDictionary().SetName("/GARSALIX:HatchType", "/" + value.ToString());
                    this.NotifyPropertyChanged("HatchType", true);
                }
            }
        }
        /// <summary>
        /// Gets or sets the hatch color of annotation.
        /// </summary>
        public GARSALIX.Components.PDFView4NET.Graphics.PDFRgbColor HatchColor
        {
            get
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfArray colorArray = this.GetDictionary()["/GARSALIX:HatchColor"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
                // The as cast gives null whenever FromPdfColor does not return an RGB color.
                return GARSALIX.Components.PDFView4NET.Graphics.PDFDeviceColor.FromPdfColor(colorArray) as GARSALIX.Components.PDFView4NET.Graphics.PDFRgbColor;
            }
            set
            {
                if (this.HatchColor != value)
                {
                    // Components are scaled from 0-255 to 0-1, so (50, 150, 250) is stored as
                    // about 0.196, 0.588 and 0.980; a null color removes the key.
                    if (value != null)
                    {
                        double[] color = new double[3];
                        color[0] = value.R / 255f;
                        color[1] = value.G / 255f;
                        color[2] = value.B / 255f;
                        this.GetDictionary().SetNumberArray("/GARSALIX:HatchColor", color);
                    }
                    else
                        this.GetDictionary().Remove("/GARSALIX:HatchColor");
                    this.NotifyPropertyChanged("HatchColor", true);
                }
            }
        }
        /// <summary>
        /// Gets or sets the hatch width of annotation.
        /// </summary>
        public double HatchWidth
        {
            get
            {
                return this.GetDictionary().GetNumber("/GARSALIX:HatchWidth", 0);
            }
            set
            {
                // Negative widths are stored as 0; the value is written and notified even when it
                // equals the current one.
                if (value < 0)
                    value = 0;

                this.GetDictionary().SetNumber("/GARSALIX:HatchWidth", value);

                this.NotifyPropertyChanged("HatchWidth", true);
            }
        }

        /// <summary>
        /// Gets or sets the collection of points to be included in the polygon.
        /// </summary>
        public double[] Points
        {
            get
            {
                // Alternating x and y page coordinates taken from /Vertices, or null when the
                // entry is missing or not an array.
                double[] points = null;
                GARSALIX.Components.PDFEngine.PDFObjects.PdfArray verts = this.GetDictionary()["/Vertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
                if (verts != null)
                    points = verts.ToDoubleArray();

                return points;
            }
            set
            {
				// Only null is rejected. The display-space keys are dropped because they describe
				// the old vertices. UpdateRectangle, which reads the vertices back, runs last to
				// set /Rect and raise the Points notification.
				if (value == null)
					throw new ArgumentException("Vertices cannot be null", "Vertices");

				this.GetDictionary().SetNumberArray("/Vertices", value);

                //remove display coordinates
                this.GetDictionary()["/GARSALIX:DisplayRect"] = null;
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = null;

                UpdateRectangle();
            }
        }

        /// <summary>
        /// Gets or sets the collection of display points to be included in the polygon.
        /// </summary>
        public PDFPoint[] DisplayPoints
        {
            get
            {
                PDFPoint[] dispPoints = null;
                // Attached to a page, each vertex pair is mapped with page.ToDisplayPoint;
                // detached, the saved /GARSALIX:DisplayVertices values are returned as they are.
                // An odd trailing value is dropped by the integer division, and null results when
                // neither source is available.
                if (this.page != null)
                {
                    double[] points = this.Points;
                    if (points != null)
                    {
                        dispPoints = new PDFPoint[points.Length / 2];
                        for (int i = 0; i < dispPoints.Length; i++)
                        {
                            GARSALIX.Components.PDFView4NET.PDFPoint dispPt = this.page.ToDisplayPoint(new PDFPoint(points[2 * i], points[2 * i + 1]));
                            dispPoints[i] = dispPt;
                        }
                    }
                }
                else
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfArray dispVerts = this.GetDictionary()["/GARSALIX:DisplayVertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;

                    if (dispVerts != null)
                    {
                        double[] dispArr = dispVerts.ToDoubleArray();
                        dispPoints = new PDFPoint[dispArr.Length / 2];
                        for (int i = 0; i < dispPoints.Length; i++)
                            dispPoints[i] = new PDFPoint(dispArr[2 * i], dispArr[2 * i + 1]);
                    }
                }

                return dispPoints;
            }
            set
            {
                if (value == null || value.Length == 0)
                    throw new ArgumentException("DisplayPoints cannot be null or empty.", "DisplayPoints");

                double[] points = new double[value.Length * 2];
                // On a page the points are mapped to page space and handed to Points, which clears
                // the display keys, writes /Vertices and recomputes /Rect before the early return.
                if (this.page != null)
                {
                    //remove display coordinates
                    this.GetDictionary()["/GARSALIX:DisplayRect"] = null;
                    this.GetDictionary()["/GARSALIX:DisplayVertices"] = null;

                    for (int i = 0; i < value.Length; i++)
                    {
                        GARSALIX.Components.PDFView4NET.PDFPoint pdfPt = this.page.ToPagePoint(value[i]);
                        points[2 * i] = pdfPt.X;
                        points[2 * i + 1] = pdfPt.Y;
                    }

                    this.Points = points;

                    return;
                }

                // Detached, the points are kept in display space together with a rectangle built
                // from the minimum x and y less two border widths, then a width and height grown
                // by four: for (0,0) and (40,10) with width 2 it is [-4, -4, 48, 18].
                double[] displayRect = new double[] { 999999, 999999, -999999, -999999};
                double borderWidth = this._border != null ? this._border.Width : 0;

                for (int i = 0; i < value.Length; i++)
                {
                    points[2 * i] = value[i].X;
                    points[2 * i + 1] = value[i].Y;

                    if (value[i].X < displayRect[0])
                        displayRect[0] = value[i].X;
                    if (value[i].Y < displayRect[1])
                        displayRect[1] = value[i].Y;

                    if (value[i].X > displayRect[2])
                        displayRect[2] = value[i].X;
                    if (value[i].Y > displayRect[3])
                        displayRect[3] = value[i].Y;
                }
                // Width and height use the unshifted minimums, so they have to be computed before
                // the corner moves.
                displayRect[2] = displayRect[2] - displayRect[0] + 4 * borderWidth;
                displayRect[3] = displayRect[3] - displayRect[1] + 4 * borderWidth;
                displayRect[0] = displayRect[0] - 2 * borderWidth;
                displayRect[1] = displayRect[1] - 2 * borderWidth;
                this.GetDictionary()["/GARSALIX:DisplayRect"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(displayRect);
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(points);
            }
        }

        /// <summary>
        /// Gets or sets a rectangle that defines the location of the annotation on the page in default user space. 
        /// Annotation rendering and hit testing operations will use this attribute
        /// </summary>
        /// <remarks>Normally, PDFRectangle is automatically calculated from annotation points</remarks>
        public override PDFRectangle PDFRectangle
        {
            get
            {
                return base.PDFRectangle;
            }
            set
            {
				// Null throws. The old rectangle is read before the new one is normalized and
				// stored, since the vertices are rescaled from it. Each vertex keeps its relative
				// position: with an old rectangle starting at x 0 and 100 wide and a new one
				// starting at x 50 and 200 wide, x 25 maps to 50 + 200 * 25 / 100 = 100. /Vertices
				// is written directly, so /Rect stays exactly the given rectangle rather than
				// being recomputed from the vertices.
				if (value == null)
					throw new System.ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

				PDFRectangle oldPDFRect = this.PDFRectangle;
				value.Normalize();

                this.GetDictionary()["/Rect"] = value.GetBoundsArray();
				this.GetDictionary()["/GARSALIX:DisplayRect"] = null;

				double[] points = this.Points;
				for (int i = 0; i < points.Length; i += 2)
				{
					points[i] = value.LLX + value.Width * (points[i] - oldPDFRect.LLX) / oldPDFRect.Width;
					points[i + 1] = value.LLY + value.Height * (points[i + 1] - oldPDFRect.LLY) / oldPDFRect.Height;
				}
				this.GetDictionary().SetNumberArray("/Vertices", points);

                this.NotifyPropertyChanged("PDFRectangle");
            }
        }

        
        /// <summary>
        /// Gets or sets the border of annotation.
        /// </summary>
        public PDFAnnotationBorder Border
        {
            get
            {
                return _border;
            }
            set
            {
                // Ignored unless the reference differs. The previous border is unhooked so it
                // stops resizing this polygon, and null removes /BS.
                if (value != _border)
                {
                    if (_border != null)
                        _border.PropertyChanged -= new PropertyChangedEventHandler(_border_PropertyChanged);
                    _border = value;
                    if (_border != null)
                    {
                        _border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
                        this.GetDictionary().SetDictionaryValue("/BS", _border.GetDictionary());
                    }
                    else
                        this.GetDictionary().Remove("/BS");

                    this.NotifyPropertyChanged("Border");
                }
            }
        }
        /// <summary>
        /// Gets or sets the polygon interior color of annotation.
        /// </summary>
        public PDFRgbColor PolygonInteriorColor
        {
            get
            {
                // Interior fill color in /PIC, null when it is absent or not RGB after conversion.
                GARSALIX.Components.PDFEngine.PDFObjects.PdfArray colorArray = this.GetDictionary()["/PIC"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
                return PDFDeviceColor.FromPdfColor(colorArray) as PDFRgbColor;
            }
            set
            {
                if (this.PolygonInteriorColor != value)
                {
                    // Stored with the same 0 to 1 scaling as HatchColor, so 255 becomes 1; null
                    // removes /PIC.
                    if (value != null)
                    {
                        double[] color = new double[3];
                        color[0] = value.R / 255f;
                        color[1] = value.G / 255f;
                        color[2] = value.B / 255f;
                        this.GetDictionary().SetNumberArray("/PIC", color);
                    }
                    else
                        this.GetDictionary().Remove("/PIC");
                    this.NotifyPropertyChanged("PolygonInteriorColor", true);
                }
            }
        }


        
		#endregion

        #region Methods

        /// <summary>
        /// Builds the normal appearance stream from the current dictionary, so hatch, fill, border
        /// and vertices should be set first. The stream is kept as the appearance and stored as /AP
        /// /N, replacing any previous /AP.
        /// </summary>
        internal override void CreateAppearance()
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject normalAppearance = AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);
            this.appearance = new PDFAnnotationAppearance(normalAppearance);

            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary apdict = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
            apdict["/N"] = this.appearance.GetAnnotationDictionary();
            this.GetDictionary()["/AP"] = apdict;

            this.isStandardAppearance = true;
        }
        /// <summary>
        /// Handles the PropertyChanged event of the _border control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _border_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
			// A width change resets /Rect to the vertex bounds widened by one border width on each
			// side: (10,20) and (30,50) with width 2 give [8, 18, 32, 52]. Any border change then
			// raises the Border notification with the extra flag.
			if (e.PropertyName == "Width")
			{
				//resize AP bbox
				double[] rect = new double[] { 999999, 999999, -999999, -999999 };
				double borderWidth = _border.Width;
				double[] points = this.Points;

				for (int i = 0; i < points.Length; i += 2)
				{
					if (points[i] < rect[0])
						rect[0] = points[i];
					if (points[i + 1] < rect[1])
						rect[1] = points[i + 1];

					if (points[i] > rect[2])
						rect[2] = points[i];
					if (points[i + 1] > rect[3])
						rect[3] = points[i + 1];
				}
				rect[0] = rect[0] - borderWidth;
				rect[1] = rect[1] - borderWidth;
				rect[2] = rect[2] + borderWidth;
				rect[3] = rect[3] + borderWidth;
				this.GetDictionary().SetNumberArray("/Rect", rect);
			}

			this.NotifyPropertyChanged("Border", true);
        }
        /// <summary>
        /// Updates the rectangle.
        /// </summary>
        private void UpdateRectangle()
        {
            // Widens the vertex bounds by two border widths on each side, with a missing border
            // counted as 0: (10,20) and (30,50) with width 2 give [6, 16, 34, 54], whereas a width
            // change alone uses one width. The Points notification raised here is what Points
            // setter callers see.
            double[] rect = new double[] { 999999, 999999, -999999, -999999 };
            double borderWidth = this._border != null ? this._border.Width : 0;
            double[] points = this.Points;

            for (int i = 0; i < points.Length; i += 2)
            {
                if (points[i] < rect[0])
                    rect[0] = points[i];
                if (points[i + 1] < rect[1])
                    rect[1] = points[i + 1];

                if (points[i] > rect[2])
                    rect[2] = points[i];
                if (points[i + 1] > rect[3])
                    rect[3] = points[i + 1];
            }
            rect[0] = rect[0] - 2 * borderWidth;
            rect[1] = rect[1] - 2 * borderWidth;
            rect[2] = rect[2] + 2 * borderWidth;
            rect[3] = rect[3] + 2 * borderWidth;
            this.GetDictionary().SetNumberArray("/Rect", rect);

            this.NotifyPropertyChanged("Points", true);
        }

        /// <summary>
        /// The pivot is a corner of the old rectangle chosen by the previous rotation: minimum x
        /// and y at 90 degrees, maximum x and minimum y at 180, maximum x and y at 270, and minimum
        /// x with maximum y otherwise. Vertices are rotated by sweep around it in single precision
        /// through RotatePoint. They are then reassigned via Points, which recomputes /Rect and
        /// drops the display keys.
        /// </summary>
        protected override void AdjustAnnotationAttributesToRotation(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
        {
            double xMin = oldRectangle[0];
            double yMin = oldRectangle[1];
            double xMax = oldRectangle[2];
            double yMax = oldRectangle[3];
            double refX = xMin;
            double refY = yMax;
            switch (oldRotation)
            {
                case PDFRotationMode.Rotate90Degrees:
                    refX = xMin;
                    refY = yMin;
                    break;
                case PDFRotationMode.Rotate180Degrees:
                    refX = xMax;
                    refY = yMin;
                    break;
                case PDFRotationMode.Rotate270Degrees:
                    refX = xMax;
                    refY = yMax;
                    break;
            }

            //vertices
            GARSALIX.Components.PDFEngine.PDFObjects.PdfArray dispVerts = this.GetDictionary()["/Vertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;

            if (dispVerts != null)
            {
                double[] points = dispVerts.ToDoubleArray();
                for (int i = 0; i < points.Length; i += 2)
                {
                    PDFPoint newPt = this.RotatePoint(refX, refY, (float)points[i], (float)points[i + 1], sweep);
                    points[i] = newPt.X;
                    points[i + 1] = newPt.Y;
                }
                this.Points = points;
            }
        }

		/// <summary>
		/// Adjusts the annotation points coordinates.
		/// </summary>
		/// <param name="handle">The handle being used</param>
		/// <param name="moveToX">New x coordinate</param>
		/// <param name="moveToY">New y coordinate</param>
		internal override void ResizeByHandle(ResizeHandle handle, double moveToX, double moveToY)
		{
			//call base method
			base.ResizeByHandle(handle, moveToX, moveToY);

			// Only a Move adjusts vertices, adding moveToX and moveToY to each coordinate as
			// offsets. Writing /Vertices directly skips the Points setter, so neither /Rect nor
			// the display keys are touched here.
			if (handle == ResizeHandle.Move)
			{
				GARSALIX.Components.PDFEngine.PDFObjects.PdfArray points = this.GetDictionary()["/Vertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
				if (points != null)
				{

					double[] pointsArray = points.ToDoubleArray();
					for (int i = 0; i < pointsArray.Length; i += 2)
					{
						pointsArray[i] += moveToX;
						pointsArray[i + 1] += moveToY;
					}
					this.GetDictionary()["/Vertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(pointsArray);
				}
			}
		}

		/// <summary>
		/// Returns object data
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

        /// <summary>
        /// A message about to send to derived class the control is about to copy/paste
        /// </summary>
        public override void PrepareForCopyPaste()
        {
            base.PrepareForCopyPaste();
            // While attached, saves the current display-space vertices to
            // /GARSALIX:DisplayVertices so they outlive the page link and can be reapplied by
            // ApplyDisplayRectangle.
            if (this.page != null)
            {
                PDFPoint [] displayPoints = this.DisplayPoints;
                double[] points = new double[displayPoints.Length * 2];
                for(int i = 0; i < displayPoints.Length; i++)
                {
                    points[2 * i] = displayPoints[i].X;
                    points[2 * i + 1] = displayPoints[i].Y;
                }
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(points);
            }
        }
        internal override void ApplyDisplayRectangle()
        {
            // Once attached again, turns the saved display vertices back into points and assigns
            // DisplayPoints. That setter maps them to page space and, through Points, clears the
            // saved keys.
            base.ApplyDisplayRectangle();
            GARSALIX.Components.PDFEngine.PDFObjects.PdfArray points = this.GetDictionary()["/GARSALIX:DisplayVertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
            if(points != null && this.page != null)
            {
                double[] tmp =  points.ToDoubleArray();
                PDFPoint [] tmp2 = new PDFPoint[tmp.Length / 2];
                for(int i = 0; i < tmp2.Length; i++)
                {
                    tmp2[i] = new PDFPoint();
                    tmp2[i].X = tmp[2 * i];
                    tmp2[i].Y = tmp[2 * i + 1];
                }
                this.DisplayPoints = tmp2;
            }
        }
		#endregion
    }
}

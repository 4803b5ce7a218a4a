/*
 * Defines two markup annotations for open lines through several vertices, keeping their state in
 * the PDF dictionary apart from the border wrapper. Vertices are stored in /Vertices as a flat x,y
 * list. Assigning them through Points recomputes /Rect from their bounds and the border width, and
 * drops the display-space copies. With no page, DisplayPoints keeps display coordinates in private
 * /GARSALIX: keys instead, and PrepareForCopyPaste and ApplyDisplayRectangle move points between
 * those keys and page space. The measure subclass also keeps /Contents set to the summed segment
 * length, converted through the scale in /Measure.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFEngine;
using PdfContent;
using ViewerRendering;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>Represents a PDF Polyline Annotation.
    /// </summary>
    /// <example>
    /// <code>
    /// //Create a polyline annotation and add it to annotation collection.
    /// PDFPolyLineAnnotation polyline = new PDFPolyLineAnnotation();
    /// page1.Annotations.Add(polyline);
    /// //Set border of polyline
    /// polyline.Border = new PDFAnnotationBorder(10);
    /// //Set border color of polyline
    /// polyline.Color = Color.Red;
    /// //Set points of polyline.
    /// polyline.DisplayPoints = points;
    /// </code>
    /// </example>
    [Serializable]
    public class PDFPolyLineAnnotation : PDFMarkupAnnotation, ISerializable
    {
        #region Fields

        /// <summary>
        /// Border wrapper whose dictionary is stored under /BS; its PropertyChanged handler resizes
        /// /Rect on width changes. It stays null when a loaded dictionary has no /BS, and
        /// UpdateRectangle and the DisplayPoints setter then use width 0.
        /// </summary>
        private PDFAnnotationBorder _border;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="PDFPolyLineAnnotation"/> class.
        /// </summary>
        public PDFPolyLineAnnotation()
            : base()
        {
            // A new annotation starts with the /PolyLine subtype, an empty /Vertices array, a
            // default border and red color; going through the Border property both subscribes to
            // the border and writes /BS.
            this.GetDictionary().SetName("/Subtype", "/PolyLine");
            this.GetDictionary()["/Vertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray();
            this.Border = new PDFAnnotationBorder();
            this.Color = new PDFRgbColor(255, 0, 0);

			annotationType = PDFAnnotationType.PolyLine;
			isResizable = false;
        }
        /// <summary>
        /// For an existing dictionary the border is wrapped from /BS only if present and assigned
        /// to the field directly, so nothing is written back and no Border notification is raised.
        /// </summary>
        internal PDFPolyLineAnnotation(GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject annotationDictionary)
            : base(annotationDictionary)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary borderDictionary = this.GetDictionary().GetSubDictionary("/BS", null);
            if (borderDictionary != null)
            {
                this._border = new PDFAnnotationBorder(borderDictionary);
                this._border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
            }

			annotationType = PDFAnnotationType.PolyLine;
			isResizable = false;
        }
        /// <summary>
        /// Initialize an instance of <see cref="PDFPolyLineAnnotation"/> class with serialized data. 
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
        protected PDFPolyLineAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // After the base restores the dictionary, the border wrapper and its handler are
            // rebuilt from /BS as in the loading constructor.
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary borderDictionary = this.GetDictionary().GetSubDictionary("/BS", null);
            if (borderDictionary != null)
            {
                this._border = new PDFAnnotationBorder(borderDictionary);
                this._border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
            }
			annotationType = PDFAnnotationType.PolyLine;
			isResizable = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets collection of points in Polyline.
        /// </summary>
        public virtual double[] Points
        {
            get
            {
                // Alternating x and y page coordinates from /Vertices, or null when that entry is
                // missing or not an array.
                double[] points = null;
                GARSALIX.Components.PDFEngine.PDFObjects.PdfArray verts = this.GetDictionary()["/Vertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
                if (verts != null)
                    points = verts.ToDoubleArray();

                return points;
            }
            set
            {
                if (value == null)
                    throw new ArgumentException("Vertices cannot be null", "Vertices");

                // Null is rejected but an empty array is accepted. Once /Vertices is replaced the
                // display-space keys no longer match it, and UpdateRectangle, which reads the
                // vertices back through Points, must run after the write to derive /Rect and raise
                // the Points notification.
                this.GetDictionary().SetNumberArray("/Vertices", value);

                //remove display coordinates
                this.GetDictionary()["/GARSALIX:DisplayRect"] = null;
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = null;

                UpdateRectangle();
            }
        }

        /// <summary>
        /// Gets or sets collection of points in Polyline.
        /// </summary>
        public PDFPoint[] DisplayPoints
        {
            get
            {
                PDFPoint[] dispPoints = null;
                // On a page, display points are derived from the page vertices with
                // page.ToDisplayPoint; off a page, the stored /GARSALIX:DisplayVertices copy is
                // returned unchanged. Pairs are counted with integer division, so an unpaired
                // trailing value is ignored, and null comes back when neither source exists.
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
                // With a page, points are converted to page space and assigned through Points,
                // which clears both display keys again, writes /Vertices and recomputes /Rect; the
                // early return skips the detached path.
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

                // Off a page the points stay in display space, and the sentinels seed the running
                // minimum and maximum. The stored rectangle is the minimum x and y less two border
                // widths, followed by a width and height grown by four border widths: points
                // (10,20) and (30,50) with width 1 give [8, 18, 24, 34].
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
                // Width and height must be computed before the minimum corner is shifted, since
                // they subtract the unshifted minimums.
                displayRect[2] = displayRect[2] - displayRect[0] + 4 * borderWidth;
                displayRect[3] = displayRect[3] - displayRect[1] + 4 * borderWidth;
                displayRect[0] = displayRect[0] - 2 * borderWidth;
                displayRect[1] = displayRect[1] - 2 * borderWidth;
                this.GetDictionary()["/GARSALIX:DisplayRect"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(displayRect);
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(points);
            }
        }

        /// <summary>
        /// Gets or sets border of polyline.
        /// </summary>
        public PDFAnnotationBorder Border
        {
            get
            {
                return this._border;
            }
            set
            {
                // Only a different reference is handled. The old border's handler is removed so it
                // no longer resizes this annotation, and a null border removes /BS.
                if (value != this._border)
                {
                    if (this._border != null)
                        this._border.PropertyChanged -= new PropertyChangedEventHandler(_border_PropertyChanged);
                    this._border = value;
                    if (this._border != null)
                    {
                        this._border.PropertyChanged += new PropertyChangedEventHandler(_border_PropertyChanged);
                        this.GetDictionary().SetDictionaryValue("/BS", this._border.GetDictionary());
                    }
                    else
                        this.GetDictionary().Remove("/BS");

                    this.NotifyPropertyChanged("Border");
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Builds the normal appearance stream from the dictionary as it stands, keeps it as this
        /// annotation's appearance and publishes it as /AP /N, replacing any earlier /AP; vertices,
        /// border and color should be set before calling it.
        /// </summary>
        internal override void CreateAppearance()
        {
            //Normal Appearance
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
			// Only a width change moves /Rect, to the vertex bounds widened by one border width on
			// every side: vertices (10,20) and (30,50) with width 2 give [8, 18, 32, 52]. Every
			// border change then raises the Border notification with the extra flag.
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
            // Runs after every Points assignment. A missing border counts as width 0, and the
            // bounds are widened by one width per side, so vertices (10,20) and (30,50) with width
            // 3 give /Rect [7, 17, 33, 53]. The Points notification raised here is the one that
            // Points setter callers receive.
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
            rect[0] = rect[0] - borderWidth;
            rect[1] = rect[1] - borderWidth;
            rect[2] = rect[2] + borderWidth;
            rect[3] = rect[3] + borderWidth;
            this.GetDictionary().SetNumberArray("/Rect", rect);

            this.NotifyPropertyChanged("Points", true);
        }

        /// <summary>
        /// Rotates every vertex by sweep around a corner of the old rectangle picked by the
        /// previous rotation: minimum x and y at 90 degrees, maximum x with minimum y at 180,
        /// maximum x and y at 270, and minimum x with maximum y for any other rotation. Coordinates
        /// pass through RotatePoint as float, so they are narrowed to single precision. The result
        /// is assigned via the virtual Points, so /Rect, the display keys and the measure length
        /// text are all refreshed.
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

			// Only the Move handle changes vertices: moveToX and moveToY are added to every
			// coordinate as offsets. /Vertices is written directly, bypassing Points, so this
			// method leaves /Rect and the display keys alone and raises no Points notification.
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
            // While on a page, copies the current display-space points into
            // /GARSALIX:DisplayVertices, so DisplayPoints still returns them after the annotation
            // is detached and ApplyDisplayRectangle can place them on the next page.
            if (this.page != null)
            {
                PDFPoint[] displayPoints = this.DisplayPoints;
                double[] points = new double[displayPoints.Length * 2];
                for (int i = 0; i < displayPoints.Length; i++)
                {
                    points[2 * i] = displayPoints[i].X;
                    points[2 * i + 1] = displayPoints[i].Y;
                }
                this.GetDictionary()["/GARSALIX:DisplayVertices"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(points);
            }
        }
        internal override void ApplyDisplayRectangle()
        {
            // Counterpart of PrepareForCopyPaste: once on a page, the stored display vertices are
            // rebuilt as points and assigned to DisplayPoints. That setter converts them to page
            // space and, through Points, clears the display keys, so a later call finds nothing to
            // apply.
            base.ApplyDisplayRectangle();
            GARSALIX.Components.PDFEngine.PDFObjects.PdfArray points = this.GetDictionary()["/GARSALIX:DisplayVertices"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
            if (points != null && this.page != null)
            {
                double[] tmp = points.ToDoubleArray();
                PDFPoint[] tmp2 = new PDFPoint[tmp.Length / 2];
                for (int i = 0; i < tmp2.Length; i++)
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

    /// <summary>
    /// Represents a PDF Polyline Measure Annotation 
    /// </summary>
    public class PDFPolyMeasureAnnotation : PDFPolyLineAnnotation
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="PDFPolyMeasureAnnotation"/> class.
        /// </summary>
        public PDFPolyMeasureAnnotation()
            : base()
        {
			// Adds the /IT intent and a /Measure dictionary whose scale text /R is 1 pt = 1 pt,
			// with one number format each in /X, /D and /A, all with factor 1 and units pt, pt and
			// sq pt. ScaleAndUnit rebuilds these arrays later, and UpdateLengthText reads /R.
			annotationType = PDFAnnotationType.PolyMeasure;

            this.GetDictionary()["/IT"] = new PdfName("/LineDimension");
            PdfDictionary measureDict = new PdfDictionary();
            this.GetDictionary()["/Measure"] = measureDict;

            measureDict["/Type"] = new PdfName("/Measure");
            measureDict["/R"] = new PdfString("1 pt = 1 pt");

            PdfDictionary d01 = new PdfDictionary();
            d01["/U"] = new PdfString("pt");
            d01["/C"] = new PdfNumber(1.0);
            PdfArray arrX = new PdfArray();
            arrX.Add(d01);
            measureDict["/X"] = arrX;

            PdfDictionary d02 = new PdfDictionary();
            d02["/U"] = new PdfString("pt");
            d02["/C"] = new PdfNumber(1.0);
            PdfArray arrD = new PdfArray();
            arrD.Add(d02);
            measureDict["/D"] = arrD;

            PdfDictionary d03 = new PdfDictionary();
            d03["/U"] = new PdfString("sq pt");
            d03["/C"] = new PdfNumber(1.0);
            PdfArray arrA = new PdfArray();
            arrA.Add(d03);
            measureDict["/A"] = arrA;
        }
        internal PDFPolyMeasureAnnotation(GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject annotationDictionary)
            : base(annotationDictionary)
        {
 			// A loaded dictionary keeps its own /Measure, and /Contents is not recomputed until
 			// Points or ScaleAndUnit is set.
 			annotationType = PDFAnnotationType.PolyMeasure;
       }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the collection of points in polyline.
        /// </summary>
        public override double[] Points
        {
            get
            {
                return base.Points;
            }
            set
            {
                // Base validation runs first, so null throws before the length text changes. Since
                // Points is virtual, base paths that assign it, such as DisplayPoints on a page,
                // rotation and ApplyDisplayRectangle, refresh the length text too.
                base.Points = value;
                this.UpdateLengthText();
            }
        }

        /// <summary>
        /// Gets current Scale and Unit
        /// </summary>
        public string ScaleAndUnit
        {
            get
            {
                // Empty string without a /Measure dictionary, and 1 pt = 1 pt when /Measure has no
                // /R.
                string scale = "";
                PdfDictionary measure = this.GetDictionary().GetSubDictionary("/Measure", null);
                if (measure != null)
                    scale = measure.GetObjectText("/R", "1 pt = 1 pt");

                return scale;
            }
            set
            {
                // Without /Measure nothing is stored and no notification is raised. Only the unit
                // output of ConvertPointToUnit is used and its returned number is dropped; that
                // unit labels the /X and /D formats and, prefixed with sq, the /A format. The
                // length text is refreshed before the notification, so listeners see /Contents in
                // the new unit.
                PdfDictionary measure = this.GetDictionary().GetSubDictionary("/Measure", null);
                if (measure != null)
                {
                    measure["/R"] = new PdfString(value);

                    string unit = "pt";
                    AppearanceBuilder.ConvertPointToUnit(value, 1, out unit);
                    PdfDictionary d01 = new PdfDictionary();
                    d01["/U"] = new PdfString(unit);
                    d01["/C"] = new PdfNumber(1.0);
                    PdfArray arrX = new PdfArray();
                    arrX.Add(d01);
                    measure["/X"] = arrX;

                    PdfDictionary d02 = new PdfDictionary();
                    d02["/U"] = new PdfString(unit);
                    d02["/C"] = new PdfNumber(1.0);
                    PdfArray arrD = new PdfArray();
                    arrD.Add(d02);
                    measure["/D"] = arrD;

                    PdfDictionary d03 = new PdfDictionary();
                    d03["/U"] = new PdfString("sq " + unit);
                    d03["/C"] = new PdfNumber(1.0);
                    PdfArray arrA = new PdfArray();
                    arrA.Add(d03);
                    measure["/A"] = arrA;

                    this.UpdateLengthText();

                    this.NotifyPropertyChanged("ScaleAndUnit", true);
                }
            }
        }

		#endregion

		#region Methods

        private void UpdateLengthText()
        {
            // Sums the straight distances between consecutive vertices without closing back to the
            // first: (0,0), (3,4), (3,10) give 5 + 6 = 11, and fewer than two vertices give 0.
            double length = 0;
            double[] points = this.Points;
            int i = 0;
            for (i = 0; i < points.Length - 2; i += 2)
                length += Math.Sqrt((points[i] - points[i + 2]) * (points[i] - points[i + 2]) + (points[i + 1] - points[i + 3]) * (points[i + 1] - points[i + 3]));

            string unit = "pt";
            PdfDictionary measure = this.GetDictionary().GetSubDictionary("/Measure", null);
            // Without /Measure the raw point length is shown with unit pt; otherwise the /R scale
            // converts it and supplies the unit.
            if (measure != null)
            {
                string scale = measure.GetObjectText("/R", "1 pt = 1 pt");
                length = AppearanceBuilder.ConvertPointToUnit(scale, length, out unit);
            }

            // Up to three decimals in invariant culture, so a length of 2.34567 is written as
            // 2.346 followed by the unit; the text replaces /Contents.
            string txt = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###} {1}", length, unit);
            this.GetDictionary().SetString("/Contents", txt);
        }
		#endregion

    }
}

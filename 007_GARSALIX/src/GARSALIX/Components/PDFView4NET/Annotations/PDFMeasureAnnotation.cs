namespace GARSALIX.Components.PDFView4NET.Annotations
{
	using System;
	using System.Runtime.Serialization;
	using GARSALIX.Components.PDFView4NET.Graphics;
	using PDFeObjs = GARSALIX.Components.PDFEngine.PDFObjects;

	/// <summary>
	/// This class represents a measure annotation on a pdf document.
	/// </summary>
	/// <remarks>
	/// A measure annotation is a line available for measurements. You can change the distance unit and also the scale that is used in measurement.
	/// </remarks>
	/// <example>
	/// The following example adds a measure annotation to the first page of the document "InputFile.pdf". The annotation is placed in the bottom left corner of the page. The length of the line is 200 points. The annotated file is saved as "OutputFile.pdf".
	/// <code>
	/// PDFDocument document = new PDFDocument("%PDFViewNET.Samples$InputFile.pdf", null);
	/// PDFAnnotationCollection annots = document.Pages[0].Annotations;
	/// 
	/// PDFMeasureAnnotation measureAnnotation = new PDFMeasureAnnotation();
	/// 
	/// measureAnnotation.SetLinePoints(new PDFPoint(30, 30), new PDFPoint(30, 230));
	/// measureAnnotation.NoZoom = false;
	/// measureAnnotation.NoRotate = false;
	/// measureAnnotation.NoView = false;
	/// measureAnnotation.Hidden = false;
	/// measureAnnotation.Printable = false;
	/// measureAnnotation.NoView = false;
	/// 
	/// annots.Add(measureAnnotation);
	/// 
	/// document.Save("OutputFile.pdf");
	/// </code>
	/// <code lang="VB">
	/// Dim document As New PDFDocument("%PDFViewNET.Samples$InputFile.pdf", Nothing)
	/// Dim annots As PDFAnnotationCollection = document.Pages(0).Annotations
	/// 
	/// Dim measureAnnotation As New PDFMeasureAnnotation()
	/// 
	/// measureAnnotation.SetLinePoints(New PDFPoint(30, 30), New PDFPoint(30, 230))
	/// measureAnnotation.NoZoom = False
	/// measureAnnotation.NoRotate = False
	/// measureAnnotation.NoView = False
	/// measureAnnotation.Hidden = False
	/// measureAnnotation.Printable = False
	/// measureAnnotation.NoView = False
	/// 
	/// annots.Add(measureAnnotation)
	/// 
	/// document.Save("OutputFile.pdf")
	/// </code>
	/// </example>
	/// <seealso cref="PDFMarkupAnnotation"/>
	/// <seealso cref="PDFDistanceUnit"/>
	/// <seealso cref="PDFPolylineAnnotation"/>
	/// <seealso cref="PDFPolygonAnnotation"/>
	/// <seealso cref="PDFLineAnnotation"/>
	/// <seealso cref="PDFCircleAnnotation"/>
	[Serializable]
	public class PDFMeasureAnnotation : PDFMarkupAnnotation, ISerializable
	{
		#region Constructors And Destructor

		/// <summary>
		/// Constructs a new instance of <see cref="PDFMeasureAnnotation"/> class.
		/// </summary>
		public PDFMeasureAnnotation()
		{
			// ..set subtype - for measure annotation is "Line"
			this.GetDictionary().SetName("/Subtype", "/Line");

			// ..set default line coordinates (the annotation will not be visible on page, it will become visible when we set
			// .. the coordinates of the line)
			PDFeObjs.PdfDictionary dictionary = this.GetDictionary();
			// Every measure line starts with a /L array of four zeros, so the line has zero length
			// until SetLinePoints supplies real coordinates. The array has to exist before
			// LineWidth is set below, because that setter calls CalculateRectangle, which reads /L
			// without a null check.
			string key = "/L";
			double[] emptyLine = new double[4];
			dictionary[key] = new PDFeObjs.PdfArray(emptyLine);

			// ...set the default line width to 1 point
			this.LineWidth = 1.0;

			// ..set the line color to red; interior color of line endings to red
			this.Color = new PDFRgbColor(255, 0, 0);
			// The interior color fills the closed arrow heads set in /LE. It uses the same red as
			// the stroke so the arrows look solid.
			this.InteriorColor = new PDFRgbColor(255, 0, 0);

			// The dictionary subtype is "/Line", so this field is the only thing that tells the
			// viewer the object is a measure annotation rather than a plain line.
			this.annotationType = PDFAnnotationType.Measure;

			// These are standard PDF line-annotation keys. /LE puts a closed arrow on both ends,
			// and /IT marks the line as a dimension line. /LL is the leader line length: it is
			// negative, so the leaders go to the opposite side. /LLE is the leader line extension,
			// and /Cap makes the caption (the /Contents text) appear on the line.
			PDFeObjs.PdfArray array = new PDFeObjs.PdfArray();
			array.Add(new PDFeObjs.PdfName("/ClosedArrow"));
			array.Add(new PDFeObjs.PdfName("/ClosedArrow"));
			this.GetDictionary()["/LE"] = array;
			this.GetDictionary()["/IT"] = new PDFeObjs.PdfName("/LineDimension");
			this.GetDictionary()["/LL"] = new PDFeObjs.PdfNumber(-30d);
			this.GetDictionary()["/LLE"] = new PDFeObjs.PdfNumber(20d);
			this.GetDictionary()["/Cap"] = new PDFeObjs.PdfBoolean(true);

			// The /Measure dictionary holds the scale text (/R) and three number-format arrays:
			// /X, /D and /A. Each array holds one item with a unit (/U) and a conversion factor
			// (/C) of 1. By default everything is in points, so a 200 pt line reads "200 pt".
			PDFeObjs.PdfDictionary MEASURE_VP = new PDFeObjs.PdfDictionary();
			this.GetDictionary()["/Measure"] = MEASURE_VP;
			MEASURE_VP["/Type"] = new PDFeObjs.PdfName("/Measure");

			MEASURE_VP["/R"] = new PDFeObjs.PdfString("1 pt = 1 pt");

			PDFeObjs.PdfDictionary MEASURE_VP_X_ITEM = new PDFeObjs.PdfDictionary();
			MEASURE_VP_X_ITEM["/U"] = new PDFeObjs.PdfString("pt");
			MEASURE_VP_X_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

			PDFeObjs.PdfArray MEASURE_VP_X_ARRAY = new PDFeObjs.PdfArray();
			MEASURE_VP_X_ARRAY.Add(MEASURE_VP_X_ITEM);
			MEASURE_VP["/X"] = MEASURE_VP_X_ARRAY;

			PDFeObjs.PdfDictionary MEASURE_VP_D_ITEM = new PDFeObjs.PdfDictionary();
			MEASURE_VP_D_ITEM["/U"] = new PDFeObjs.PdfString("pt");
			MEASURE_VP_D_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

			PDFeObjs.PdfArray MEASURE_VP_D_ARRAY = new PDFeObjs.PdfArray();
			MEASURE_VP_D_ARRAY.Add(MEASURE_VP_D_ITEM);
			MEASURE_VP["/D"] = MEASURE_VP_D_ARRAY;

			PDFeObjs.PdfDictionary MEASURE_VP_A_ITEM = new PDFeObjs.PdfDictionary();
			// The area unit is the distance unit with "sq " in front. The ScaleAndUnit setter
			// builds it the same way.
			MEASURE_VP_A_ITEM["/U"] = new PDFeObjs.PdfString("sq pt");
			MEASURE_VP_A_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

			PDFeObjs.PdfArray MEASURE_VP_A_ARRAY = new PDFeObjs.PdfArray();
			MEASURE_VP_A_ARRAY.Add(MEASURE_VP_A_ITEM);
			MEASURE_VP["/A"] = MEASURE_VP_A_ARRAY;

			// All three constructors set isResizable and annotationType. Any new constructor has
			// to set them as well.
			this.isResizable = true;
		}

		/// <summary>
		/// This constructor wraps an annotation that already exists in a loaded document. It keeps
		/// the stored dictionary as it is and does not apply the defaults above.
		/// </summary>
		internal PDFMeasureAnnotation(PDFeObjs.PdfStreamObject indObj)
			: base(indObj)
		{
			this.GetDictionary().GetSubDictionary("/BS", null);
			this.annotationType = PDFAnnotationType.Measure;
			this.isResizable = true;
		}


		/// <overloads> 
		///  <summary> 
		///   Initializes a new instance of the <see cref="PDFMeasureAnnotation"/> class with serialized data.
		///  </summary> 
		///  <remarks> 
		///   You should not use this constructor in your code. The Serialization constructor is used by the .NET Framework infrastructure to re-create a serialized instance in certain scenarios. 
		///  </remarks> 
		/// </overloads>
		/// <summary> 
		///  Initializes a new instance of the NET library class PDFMeasureAnnotation with serialized data.
		/// </summary>
		/// <param name="info"> 
		///  The object that holds the serialized object data.
		/// </param>
		/// <param name="context"> 
		///  The contextual information about the source or destination.
		/// </param>
		protected PDFMeasureAnnotation(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The serialization constructor does not restore these two fields from the data, so
			// they are set again here.
			this.annotationType = PDFAnnotationType.Measure;
			this.isResizable = true;
		}


		#endregion Constructors And Destructor

		#region Methods And Properties

		/// <summary>
		/// Gets or sets the scale and the distance unit that should be displayed.
		/// </summary>
		/// <value>
		/// A value containing the distance unit and the scale.
		/// </value>
		/// <remarks>
		/// <para>
		/// The scale format is "FA = FV realUnit", where
		/// </para>
		/// <para>
		/// FA = FractionalAmount and FV = FractionalValue
		/// </para>
		/// <para>
		/// Example: ScaleAndUnit = 1 pt = 1 mm
		/// </para>
		/// </remarks>
		public string ScaleAndUnit
		{
			// With no /Measure dictionary the getter returns an empty string. With a /Measure
			// dictionary but no /R it returns "1 pt = 1 pt".
			get
			{
				string result = "";
				PDFeObjs.PdfDictionary MEASURE_VP = GetDictionary().GetSubDictionary("/Measure", null);
				if (MEASURE_VP != null)
					result = MEASURE_VP.GetObjectText("/R", "1 pt = 1 pt");
				return result;
			}
			set
			{
				// The setter does nothing when the /Measure dictionary is missing. It does not
				// create one, so setting a scale on such an annotation has no effect and raises no
				// notification.
				PDFeObjs.PdfDictionary MEASURE_VP = GetDictionary().GetSubDictionary("/Measure", null);
				if (MEASURE_VP != null)
				{
					// The raw scale text is stored first. The unit is then taken from the same
					// text, so /R and the /U entries always agree after a set.
					MEASURE_VP["/R"] = new PDFeObjs.PdfString(value);

					string matchesValue = "pt";

					// ...parse distance unit and real distance value
					ViewerRendering.AppearanceBuilder.ConvertPointToUnit(value, 1.0, out matchesValue);

					// /X, /D and /A are replaced with new arrays instead of being edited in place,
					// so any extra format items from a loaded document are dropped.
					PDFeObjs.PdfDictionary MEASURE_VP_X_ITEM = new PDFeObjs.PdfDictionary();
					MEASURE_VP_X_ITEM["/U"] = new PDFeObjs.PdfString(matchesValue);
					MEASURE_VP_X_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

					PDFeObjs.PdfArray MEASURE_VP_X_ARRAY = new PDFeObjs.PdfArray();
					MEASURE_VP_X_ARRAY.Add(MEASURE_VP_X_ITEM);
					MEASURE_VP["/X"] = MEASURE_VP_X_ARRAY;

					PDFeObjs.PdfDictionary MEASURE_VP_D_ITEM = new PDFeObjs.PdfDictionary();
					MEASURE_VP_D_ITEM["/U"] = new PDFeObjs.PdfString(matchesValue);
					MEASURE_VP_D_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

					PDFeObjs.PdfArray MEASURE_VP_D_ARRAY = new PDFeObjs.PdfArray();
					MEASURE_VP_D_ARRAY.Add(MEASURE_VP_D_ITEM);
					MEASURE_VP["/D"] = MEASURE_VP_D_ARRAY;

					PDFeObjs.PdfDictionary MEASURE_VP_A_ITEM = new PDFeObjs.PdfDictionary();
					MEASURE_VP_A_ITEM["/U"] = new PDFeObjs.PdfString("sq " + matchesValue);
					MEASURE_VP_A_ITEM["/C"] = new PDFeObjs.PdfNumber(1);

					PDFeObjs.PdfArray MEASURE_VP_A_ARRAY = new PDFeObjs.PdfArray();
					MEASURE_VP_A_ARRAY.Add(MEASURE_VP_A_ITEM);
					MEASURE_VP["/A"] = MEASURE_VP_A_ARRAY;

					// ..recalulate contents of annotation
					this.CalculateMeasurement(this.StartPoint, this.EndPoint);
					this.NotifyPropertyChanged("ScaleAndUnit", true);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value associated with the rectangle of the <see cref="PDFAnnotation"/> object.
		/// </summary>
		/// <value>
		/// The rectangle associated with the <see cref="PDFAnnotation"/> object.
		/// </value>
		/// <seealso cref="PDFRectangle"/>
		/// <remarks>
		/// This rectangle defines the position of the annotation on the page.
		/// </remarks>
		public override PDFRectangle PDFRectangle
		{
			get
			{
				PDFeObjs.PdfArray Rect = this.GetDictionary()["/Rect"] as PDFeObjs.PdfArray;
				PDFRectangle result = new PDFRectangle(Rect);

				return result;
			}
			set
			{
				// The null check comes before the corner swap, because the swap writes into the
				// value object itself.
				if (value == null)
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

				// ..adjust coordinates, in case of wrong arguments - for example LLX bigger than URX
				if (value.LLX > value.URX)
				{
					double tmp = value.LLX;
					value.LLX = value.URX;
					value.URX = tmp;
				}
				if (value.LLY > value.URY)
				{
					double tmp = value.LLY;
					value.LLY = value.URY;
					value.URY = tmp;
				}

				this.GetDictionary()["/Rect"] = value.GetBoundsArray();
				this.NotifyPropertyChanged("PDFRectangle", true);
			}
		}

		/// <summary>
		/// Gets or sets the color with that line endings are filled.
		/// </summary>
		/// <value>
		/// A value representing the line ending fill color.The default value is red.
		/// </value>
		/// <seealso cref="PDFColor"/>
		/// <seealso cref="PDFRgbColor"/>
		/// <remarks>
		/// <para>
		/// If the value is set to nothing, the line endings are not filled.
		/// </para>
		/// </remarks>
		public PDFRgbColor InteriorColor
		{
			get
			{
				// A missing /IC gives a null array, which is read back as "no fill".
				PDFeObjs.PdfArray cArray = this.GetDictionary()["/IC"] as PDFeObjs.PdfArray;
				return PDFDeviceColor.FromPdfColor(cArray) as PDFRgbColor;
			}
			set
			{
				// Nothing is written and no notification fires when the new value compares equal
				// to the current one.
				if (this.InteriorColor != value)
				{
					if (value != null)
					{
						double[] colorComponents = new double[3];
						// PDF color components range from 0 to 1, so each 0–255 byte is divided by
						// 255. For example, R = 255 gives 1.0 and R = 128 gives about 0.502. The
						// division is done in single precision.
						colorComponents[0] = (float)value.R / 255;
						colorComponents[1] = (float)value.G / 255;
						colorComponents[2] = (float)value.B / 255;
						this.GetDictionary().SetNumberArray("/IC", colorComponents);
					}
					else
						this.GetDictionary().Remove("/IC");

					this.NotifyPropertyChanged("InteriorColor", true);
				}
			}
		}

		/// <summary>
		/// The width lives in the border style dictionary /BS under /W. If /BS or /W is missing,
		/// the width reads as 0.
		/// </summary>
		internal double LineWidth
		{
			get
			{
				double width = 0;
				PDFeObjs.PdfDictionary BS = this.GetDictionary().GetSubDictionary("/BS", null);
				if (BS != null)
					width = BS.GetNumber("/W", 0);

				return width;
			}
			set
			{
				// Negative widths are clamped to 0. A width of 0 removes /W, and it also removes
				// /BS once /BS has no other entries left, so no empty /BS is written.
				if (value < 0)
					value = 0;

				if (value != 0)
				{
					// ..add/modify BS dictionary
					PDFeObjs.PdfDictionary BS = this.GetDictionary().GetSubDictionary("/BS", null);
					if (BS == null)
					{
						BS = new PDFeObjs.PdfDictionary();
						this.GetDictionary().SetDictionaryValue("/BS", BS);
					}

					BS.SetNumber("/W", value);
				}
				else
				{
					// ..remove BS dictionary
					PDFeObjs.PdfDictionary BS = this.GetDictionary().GetSubDictionary("/BS", null);
					if (BS != null)
					{
						BS.Remove("/W");
						if (BS.GetCount() == 0)
						{
							this.GetDictionary().Remove("/BS");
						}
					}
				}

				// ...set new rectangle value
				double[] array = CalculateRectangle();
				this.GetDictionary().SetNumberArray("/Rect", array);

				this.NotifyPropertyChanged("LineWidth", true);
			}
		}

		internal PDFLineDirection LineDirection
		{
			get
			{
				PDFLineDirection result = PDFLineDirection.BottomLeftToTopRight;
				PDFeObjs.PdfArray L_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
				if (L_array != null)
				{
					double[] points = L_array.ToDoubleArray();

					// The helper returns a four-character code built from the points and the
					// annotation rotation. The pure horizontal and vertical codes use a blank in
					// place of the missing axis. Any code not listed here leaves the default
					// BottomLeftToTopRight.
					switch (CharacterSets.AppearanceStreamResolver.GetLineDirection(points, (int)this.Rotation))
					{
						case "TLBR":
							result = PDFLineDirection.TopLeftToBottomRight;
							break;
						case "BLTR":
							result = PDFLineDirection.BottomLeftToTopRight;
							break;
						case "TRBL":
							result = PDFLineDirection.TopRightToBottomLeft;
							break;
						case "BRTL":
							result = PDFLineDirection.BottomRightToTopLeft;
							break;
						case " L R":
							result = PDFLineDirection.LeftToRight;
							break;
						case " R L":
							result = PDFLineDirection.RightToLeft;
							break;
						case "T B ":
							result = PDFLineDirection.TopToBottom;
							break;
						case "B T ":
							result = PDFLineDirection.BottomToTop;
							break;
					}
				}

				return result;
			}
		}

		internal PDFPoint StartPoint
		{
			get
			{
				double[] points = null;

				// ...check for L array
				PDFeObjs.PdfArray L_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
				// If /L is missing, the points are rebuilt from the rectangle and the line
				// direction. LineDirection itself reads /L, and without /L it falls back to its
				// default.
				if (L_array != null)
					points = L_array.ToDoubleArray();
				else
					points = this.GetLinePoints(this.LineDirection);

				// Index 0 and 1 are the start point. EndPoint reads index 2 and 3 of the same
				// array.
				return new PDFPoint(points[0], points[1]);
			}
		}

		internal PDFPoint EndPoint
		{
			get
			{
				double[] points = null;

				// ...check for L array
				PDFeObjs.PdfArray L_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
				if (L_array != null)
					points = L_array.ToDoubleArray();
				else
					points = this.GetLinePoints(this.LineDirection);

				return new PDFPoint(points[2], points[3]);
			}
		}

		/// <summary> 
		///  Gets or sets a value associated with the contents data of the PDFView.NET library <see cref="PDFAnnotation"/> object. 
		/// </summary> 
		/// <value> 
		///  The contents associated with the <see cref="PDFAnnotation"/> object.
		/// </value> 
		/// <seealso cref="PDFAnnotation"/>
		/// <seealso cref="PDFMarkupAnnotation"/>
		public override string Contents
		{
			get
			{
				return this.GetDictionary().GetObjectText("/Contents", "");
			}
			set
			{
				// The comparison is against the getter, which maps a missing /Contents to "".
				// Setting null when there is no /Contents therefore still removes the key and
				// notifies.
				if (value != this.Contents)
				{
					if (value != null)
						this.GetDictionary().SetString("/Contents", value);
					else
						this.GetDictionary().Remove("/Contents");

					this.NotifyPropertyChanged("Contents", true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the rotation of the annotation.
		/// </summary>
		/// <value>
		/// A value representing the rotation of the annotation.
		/// </value>
		/// <seealso cref="PDFRotationMode"/>
		public override PDFRotationMode Rotation
		{
			get => base.Rotation;
			// Only /Rotate is written. The /L points are not moved here, and the change
			// notification is raised with false instead of true.
			set
			{
				if (value != this.Rotation)
				{
					var oldDirection = this.LineDirection;

					this.GetDictionary().SetInt("/Rotate", (int)value);


					this.NotifyPropertyChanged("Rotation", false);
				}
			}
		}

		/// <summary>
		/// Sets the start and end points for the line. 
		/// </summary>
		/// <param name="startPoint">
		/// A value representing the start point of the line.
		/// </param>
		/// <param name="endPoint">
		/// A value representing the end point of the line.
		/// </param>
		/// <seealso cref="PDFPoint"/>
		/// <remarks>
		/// <para>
		/// The points are defined relative to the boundaries of the rectangle defined for the page - 
		/// left-bottom corner is (0, 0), left-top corner is (0, rectangle height), 
		/// right-top corner is (rectangle width, rectangle height), right-bottom corner is (rectangle width, 0).
		/// </para>
		/// </remarks>
		public void SetLinePoints(PDFPoint startPoint, PDFPoint endPoint)
		{
			// ..add line points
			double[] points = {startPoint.X, startPoint.Y, endPoint.X, endPoint.Y};
			PDFeObjs.PdfArray L_Array = new PDFeObjs.PdfArray(points);
			this.GetDictionary()["/L"] = L_Array;

			// ..set new rectangle; it is bigger than normal, because later we could specify measure properties, that 
			// ..use more space on page

			double left = startPoint.X < endPoint.X ? startPoint.X : endPoint.X;
			double right = startPoint.X > endPoint.X ? startPoint.X : endPoint.X;
			double top = startPoint.Y < endPoint.Y ? startPoint.Y : endPoint.Y;
			double bottom = startPoint.Y > endPoint.Y ? startPoint.Y : endPoint.Y;

			PDFRectangle newRect = new PDFRectangle(left - 80, top - 80, right + 80, bottom + 80);

			this.GetDictionary()["/Rect"] = newRect.GetBoundsArray();

			// ..recalulate contents of annotation
			this.CalculateMeasurement(startPoint, endPoint);

			this.NotifyPropertyChanged("PDFRectangle", true);
		}

		/// <summary>
		/// This method writes the caption text into /Contents. It always overwrites any text the
		/// user set through Contents.
		/// </summary>
		private void CalculateMeasurement(PDFPoint startPoint, PDFPoint endPoint)
		{
			// ..always store measured distance in pt unit
			double distance = Math.Sqrt((startPoint.X - endPoint.X) * (startPoint.X - endPoint.X) + (startPoint.Y - endPoint.Y) * (startPoint.Y - endPoint.Y));
			string unit = "pt";

			// ...check for users distance unit and real value
			PDFeObjs.PdfDictionary MEASURE_VP = GetDictionary().GetSubDictionary("/Measure", null);
			if (MEASURE_VP != null)
			{
				string scaleValue = MEASURE_VP.GetObjectText("/R", "1 pt = 1 pt");
				// The scale text converts points into the user's unit. If there is no /Measure
				// dictionary, the distance stays in "pt".
				distance = ViewerRendering.AppearanceBuilder.ConvertPointToUnit(scaleValue, distance, out unit);
			}

			// InvariantCulture keeps a dot as the decimal separator on every locale. "0.###" keeps
			// at most three decimals and drops trailing zeros: 200 becomes "200 pt" and 12.34567
			// becomes "12.346 pt".
			string contentValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.###} {1}", distance, unit);

			this.GetDictionary().SetString("/Contents", contentValue);

		}

		/// <summary>
		/// A hit is first limited by the base test. It is then narrowed to points near the line
		/// itself, or within 3 units of either end.
		/// </summary>
		internal override bool HitTest(double x, double y)
		{
			bool visible = base.HitTest(x, y);

			if (visible)
			{
				// ...check if user clicked on line
				double[] points = null;
				// ...check for L array
				PDFeObjs.PdfArray L_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
				if (L_array != null)
					points = L_array.ToDoubleArray();
				else
					points = this.GetLinePoints(this.LineDirection);

				var lineWidth = (float)this.LineWidth;

				double xStart = points[0];
				double yStart = points[1];
				double xEnd = points[2];
				double yEnd = points[3];

				// The line ends and the tested point are converted to page space with the same
				// transform, so the distance test runs in a single coordinate system.
				var start = this.Page.ToPagePoint(new PDFPoint(xStart, yStart));
				var end = this.Page.ToPagePoint(new PDFPoint(xEnd, yEnd));

				xStart = start.X;
				yStart = start.Y;
				xEnd = end.X;
				yEnd = end.Y;

				double value;

				// The ends are swapped together, so the line runs left to right. This keeps the
				// angle below within a consistent range.
				if (xStart > xEnd)
				{
					value = xStart;
					xStart = xEnd;
					xEnd = value;

					value = yStart;
					yStart = yEnd;
					yEnd = value;
				}

				var original = this.Page.ToPagePoint(new PDFPoint(x, y));
				var originalX = original.X;
				var originalY = original.Y;

				// Both ends are shifted 20 units along the perpendicular of the line. The tested
				// segment is then parallel to the stored /L, offset from it by 20.
				var offset = 20.0;

				// The y difference is negated, so the angle follows a y-down space. The sin and
				// cos terms then give the perpendicular offset.
				var oldAngle = Math.Atan2(yStart - yEnd, xEnd - xStart);
				xStart -= offset * Math.Sin(oldAngle);
				yStart -= offset * Math.Cos(oldAngle);
				xEnd -= offset * Math.Sin(oldAngle);
				yEnd -= offset * Math.Cos(oldAngle);

				// ..check for near vertical or horizontal lines
				if (Math.Abs(xEnd - xStart) > 0.00001)
				{
					double m = (yStart - yEnd) / (xStart - xEnd);
					double b = yStart - m * xStart;

					// This is the distance from a point to the line y = m·x + b. For example, m =
					// 0, b = 100 and the point (50, 105) give |−105 + 100| / 1 = 5. With width 1
					// the tolerance is 1 + 7 = 8, so this counts as a hit.
					var distance = Math.Abs(m * originalX - originalY + b) / (float)Math.Sqrt(m * m + 1);
					visible = distance <= lineWidth + 7;
				}
				else
				{
					visible = Math.Abs(x - points[0]) <= lineWidth + 7;
				}

				if (!visible)
				{
					// A ±3 square around each stored end point lets the user grab the arrow ends
					// even when the line test misses. These squares use the unconverted
					// coordinates.
					PDFRectangle startRect = new PDFRectangle(points[0] - 3, points[1] - 3, points[0] + 3, points[1] + 3);
					visible = startRect.Contains(x, y);

					if (!visible)
					{
						PDFRectangle endRect = new PDFRectangle(points[2] - 3, points[3] - 3, points[2] + 3, points[3] + 3);
						visible = endRect.Contains(x, y);
					}
				}

			}

			return visible;
		}


		/// <summary>
		/// Called internally to adjust the annotations attributes to the new rotation.
		/// </summary>
		/// <param name="oldRectangle"></param>
		/// <param name="newRectangle"></param>
		/// <param name="oldRotation"></param>
		/// <param name="sweep"></param>
		protected override void AdjustAnnotationAttributesToRotation(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
		{
			// the measurement annotation does not care much since it
			// remembers its points instead of just slapping them on
			// to a rectangle.
			var l_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
			// If /L is missing, it is seeded from the old rectangle corners, so there are points
			// to rotate.
			if (l_array == null)
			{
				l_array = new PDFeObjs.PdfArray(oldRectangle);
				this.GetDictionary()["/L"] = l_array;
			}


			// retrieve the points from the array
			var points = l_array.ToDoubleArray();


			double xStart = oldRectangle[0];
			double yStart = oldRectangle[1];
			double xEnd = oldRectangle[2];
			double yEnd = oldRectangle[3];


			// The pivot corner depends on the old rotation: 0 uses (LLX, URY), 90 uses (LLX, LLY),
			// 180 uses (URX, LLY) and 270 uses (URX, URY).
			double xv = xStart;
			double yv = yEnd;

			switch (oldRotation)
			{
				case PDFRotationMode.Rotate90Degrees:
					xv = xStart;
					yv = yStart;
					break;

				case PDFRotationMode.Rotate180Degrees:
					xv = xEnd;
					yv = yStart;
					break;

				case PDFRotationMode.Rotate270Degrees:
					xv = xEnd;
					yv = yEnd;
					break;
			}


			// we rotate all points in either directions
			var startPointInDiffView = this.RotatePoint(xv, yv, points[0], points[1], sweep);
			points[0] = startPointInDiffView.X;
			points[1] = startPointInDiffView.Y;

			var endPointInDiffView = this.RotatePoint(xv, yv, points[2], points[3], sweep);
			points[2] = endPointInDiffView.X;
			points[3] = endPointInDiffView.Y;

			// add it to the dictionary
			this.GetDictionary()["/L"] = new PDFeObjs.PdfArray(points);
		}

		/// <summary>
		/// This method rebuilds the line ends from /Rect when /L is absent. The same direction maps
		/// to different corners for each rotation. If the rotation is not one of the four handled
		/// values, it returns four zeros.
		/// </summary>
		internal double[] GetLinePoints(PDFLineDirection lineDirection)
		{
			double[] points = new double[4];

			// returns a new drawing rectangle based on the rotation
			// since the page can be draw in all view formats
			if (this.Rotation == PDFRotationMode.Rotate0Degrees)
			{
				points = this.CalculatePointsForRotation0Degrees(lineDirection);
			}
			else if (this.Rotation == PDFRotationMode.Rotate90Degrees)
			{
				points = this.CalculatePointsForRotation90Degrees(lineDirection);
			}
			else if (this.Rotation == PDFRotationMode.Rotate180Degrees)
			{
				points = this.CalculatePointsForRotation180Degrees(lineDirection);
			}
			else if (this.Rotation == PDFRotationMode.Rotate270Degrees)
			{
				points = this.CalculatePointsForRotation270Degrees(lineDirection);
			}

			return points;
		}

		/// <summary>
		/// With no rotation, the directions map straight onto rectangle corners. Horizontal and
		/// vertical lines run through the middle of the rectangle.
		/// </summary>
		private double[] CalculatePointsForRotation0Degrees(PDFLineDirection lineDirection)
		{
			PDFRectangle rect = this.PDFRectangle;
			double[] points = new double[4];

			switch (lineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY + rect.Height;
						break;
					}
			}

			return points;
		}

		/// <summary>
		/// For 90 degrees each direction is mapped to the corners it lands on after a quarter turn.
		/// For example, LeftToRight runs bottom to top through the centre x.
		/// </summary>
		private double[] CalculatePointsForRotation90Degrees(PDFLineDirection lineDirection)
		{
			PDFRectangle rect = this.PDFRectangle;
			double[] points = new double[4];

			switch (lineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
			}

			return points;
		}

		/// <summary>
		/// For 180 degrees every direction takes the opposite corners from the 0-degree case.
		/// </summary>
		private double[] CalculatePointsForRotation180Degrees(PDFLineDirection lineDirection)
		{
			PDFRectangle rect = this.PDFRectangle;
			double[] points = new double[4];

			switch (lineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY;
						break;
					}
			}

			return points;
		}

		/// <summary>
		/// For 270 degrees the mapping is the reverse of the 90-degree case for every direction.
		/// </summary>
		private double[] CalculatePointsForRotation270Degrees(PDFLineDirection lineDirection)
		{
			PDFRectangle rect = this.PDFRectangle;
			double[] points = new double[4];

			switch (lineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY + rect.Height;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						points[0] = rect.LLX + rect.Width / 2;
						points[1] = rect.LLY;
						points[2] = rect.LLX + rect.Width / 2;
						points[3] = rect.LLY + rect.Height;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						points[0] = rect.LLX + rect.Width;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						points[0] = rect.LLX;
						points[1] = rect.LLY + rect.Height / 2;
						points[2] = rect.LLX + rect.Width;
						points[3] = rect.LLY + rect.Height / 2;
						break;
					}
			}
			return points;
		}

		/// <summary>
		/// This method computes /Rect from the /L points, padded by the line width. It expects /L
		/// to be present and the rotation to be one of the four handled values; otherwise it
		/// returns null.
		/// </summary>
		private double[] CalculateRectangle()
		{
			// ..here will be the LineWidth calculated to consider it
			double lineWidth = (float)this.LineWidth;

			// ...the start and end points are always defined relative to the lower left corner (0,0) of the page
			PDFeObjs.PdfArray L_array = this.GetDictionary()["/L"] as PDFeObjs.PdfArray;
			double[] points = L_array.ToDoubleArray();
			double[] result = null;

			// ...now check for rotation of the page
			switch (this.Rotation)
			{
				case PDFRotationMode.Rotate0Degrees:
					{
						result = this.CalculateRectangle_Rotation0Degrees(points, lineWidth);
						break;
					}
				case PDFRotationMode.Rotate90Degrees:
					{
						result = this.CalculateRectangle_Rotation90Degrees(points, lineWidth);
						break;
					}
				case PDFRotationMode.Rotate180Degrees:
					{
						result = this.CalculateRectangle_Rotation180Degrees(points, lineWidth);
						break;
					}
				case PDFRotationMode.Rotate270Degrees:
					{
						result = this.CalculateRectangle_Rotation270Degrees(points, lineWidth);
						break;
					}
			}

			return result;
		}

		private double[] CalculateRectangle_Rotation0Degrees(double[] points, double lineWidth)
		{
			double xLL = 0;
			double yLL = 0;
			double xUR = 0;
			double yUR = 0;

			// ..also depends of line direction
			double offset = 10;
			switch (this.LineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						// Taking the complement turns the angle from the horizontal into the angle
						// from the vertical. The half-width is then projected onto x and y.
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						// The start and end are swapped here and in the other mirrored cases, so
						// xStart is the left end and the same formulas give LL and UR.
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						// Horizontal line example: a width of 1 and y = 100 give yLL = 89 and yUR
						// = 111. The x extent is the line itself.
						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
			}

			// The corners are rounded to single precision before they are written back as /Rect.
			double[] newRect = new double[4];
			newRect[0] = (float)xLL;
			newRect[1] = (float)yLL;
			newRect[2] = (float)xUR;
			newRect[3] = (float)yUR;

			return newRect;
		}

		private double[] CalculateRectangle_Rotation90Degrees(double[] points, double lineWidth)
		{
			double xLL = 0;
			double yLL = 0;
			double xUR = 0;
			double yUR = 0;

			// ..also depends of line direction
			double offset = 10;
			switch (this.LineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
			}

			double[] newRect = new double[4];
			newRect[0] = (float)xLL;
			newRect[1] = (float)yLL;
			newRect[2] = (float)xUR;
			newRect[3] = (float)yUR;

			return newRect;
		}

		private double[] CalculateRectangle_Rotation180Degrees(double[] points, double lineWidth)
		{
			double xLL = 0;
			double yLL = 0;
			double xUR = 0;
			double yUR = 0;

			// ..also depends of line direction
			double offset = 10;
			switch (this.LineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
			}

			double[] newRect = new double[4];
			newRect[0] = (float)xLL;
			newRect[1] = (float)yLL;
			newRect[2] = (float)xUR;
			newRect[3] = (float)yUR;

			return newRect;
		}

		private double[] CalculateRectangle_Rotation270Degrees(double[] points, double lineWidth)
		{
			double xLL = 0;
			double yLL = 0;
			double xUR = 0;
			double yUR = 0;

			// ..also depends of line direction
			double offset = 10;
			switch (this.LineDirection)
			{
				case PDFLineDirection.TopLeftToBottomRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.BottomLeftToTopRight:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.TopRightToBottomLeft:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						double angle = Math.Atan2(yStart - yEnd, xEnd - xStart);
						angle = Math.PI / 2 - angle;

						xLL = xStart - (lineWidth / 2) * Math.Cos(angle);
						yLL = yEnd - (lineWidth / 2) * Math.Sin(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(angle);
						yUR = yStart + (lineWidth / 2) * Math.Sin(angle);
						break;
					}
				case PDFLineDirection.BottomRightToTopLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						double angle = Math.Atan2(yEnd - yStart, xEnd - xStart);

						xLL = xStart - (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yLL = yStart - (lineWidth / 2) * Math.Cos(angle);
						xUR = xEnd + (lineWidth / 2) * Math.Cos(Math.PI / 2 - angle);
						yUR = yEnd + (lineWidth / 2) * Math.Cos(angle);
						break;
					}
				case PDFLineDirection.LeftToRight:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.RightToLeft:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart - lineWidth - offset;
						yLL = yStart;
						xUR = xEnd + lineWidth + offset;
						yUR = yEnd;
						break;
					}
				case PDFLineDirection.TopToBottom:
					{
						double xStart = points[2];
						double yStart = points[3];
						double xEnd = points[0];
						double yEnd = points[1];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
				case PDFLineDirection.BottomToTop:
					{
						double xStart = points[0];
						double yStart = points[1];
						double xEnd = points[2];
						double yEnd = points[3];

						xLL = xStart;
						yLL = yStart - lineWidth - offset;
						xUR = xEnd;
						yUR = yEnd + lineWidth + offset;
						break;
					}
			}

			double[] newRect = new double[4];
			newRect[0] = (float)xLL;
			newRect[1] = (float)yLL;
			newRect[2] = (float)xUR;
			newRect[3] = (float)yUR;

			return newRect;
		}

		/// <summary>
		/// This method builds the normal appearance stream from the current dictionary entries: /L,
		/// /LE, /Measure, /Contents and the colors. It should run after any change to them, or the
		/// drawn line will not match.
		/// </summary>
		internal override void CreateAppearance()
		{
			// ..create appearance stream data
			PDFeObjs.PdfStreamObject oFormXObject = ViewerRendering.AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);

			// ..wrap the appearance stream
			this.appearance = new PDFAnnotationAppearance(oFormXObject);

			// ..add appearance stream dictionary to the annotation dictionary
			PDFeObjs.PdfDictionary AP = new PDFeObjs.PdfDictionary();
			// Only the normal (/N) appearance is set. Any existing /AP, including rollover or down
			// states, is replaced.
			AP["/N"] = this.appearance.GetAnnotationDictionary();

			this.GetDictionary()["/AP"] = AP;

			// ..set this flag to show, that appearance has been created
			this.isStandardAppearance = true;
		}

		/// <summary>
		/// Serializes this annotation instance into a <see cref="SerializationInfo"/> object.
		/// </summary>
		/// <param name="info">
		/// The <see cref="SerializationInfo"/> object.
		/// </param>
		/// <param name="context">
		/// The <see cref="StreamingContext"/> object.
		/// </param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// ...save information
			base.GetObjectData(info, context);
		}

		#endregion Methods And Properties
	}
}

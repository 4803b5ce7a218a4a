namespace PdfContent
{
	using GARSALIX.Components.PDFView4NET.Graphics;
   /**	<summary>	The stroke class keeps the drawing info.	</summary>*/

	internal sealed class StrokeStyle
	{
		/// <summary>
		/// Plain holder for pen settings. Nothing here writes to a stream; callers pass these
		/// values to PdfWriter.
		/// </summary>
		private GARSALIX.Components.PDFView4NET.Graphics.PDFColor color;
		private double width;
		private LineJoinStyle lineJoin;
		private LineCapStyle lineCap;
		private StrokeDashStyle dashStyle;
		private double dashPhase;
		private double[] dashArray;
		/**	<summary>	Constructs the stroke.	</summary>
		    <param name="col">	Color.  </param> 
		    <param name="width">Line width.  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		public StrokeStyle(GARSALIX.Components.PDFView4NET.Graphics.PDFColor col, double width)
		{
			this.Color = col;
			this.Width = width;
			// Goes through the setters so every field starts from a known default, with no dash
			// array and phase 0.
			SetLineJoin(default(LineJoinStyle));
			SetLineCap(default(LineCapStyle));
			SetDashStyle(default(StrokeDashStyle));
			SetDashPhase(0);
			SetDashArray(null);
		}

		/**	<summary>	Constructs the stroke with default values	</summary>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		public StrokeStyle() : this(new GARSALIX.Components.PDFView4NET.Graphics.PDFRgbColor(),1)
		{}

		/**	<summary>	The color of the stroke.	</summary>
		    <remarks>	Gets or sets the color of pen </remarks>*/
		public GARSALIX.Components.PDFView4NET.Graphics.PDFColor Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		/**	<summary>	The width of the line.	</summary>
		    <remarks>	Gets or sets the width of the line </remarks>*/
		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}
		/**	<summary>	The line join.	</summary>
		    <returns>	The line join.  </returns>
		    <remarks>	The method retrieves the line join. </remarks>*/
		public LineJoinStyle GetLineJoin()
		{
			return lineJoin;
		}
		/**	<summary>	The line join.	</summary>
		    <param name="value">	The line join.  </param>
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		public void SetLineJoin(LineJoinStyle value)
		{
			lineJoin = value;
		}

		/**	<summary>	The line cap.	</summary>
		    <returns>	The line cap.  </returns>
		    <remarks>	The method retrieves the line cap </remarks>*/
		public LineCapStyle GetLineCap()
		{
			return lineCap;
		}

		/**	<summary>	The line cap.	</summary>
		    <param name="value">	The line cap.  </param>
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		public void SetLineCap(LineCapStyle value)
		{
			lineCap = value;
		}

		/**	<summary>	The dash style.	</summary>
		    <returns>	The dash style.  </returns>
		    <remarks>	The method retrieves the dash style. </remarks>*/
		public StrokeDashStyle GetDashStyle()
		{
			return dashStyle;
		}

		/**	<summary>	The dash style.	</summary>
		    <param name="value">	The dash style.  </param>
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		public void SetDashStyle(StrokeDashStyle value)
		{
			dashStyle = value;
		}

		/**	<summary>	The dash phase.	</summary>
		    <returns>	The dash phase.  </returns>
		    <remarks>	The method retrieves the dash phase. </remarks>*/
		public double GetDashPhase()
		{
			return dashPhase;
		}

		/**	<summary>	The dash phase.	</summary>
		    <param name="value">		The dash phase.  </param>
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		public void SetDashPhase(double value)
		{
			dashPhase = value;
		}
	/**	<summary>	Dash array.	</summary>
		    <returns>	Dash array.  </returns>
		    <remarks>	The method retrieves the dash array. </remarks>*/
		public double[] GetDashArray()
		{
			// Returns the stored array itself, not a copy, so changes the caller makes affect this
			// style.
			return dashArray;
		}

		/**	<summary>	Dash array.	</summary>
		    <param name="value">		Dash array.  </param>
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		public void SetDashArray(double[] value)
		{
			// The array is stored by reference. A non-null array forces the Custom dash style;
			// null resets both the style and the phase.
			dashArray = value;
			if(dashArray != null)
				SetDashStyle(StrokeDashStyle.Custom);
			else
			{
				SetDashStyle(default(StrokeDashStyle));
				SetDashPhase(0);
			}
		}
	}
}

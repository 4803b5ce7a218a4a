using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.PageObjects
{
	/// <summary>
	/// Represent PDF path page object.
	/// </summary>
	public class PDFPathPageObject : PDFPageObject
	{
        /// <summary>
        /// Jagged array: one point array per figure of a compound path.
        /// </summary>
        private PDFPoint[][] pathPoints;



        private PDFPathPageObjectOperatorType[] pathOperators;
        private PDFColor strokeColor;
        private PDFColor fillColor;

        private PDFFillMode fillMode;

        private double lineWidth;
        private double dashPhase;
        private double[] dashArray;

        /// <summary>
        /// Initializes a new instance of the PDFPathPageObject class.
        /// </summary>
        /// <param name="pathPoints">PDF path.</param>
        /// <param name="pathOperators">PDF path type.</param>
        internal PDFPathPageObject(List<PDFPoint[]> pathPoints, List<PDFPathPageObjectOperatorType> pathOperators)
		{
			// Copies the lists into arrays, so later changes to the parser's lists do not reach
			// this object.
			this.pathPoints = pathPoints.ToArray();
			this.pathOperators = pathOperators.ToArray();
			this.objectType = PDFPageObjectType.Path;
		}

		/// <summary>
		/// Provides the points of the path. Multiple arrays due to compound paths (paths composed 
		/// of multiple figures). Note that the each point of the path has Y-axis coordinate 
		/// inverted.
		/// </summary>
		public PDFPoint[][] PathPoints
		{
			get { return pathPoints; }
		}

		/// <summary>
		/// Provides the path construction operators.
		/// </summary>
		public PDFPathPageObjectOperatorType[] PathOperators
		{
			get { return pathOperators; }
		}

		/// <summary>
		/// Gets the stroke color.
		/// </summary>
		public PDFColor StrokeColor
		{
			get { return strokeColor; }
            internal set { strokeColor = value; }
		}

		/// <summary>
		/// Gets the fill color.
		/// </summary>
		public PDFColor FillColor
		{
			get { return fillColor; }
            internal set { fillColor = value; }
        }

        /// <summary>
        /// Gets the fill mode.
        /// </summary>
		public PDFFillMode FillMode
		{
            get { return fillMode; }
            internal set { fillMode = value; }
        }

        /// <summary>
        /// Gets the width of the line.
        /// </summary>
		public double LineWidth
		{
            get { return lineWidth; }
            internal set { lineWidth = value; }
        }

        /// <summary>
        /// Gets the distance into the dash pattern at which to start the dash.
        /// </summary>
		public double DashPhase
		{
            get { return dashPhase; }
            internal set { dashPhase = value; }
        }

        /// <summary>
        /// Gets the dash array.
        /// </summary>
		public double[] DashArray
		{
            get { return dashArray; }
            internal set { dashArray = value; }
        }

        /// <summary>
        /// Gets position and size of the path in display space.
        /// </summary>
		public DisplayRectangle DisplayBounds
		{
			get
			{
				// Start values for the min/max search; if there are no points at all, the result
				// has negative width and height.
				const double LOW = 999999999.0;
				const double HIGH = -999999999.0;

				double minX = LOW, minY = LOW, maxX = HIGH, maxY = HIGH;

				// Null figures are skipped. For the points (1,2) and (4,7) the result is x 1, y 2,
				// width 3, height 5.
				for (int i = 0; i < pathPoints.Length; i++)
				{
					if (pathPoints[i] == null)
						continue;

					for (int j = 0; j < pathPoints[i].Length; j++)
					{
						minX = System.Math.Min(minX, pathPoints[i][j].X);
						minY = System.Math.Min(minY, pathPoints[i][j].Y);
						maxX = System.Math.Max(maxX, pathPoints[i][j].X);
						maxY = System.Math.Max(maxY, pathPoints[i][j].Y);
					}
				}
                
                return new DisplayRectangle(minX, minY, maxX - minX, maxY - minY) ;
			}
		}
	}
}

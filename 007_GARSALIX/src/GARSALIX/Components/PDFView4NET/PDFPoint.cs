namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Represents an x and y coordinate pair in 2D space.
	/// </summary>
	public class PDFPoint
	{			
		private double pointX,pointY;

		/// <summary>
		/// Initializes a new instance of the PDFPoint class.
		/// </summary>
		public PDFPoint() 
		{			
			pointX = 0;
			pointY = 0;
		}

		/// <summary>
		/// Initializes a new instance of the PDFPoint class with the specified coordinates.
		/// </summary>
		/// <param name="point">The PointF defining coordinates.</param>
		public PDFPoint(System.Drawing.PointF point)   
		{			
			pointX = point.X ;
			pointY = point.Y;
		}

		/// <summary>
		/// Initializes a new instance of the PDFPoint class with the specified coordinates.
		/// </summary>
		/// <param name="point">The Point defining coordinates.</param>
		public PDFPoint(System.Drawing.Point point)   
		{			
			pointX = point.X ;
			pointY = point.Y;
		}
		
		/// <summary>
		/// Initializes a new instance of the PDFPoint class with the specified coordinates.
		/// </summary>
		/// <param name="x">The horizontal position of the point.</param>
		/// <param name="y">The vertical position of the point.</param>
		public PDFPoint(double x, double y) 
		{			
			pointX = x ;
			pointY = y;
		}		

		/// <summary>
		/// Gets or sets the x-coordinate of this PDFPoint.
		/// </summary>       
		public double X 
		{
			get
			{
				return pointX;
			}
			set
			{
				pointX = value;
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of this PDFPoint.
		/// </summary>    
		public double Y
		{
			get
			{
				return pointY;
			}
			set
			{
				pointY = value;
			}
		}
			
		/// <summary>
		/// Returns a string representation of this PDFPoint.
		/// </summary>
		/// <returns>A string representation of this PDFPoint.</returns>
		public override string ToString()
		{		
			// Uses the invariant culture with up to 6 decimals. Example: (1.5, 2) prints as
			// "[1.5,2]".
			return  string.Format( System.Globalization.CultureInfo.InvariantCulture,"[{0:0.######},{1:0.######}]", pointX, pointY );			
		}		
	}
}

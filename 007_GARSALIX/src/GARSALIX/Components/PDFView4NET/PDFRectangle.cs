using System;
using GARSALIX.Components.PDFView4NET;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// A rectangle, expressed in default user space units.
	/// </summary>
	public class PDFRectangle
	{
		/// <summary>
		/// The corners live in a PDF array as four numbers in the order llx, lly, urx, ury; each
		/// property reads and writes one entry by index.
		/// </summary>
		private GARSALIX.Components.PDFEngine.PDFObjects.PdfArray rect;
		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle()
		{
			this.rect = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(new double[] {0, 0, 0, 0});
		}

		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle(double llx,double lly,double urx,double ury):this()
		{
			// Swaps each pair so that LL never exceeds UR. Example: (10, 5, 2, 8) is stored as (2,
			// 5, 10, 8).
			if(llx>urx) 
			{
				double temi=llx;
				llx=urx;
				urx=temi;
			}
			if(lly>ury) 
			{
				double temi=lly;
				lly=ury;
				ury=temi;
			}
			this.LLX = llx;
			this.LLY = lly;
			this.URX = urx;
			this.URY = ury;
		}

		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle(PDFRectangle rectangle):this()
		{
			this.LLX = rectangle.LLX;
			this.LLY = rectangle.LLY;
			this.URX = rectangle.URX;
			this.URY = rectangle.URY;
		}

		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle(PDFPoint pt1, PDFPoint pt2):this()
		{
			double temx1,temx2,temy1,temy2;
			// The two points can be any opposite corners; they are sorted per axis.
			if(pt1.X < pt2.X)
			{
				temx1 = pt1.X;
				temx2 = pt2.X;
			}
			else
			{
				temx1 = pt2.X;
				temx2 = pt1.X;
			}

			if(pt1.Y < pt2.Y)
			{
				temy1 = pt1.Y;
				temy2 = pt2.Y;
			}
			else
			{
				temy1 = pt2.Y;
				temy2 = pt1.Y;
			}

			this.LLX = temx1;
			this.LLY = temy1;
			this.URX = temx2;
			this.URY = temy2;
		}
		
		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle(System.Drawing.RectangleF rectangle):this()
		{
			// Takes X and Y as the lower-left corner without normalising, so a negative width or
			// height leaves LL above UR.
			this.LLX = rectangle.X;
			this.LLY = rectangle.Y;
			this.URX = rectangle.X+rectangle.Width;
			this.URY = rectangle.Y+rectangle.Height;		
		}

		internal PDFRectangle(GARSALIX.Components.PDFEngine.PDFObjects.PdfArray rectangle)
		{
			// An array that is not 4 long is taken to wrap the rectangle as its first element. If
			// that element is not an array, the constructor throws.
			if(rectangle.Length != 4)
			{			
				rectangle = rectangle[0] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
				if(rectangle == null) 		
					throw new ArgumentNullException("rect array cannot be null");				
			}
			double[] tem = rectangle.ToDoubleArray();
			// Normalises by writing the swapped values back into the given PdfArray, which this
			// rectangle then shares, so the caller's array changes too.
			if ( tem[0] > tem[2])            
			{
				double temv	= tem[0];
				tem[0]		= tem[2];
				tem[2]		= temv;
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rectangle[0]).Value = tem[0];
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rectangle[2]).Value = tem[2];
			}
			if ( tem[1] > tem[3])
			{
				double temv	= tem[1];
				tem[1]		= tem[3];
				tem[3]		= temv;
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rectangle[1]).Value = tem[1];
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rectangle[3]).Value = tem[3];
			}			
			this.rect = rectangle;
		}

		internal PDFRectangle(double[] rectenrayx)
		{
			// Swaps in place, which changes the caller's array.
			if(rectenrayx[0]>rectenrayx[2]) 
			{
				double temi=rectenrayx[0];
				rectenrayx[0]=rectenrayx[2];
				rectenrayx[2]=temi;
			}
			if(rectenrayx[1]>rectenrayx[3]) 
			{
				double temi=rectenrayx[1];
				rectenrayx[1]=rectenrayx[3];
				rectenrayx[3]=temi;
			}
			this.rect = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(rectenrayx);
		}

		
		/// <summary>
		/// Returns the backing array itself; editing it changes this rectangle.
		/// </summary>
		internal GARSALIX.Components.PDFEngine.PDFObjects.PdfArray GetBoundsArray()
		{
			return this.rect;
		}

		/// <summary>
		/// Lower left x coordinate of this rectangle.
		/// </summary>
		public double LLX
		{
			get
			{
				return ((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[0]).Value;
			}
			set
			{				
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[0]).Value = value;
			}
		}

		/// <summary>
		/// Lower left y coordinate of this rectangle.
		/// </summary>
		public double LLY
		{
			get
			{
				return ((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[1]).Value;
			}
			set
			{
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[1]).Value = value;
					
			}
		}

		/// <summary>
		/// Gets or sets the x coordinate of upper right corner of this rectangle.
		/// </summary>
		public double URX
		{
			get
			{
				return ((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[2]).Value;
			}
			set
			{				
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[2]).Value = value;					
			}
		}

		/// <summary>
		/// Gets or sets the y coordinate upper right corner of this rectangle.
		/// </summary>
		public double URY
		{
			get
			{
				return ((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[3]).Value;
			}
			set
			{
				((GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber)rect[3]).Value = value;					
			}
		}

		/// <summary>
		/// Gets the width of the PDFRectangle structure.
		/// </summary>
		public double Width
		{
			get
			{
				return URX - LLX;
			}
			set 
			{
				// A negative width throws; it would otherwise put URX left of LLX. Zero is
				// allowed.
				if ( value < 0 )
					throw new System.ArgumentOutOfRangeException("Width cannot be less than zero.");
				URX = LLX + value;
			}
		}
		
		/// <summary>
		/// Gets the height of the PDFRectangle structure.
		/// </summary>
		public double Height
		{
			get
			{
				return URY - LLY;
			}
			set 
			{
				if ( value < 0 )
					throw new ArgumentOutOfRangeException("Height cannot be less than zero.");
				URY = LLY + value;
			}
		}
		
		/// <summary>
		/// Returns a string representation of the Rectangle structure.
		/// </summary>
		/// <returns>A string representation of the Rectangle structure.</returns>
		public override string ToString()
		{
			return string.Format( System.Globalization.CultureInfo.InvariantCulture,"{0:0.######} {1:0.######} {2:0.######} {3:0.######}", LLX, LLY, URX, URY );
		}
	
		/// <summary>
		/// Tests whether the specified object is a PDFRectangle structure and is equivalent to this PDFRectangle structure.
		/// </summary>
		/// <param name="obj">An object to compare with this PDFRectangle structure.</param>
		/// <returns>true if the obj parameter is a point with the same value as this PDFRectangle structure; otherwise, false.</returns>		
		public override bool Equals(object obj) 
		{
			bool equal = false;
			PDFRectangle rectObj=obj as PDFRectangle;
			if(rectObj != null)
				equal =	( rectObj.LLX == this.LLX) && ( rectObj.LLY == this.LLY ) && ( rectObj.URX == this.URX) && (rectObj.URY == this.URY);
			return equal;
		}
		
		internal bool Contains(double x, double y)
		{
			bool contains = false;
			// Edges count as inside, so a point on the border is contained.
			contains = (x >= this.LLX && x <= this.URX && y>= this.LLY && y <= this.URY);
			return contains;
		}
		
		internal bool IsEmpty()
		{
			// A rectangle counts as empty only when all four values are zero; a zero-width
			// rectangle elsewhere is not empty.
			if(rect != null )
				return (LLX == 0 && LLY == 0 && URX == 0 && URY == 0 );
			return true;
		}

		/// <summary>
		/// Sorts each axis so LL ≤ UR, for rectangles changed through the setters, the RectangleF
		/// constructor or the shared bounds array.
		/// </summary>
		internal void Normalize()
		{
			double llx;
			double lly;
			double urx;
			double ury;
			llx = LLX;
			lly = LLY;
			urx = URX;
			ury = URY;
			if (llx > urx)
			{
				double temp = llx;
				llx = urx;
				urx = temp;
			}
			if (lly > ury)
			{
				double temp = lly;
				lly = ury;
				ury = temp;
			}
			LLX = llx;
			URX = urx;
			LLY = lly;
			URY = ury;
		}
	}
}

using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// A rectangle in default user space units, held as the PDF array [llx lly urx ury].
	/// </summary>
	public class PDFRectangle
	{
		private PDFArray rect;

		/// <summary>
		/// Initializes a new instance of the PDFRectangle class.
		/// </summary>
		public PDFRectangle() : this(0, 0, 0, 0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the PDFRectangle class; the corners are sorted so that LL never exceeds UR.
		/// </summary>
		public PDFRectangle(double llx, double lly, double urx, double ury)
		{
			this.rect = new PDFArray(new double[] { Math.Min(llx, urx), Math.Min(lly, ury), Math.Max(llx, urx), Math.Max(lly, ury) });
		}

		internal PDFRectangle(double[] values) : this(values[0], values[1], values[2], values[3])
		{
		}

		/// <summary>
		/// Wraps a rectangle array of a file, which stays shared with its dictionary.
		/// </summary>
		internal PDFRectangle(PDFArray rectangle)
		{
			this.rect = rectangle;
		}

		internal PDFArray RawRectangle
		{
			get { return this.rect; }
			set { this.rect = value; }
		}

		public double LLX
		{
			get { return this.rect.GetDouble(0); }
			set { this.rect[0] = new PDFNumber(value); }
		}

		public double LLY
		{
			get { return this.rect.GetDouble(1); }
			set { this.rect[1] = new PDFNumber(value); }
		}

		public double URX
		{
			get { return this.rect.GetDouble(2); }
			set { this.rect[2] = new PDFNumber(value); }
		}

		public double URY
		{
			get { return this.rect.GetDouble(3); }
			set { this.rect[3] = new PDFNumber(value); }
		}

		public double Width
		{
			get { return URX - LLX; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("Width", "Width cannot be less than zero.");
				URX = LLX + value;
			}
		}

		public double Height
		{
			get { return URY - LLY; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("Height", "Height cannot be less than zero.");
				URY = LLY + value;
			}
		}

		/// <summary>
		/// True when all four values are zero.
		/// </summary>
		public bool IsEmpty
		{
			get { return LLX == 0 && LLY == 0 && URX == 0 && URY == 0; }
		}

		internal double[] ToDoubleArray()
		{
			return this.rect.ToDoubleArray();
		}
	}
}

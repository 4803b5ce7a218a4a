using System;
using System.Drawing;
using System.Globalization;

namespace ViewerRendering
{
	internal class RgbColor : PdfColor
	{
		#region Fields

		private double r;
		private double g;
		private double b;
		#endregion

		/// <summary>
		/// Fields are set directly here. The value 0 is already in range, so no clamping is needed.
		/// </summary>
		public RgbColor()
		{
			r = 0;
			g = 0;
			b = 0;
		}

		/// <summary>
		/// Going through the properties clamps each component into 0..1. Example: -0.2 becomes 0
		/// and 1.5 becomes 1.
		/// </summary>
		public RgbColor(double _r, double _g, double _b)
		{
			R = _r;
			G = _g;
			B = _b;
		}
	
		/// <summary>
		/// A red color of a color component. A value is between 0 and 1.
		/// </summary>
		public double R
		{
			get { return r; }
			set { r = value < 0 ? 0 : (value > 1 ? 1 : value); }
		}

		/// <summary>
		/// A green color of a color component. A value is between 0 and 1.
		/// </summary>
		public double G
		{
			get { return g; }
			set { g = value < 0 ? 0 : (value > 1 ? 1 : value); }
		}

		/// <summary>
		/// A blue color of a color component. A value is between 0 and 1.
		/// </summary>
		public double B
		{
			get { return b; }
			set { b = value < 0 ? 0 : (value > 1 ? 1 : value); }
		}

		/// <summary>
		/// Converts the value of RGB color to a human-readable representation, e.g. 1 1 1.
		/// </summary>
		/// <returns>A string containing a RGB components of a color.</returns>
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######}",
				r, g, b);
		}

		/// <summary>
		/// Converts RGB color to a GDI+ equivalent with specified alpha-component.
		/// </summary>
		/// <returns>GDI+ color equivalent to the color with specified alpha-component.</returns>
		public override Color ToGdiColor(double value)
		{
			// Math.Round rounds halves to even. Example: 0.5 gives 127.5, which becomes 128.
			byte R = (byte)Math.Round(255 * r);
			byte G = (byte)Math.Round(255 * g);
			byte B = (byte)Math.Round(255 * b);
			// The alpha value is scaled the same way, so 1 gives 255 and 0 gives fully
			// transparent.
			byte A = (byte)Math.Round(255 * value);
			return Color.FromArgb(A, R, G, B);
		}
	
		/// <summary>
		/// Creates a new color - copy of existing one.
		/// </summary>
		internal override PdfColor Clone()
		{
			RgbColor newClr = new RgbColor(r, g, b);
			return newClr;
		}
	
	}
}

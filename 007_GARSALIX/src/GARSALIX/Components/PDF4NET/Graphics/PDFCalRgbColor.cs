using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represent a color in a calibrated RGB color space.
	/// </summary>
	public class PDFCalRgbColor : PDFColor
	{
		/// <summary>
		/// Each channel is held in 0..1 and starts at 0.
		/// </summary>
		private double _red;
		private double _green;
		private double _blue;

		/// <summary>
		/// Initializes a new instance of <see cref="PDFCalRgbColor"/>
		/// with a specific colorspace.
        /// </summary>
        /// <param name="colorSpace">CalRGB PDFColorSpace instnace.</param>
		public PDFCalRgbColor(PDFCalRgbColorSpace colorSpace)
			: base(colorSpace)
		{
		}

		/// <summary>
		/// Gets or sets the red level.
		/// </summary>
		public double Red
		{
			get { return _red; }
			set
			{
				if (value < 0 || value > 1)
					throw new ArgumentOutOfRangeException("Red", "Red level must be between 0 and 1");
				_red = value;
			}
		}

		/// <summary>
		/// Gets or sets the green level.
		/// </summary>
		public double Green
		{
			get { return _green; }
			set
			{
				if (value < 0 || value > 1)
					throw new ArgumentOutOfRangeException("Green", "Green level must be between 0 and 1");
				_green = value;
			}
		}

		/// <summary>
		/// Gets or sets the blue level.
		/// </summary>
		public double Blue
		{
			get { return _blue; }
			set
			{
				if (value < 0 || value > 1)
					throw new ArgumentOutOfRangeException("Blue", "Blue level must be between 0 and 1");
				_blue = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the pdf color
		/// </summary>
		public override string ToString()
		{
			// Up to eight decimals with invariant culture, space separated in red, green, blue
			// order, e.g. 1, 0.5, 0 -> "1 0.5 0".
			return string.Format(globalization.CultureInfo.InvariantCulture,"{0:0.########} {1:0.########} {2:0.########}", _red, _green, _blue);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			PDFCalRgbColor g = obj as PDFCalRgbColor;
			if (g == null) return false;

			// Equal channels in different colour spaces do not make equal colours.
			if (!this.ColorSpace.Equals(g.ColorSpace)) return false;
			return (g.Red == this.Red && g.Green == this.Green && g.Blue == this.Blue);
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
			// Weighted sum of the channels, e.g. 0.2, 0.3, 0.4 -> 20 + 3 + 0.4 = 23.4. Different
			// triples can share a hash, and Equals still decides.
			return ((_red * 100) + (_green * 10) + _blue).GetHashCode();
		}

		/// <summary>
		/// Returns a copy of the pdf color
		/// </summary>
		public override object Clone()
		{
			PDFCalRgbColor clonedColor = new PDFCalRgbColor(this.ColorSpace as PDFCalRgbColorSpace);
			clonedColor.Red = this.Red;
			clonedColor.Green = this.Green;
			clonedColor.Blue = this.Blue;

			return clonedColor;
		}

		#region Internal Methods

        /// <summary>
        /// ColorComponents array in double[].
        /// </summary>
        /// <returns>System.Double[]</returns>
		internal override double[] GetComponents()
		{
			// Component order matches ToString: red, green, blue.
			return new double[] { _red, _green, _blue };
		}


		#endregion
	}
}

using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represent a color in a calibrated gray color space.
	/// </summary>
	public class PDFCalGrayColor : PDFColor
	{
		/// <summary>
		/// Gray level in the range 0..1; starts at 0 because the constructor does not assign it.
		/// </summary>
		private double _gray;

		/// <summary>
		/// Initializes a new instance of <see cref="PDFCalGrayColor"/>
		/// with a specific colorspace.
        /// </summary>
        /// <param name="colorSpace">CalGray PDFColorSpace instnace.</param>
		public PDFCalGrayColor(PDFCalGrayColorSpace colorSpace)
			: base(colorSpace)
		{
		}

		/// <summary>
		/// Gets or sets the gray level.
		/// </summary>
		public double Gray
		{
			get { return _gray; }
			set
			{
				if (value < 0 || value > 1)
					throw new ArgumentOutOfRangeException("Gray", "Gray level must be between 0 and 1");
				_gray = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the pdf color
		/// </summary>
		public override string ToString()
		{
			// Invariant culture keeps a period as the decimal separator whatever the thread
			// culture is. Up to six decimals are kept and trailing zeros are dropped, e.g. 0.5 ->
			// "0.5" and 0.1234567 -> "0.123457".
			return string.Format(globalization.CultureInfo.InvariantCulture, "{0:0.######}", _gray);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			PDFCalGrayColor g = obj as PDFCalGrayColor;
			if (g == null) return false;

			// The same gray level in two different calibrated spaces is not the same colour.
			if (!this.ColorSpace.Equals(g.ColorSpace)) return false;
			return (g.Gray == this.Gray);
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
			// Only the level is hashed. Colours that are equal here share both the space and the
			// level, so they hash alike.
			return _gray.GetHashCode();
		}

		/// <summary>
		/// Returns a copy of the pdf color
		/// </summary>
		public override object Clone()
		{
			// Copying goes through the Gray setter, so the value is checked against 0..1 again.
			PDFCalGrayColor clonedColor = new PDFCalGrayColor(this.ColorSpace as PDFCalGrayColorSpace);
			clonedColor.Gray = this.Gray;

			return clonedColor;
		}

		#region Internal Methods

        /// <summary>
        /// Color Component in System.Double array.
        /// </summary>
        /// <returns>System.Double array.</returns>
		internal override double[] GetComponents()
		{
			return new double[] { _gray };
		}


		#endregion
	}
}

using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represets a color in a Indexed colorspace.
	/// </summary>
	public class PDFIndexedColor : PDFColor
	{
		/// <summary>
		/// Starts at index 0.
		/// </summary>
		private int _colorIndex;

        /// <summary>
        /// Initializes a new instance of <see cref="PDFIndexedColor"/>
        /// </summary>
        /// <param name="colorSpace">Indexed PDFColorSpace instance in PDF4Net.</param>
		public PDFIndexedColor(PDFIndexedColorSpace colorSpace)
			: base(colorSpace)
		{
            if (colorSpace == null) throw new ArgumentNullException("colorSpace", "colorSpace cannot be null");
		}

		/// <summary>
		/// Gets or sets the index octet.
		/// </summary>
		/// <remarks>
		/// The set value cannot exceed the MaxIndex property of the underlying
		/// indexed colorspace.In this case <see cref="System.ArgumentOutOfRangeException"/> is raised.
		/// </remarks>
		public int ColorIndex
		{
			get { return _colorIndex; }
			set
			{
				PDFIndexedColorSpace cs = this.ColorSpace as PDFIndexedColorSpace;
                // The index is checked against the colour space's MaxIndex.
                if (value > cs.MaxIndex) throw new ArgumentOutOfRangeException("ColorIndex", "ColorIndex cannot be greater than MaxIndex property of the underlying colorspace.");
				this._colorIndex = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the pdf color
		/// </summary>
		public override string ToString()
		{
			// Written as a plain integer with no decimals.
			return string.Format(globalization.CultureInfo.InvariantCulture, "{0}", _colorIndex);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			PDFIndexedColor g = obj as PDFIndexedColor;
			if (g == null) return false;

			// Only the index is compared; the colour spaces are not.
			return g.ColorIndex == this.ColorIndex;
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
			return _colorIndex.GetHashCode();
		}

		/// <summary>
		/// Returns a copy of the pdf color
		/// </summary>
		public override object Clone()
		{
			PDFIndexedColor clonedColor = new PDFIndexedColor(this.ColorSpace as PDFIndexedColorSpace);
			clonedColor.ColorIndex = this.ColorIndex;

			return clonedColor;
		}

		#region Internal Methods

		internal override double[] GetComponents()
		{
			// The index is returned as a single double component.
			return new double[] { _colorIndex };
		}

		#endregion
	}
}

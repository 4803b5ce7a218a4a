using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represent a color in CIE-based colour space.
	/// </summary>
	public class PDFLabColor : PDFColor
	{
        /// <summary>
        /// L is kept in 0..100. a and b are bounded by the space's Range when one exists. All three
        /// start at 0.
        /// </summary>
        private double _l, _a, _b;

        /// <summary>
        /// Initializes a new instance of <see cref="PDFLabColor"/>
        /// </summary>
        /// <param name="colorSpace">The Lab PDFColorSpace instance in PDF4Net.</param>
		public PDFLabColor(PDFLabColorSpace colorSpace)
			: base(colorSpace)
		{
		}

		/// <summary>
		/// Gets or sets the L* level.
		/// </summary>
        public double L
		{
            get { return _l; }
			set
			{
				if (value < 0 || value > 100)
                    throw new ArgumentOutOfRangeException("L", "L must be between 0 and 100");
                _l = value;
			}
		}

		/// <summary>
		/// Gets or sets the a* level.
		/// </summary>
        public double A
		{
            get { return _a; }
			set
			{
				PDFLabColorSpace cs = this.ColorSpace as PDFLabColorSpace;
				// Range[0] and Range[1] bound a, and Range[2] and Range[3] bound b. A null Range
				// leaves a unchecked.
				if (cs.Range != null && (value < cs.Range[0] || value > cs.Range[1]))
                    throw new ArgumentOutOfRangeException("A", "a* component must be in the range defined by the Lab colorspace.");
                _a = value;
			}
		}

		/// <summary>
		/// Gets or sets the b* level.
		/// </summary>
        public double B
		{
            get { return _b; }
			set
			{
				PDFLabColorSpace cs = this.ColorSpace as PDFLabColorSpace;
				// b uses the second pair of Range, and a null Range leaves it unchecked.
				if (cs.Range != null && (value < cs.Range[2] || value > cs.Range[3]))
                    throw new ArgumentOutOfRangeException("B", "b* component must be in the range defined by the Lab colorspace.");
                _b = value;
			}
		}

		/// <summary>
		/// Returns a string represent this color value.
		/// </summary>
		public override string ToString()
		{
            return string.Format(globalization.CultureInfo.InvariantCulture, "{0:0.########} {1:0.########} {2:0.########}", _l, _a, _b);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
            PDFLabColor c = obj as PDFLabColor;
			if (c == null) return false;

			// The same Lab values in different spaces are not equal.
			if (!this.ColorSpace.Equals(c.ColorSpace)) return false;

            if (c.L == this.L && c.A == this.A) return c.B == this.B;
			return false;
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
            // Weighted sum, e.g. L 50, a 10, b 5 -> 5000 + 100 + 5 = 5105.
            return ((_l * 100) + (_a * 10) + _b).GetHashCode();
		}

		/// <summary>
		/// Returns a copy of the pdf color
		/// </summary>
		public override object Clone()
		{
			// The copy shares the source space, so a and b pass the same Range checks again.
			PDFLabColor c = new PDFLabColor(this.ColorSpace as PDFLabColorSpace);
            c.L = this.L;
            c.A = this.A;
            c.B = this.B;

			return c;
		}

		#region Internal Methods

		internal override double[] GetComponents()
		{
            return new double[] { _l, _a, _b};
		}

		#endregion
	}
}

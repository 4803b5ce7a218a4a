using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a color in CMYK colorspace.
	/// </summary>
	public class PDFCmykColor : PDFDeviceColor
	{
		/// <summary>
		/// Each component is kept in 0..1.
		/// </summary>
		private double _c, _m, _y, _k;

        /// <summary>
        /// Initializes a new instance of <see cref="PDFCmykColor"/>.
        /// </summary>
        public PDFCmykColor()
            : base(new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceCMYK))
        {
            // The default colour is C = M = Y = 0 and K = 1.
            this._k = 1;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="PDFCmykColor"/> with a specific color.
        /// </summary>
        /// <param name="c">Cyan Color Value.</param>
        /// <param name="m">Magenta Color Value.</param>
        /// <param name="y">Yellow Color Value.</param>
        /// <param name="k">BlacK Color Value.</param>
        public PDFCmykColor(double c, double m, double y, double k)
            : this()
        {
            // Values are stored directly, without the 0..1 check that the properties apply.
            this._c = c;
            this._m = m;
            this._y = y;
            this._k = k;
        }

		/// <summary>
		/// Gets or sets the Cyan Color Value.
		/// </summary>
        public double C
		{
            get { return _c; }
			set
			{
				if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("C","Value must be between 0 and 1");
                _c = value;
			}
		}

		/// <summary>
		/// Gets or sets the Magenta Color Value.
		/// </summary>
        public double M
		{
            get { return _m; }
			set
			{
				if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("M", "Value must be between 0 and 1");
                _m = value;
			}
		}

		/// <summary>
		/// Gets or sets the Yellow Color Value.
		/// </summary>
        public double Y
		{
            get { return _y; }
			set
			{
				if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("Y", "Value must be between 0 and 1");
                _y = value;
			}
		}

		/// <summary>
		/// Gets or sets the BlacK Color Value.
		/// </summary>
        public double K
		{
            get { return _k; }
			set
			{
				if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("K", "Value must be between 0 and 1");
                _k = value;
			}
		}

		/// <summary>
		/// Returns a string represent CMYK values of this color.
		/// </summary>
		public override string ToString()
		{
            return string.Format(globalization.CultureInfo.InvariantCulture,
				"{0:0.########} {1:0.########} {2:0.########} {3:0.########}",
                _c, _m, _y, _k);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
            PDFCmykColor c = obj as PDFCmykColor;
			if (c == null) return false;

            // No colour space comparison is made; every instance is built on DeviceCMYK.
            if (c.C == this.C && c.M == this.M && c.Y == this.Y) return c.K == this.K;
			return false;
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
            // Weighted sum, e.g. 0.1, 0.2, 0.3, 0.4 -> 100 + 20 + 3 + 0.4 = 123.4.
            return ((_c * 1000) + (_m * 100) + (_y * 10) + _k).GetHashCode();
		}

		/// <summary>
		/// Returns the copy of this object.
		/// </summary>
		public override object Clone()
		{
            // Copying assigns the fields directly, so each value is kept exactly as stored.
            PDFCmykColor c = new PDFCmykColor();
            c._c = this._c;
            c._m = this._m;
            c._y = this._y;
            c._k = this._k;
            return c;
		}

		#region Internal Methods
        internal override double[] GetComponents()
        {
            return new double[] { _c, _m, _y, _k };
        }

        internal override PDFRgbColor GetClosestColor()
        {
            // Each channel is computed as x*(1-k)+k and then inverted. The + 0.5 rounds to the
            // nearest byte. Example: c = 0.2, k = 0.5 -> 0.6 -> (0.4*255)+0.5 = 102.5 -> red 102.
            double r = _c * (1 - _k) + _k;
            double g = _m * (1 - _k) + _k;
            double b = _y * (1 - _k) + _k;
            r = (byte)((1 - r) * 255 + 0.5);
            g = (byte)((1 - g) * 255 + 0.5);
            b = (byte)((1 - b) * 255 + 0.5);
            return new PDFRgbColor((byte)r, (byte)g, (byte)b);
        }

        /// <summary>
        /// Same conversion as GetRgbColor, written into the first three entries of a caller buffer,
        /// which must hold at least 3 bytes.
        /// </summary>
        internal void WriteRgb(byte[] rgb)
        {
            double r = _c * (1 - _k) + _k;
            double g = _m * (1 - _k) + _k;
            double b = _y * (1 - _k) + _k;
            rgb[0] = (byte)((1 - r) * 255 + 0.5);
            rgb[1] = (byte)((1 - g) * 255 + 0.5);
            rgb[2] = (byte)((1 - b) * 255 + 0.5);
        }
        #endregion
	}
}

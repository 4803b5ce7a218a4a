using System;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a color in DeviceGray colorspace.
	/// </summary>
	public class PDFGrayColor : PDFDeviceColor
	{
		private double _g;

        /// <summary>
        /// Initializes a new instance of <see cref="PDFGrayColor"/>.
        /// </summary>
        public PDFGrayColor()
            : base(new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray))
        {
            this._g = 0;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="PDFGrayColor"/> with
        /// a specific gray level color.
        /// </summary>
        /// <param name="g">Gray level value ranges from 0 to 1. 1: Light Gray. 0: Dark Grey.</param>
        public PDFGrayColor(double g)
            : this()
        {
            this._g = g;
        }

		/// <summary>
		/// Gets or sets the gray level.
		/// </summary>
        public double G
		{
            get { return _g; }
			set
			{
				if (value < 0 || value > 1)
                    throw new ArgumentOutOfRangeException("G","Value must be between 0 and 1");
                _g = value;
			}
		}

		/// <summary>
		/// Returns a string represent the gray level value of this color.
		/// </summary>
		public override string ToString()
		{
            return string.Format(globalization.CultureInfo.InvariantCulture, "{0:0.######}", _g);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
            PDFGrayColor g = obj as PDFGrayColor;
			if (g == null) return false;

            return g._g == this._g;
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
            return _g.GetHashCode();
		}

		/// <summary>
		/// Returns the copy of this object.
		/// </summary>
		public override object Clone()
		{
            return new PDFGrayColor(this.G);
		}

		#region Internal Methods

		internal override double[] GetComponents()
		{
            return new double[] { _g };
		}

        internal override PDFRgbColor GetClosestColor()
        {
            return new PDFRgbColor((byte)(255 * _g + 0.5), (byte)(255 * _g + 0.5), (byte)(255 * _g + 0.5));
        }

        #endregion
	}
}

using System;
using System.Text;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a color in a ICCBased colorspace.
	/// </summary>
	public class PDFICCColor : PDFColor
	{
		/// <summary>
		/// Stays null until ColorComponents is set.
		/// </summary>
		double[] _colorComponents;

        /// <summary>
        /// Initializes a new instance of <see cref="PDFICCColor"/> instance
        /// with a specific colorspace.
        /// </summary>
        /// <param name="colorSpace">The colorspace of the color.</param>
		public PDFICCColor(PDFICCColorSpace colorSpace)
			: base(colorSpace)
		{
            if (colorSpace == null) throw new ArgumentNullException("colorSpace", "colorSpace cannot be null");
		}
		/// <summary>
		/// Gets or sets the ColorComponents array.
		/// </summary>
		/// <remarks>
		/// The length of this array must match the number of color components
		/// of the colorspace.
		/// Otherwise <see cref="System.ArgumentOutOfRangeException"/> is raised.
		/// </remarks>
		public double[] ColorComponents
		{
			get { return _colorComponents; }
			set
			{
                if (value == null) throw new ArgumentNullException("ColorComponents","ColorComponents array cannot be null.");
				PDFICCColorSpace cs = this.ColorSpace as PDFICCColorSpace;
                // The length must equal the component count of the ICC space. The array is stored
                // by reference.
                if (value.Length != cs.ColorComponents) throw new ArgumentOutOfRangeException("ColorComponents", "Array length must match the number of color components defined on the underlying ICC colorspace.");
				this._colorComponents = value;
			}
		}

		/// <summary>
		/// Returns a string representation of the pdf color
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < ColorComponents.Length; i++)
			{
				// Each value is followed by a space, so the string ends with one.
				sb.AppendFormat(globalization.CultureInfo.InvariantCulture, "{0:0.########} ",_colorComponents[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			PDFICCColor g = obj as PDFICCColor;
			if (g == null) return false;

			if (!this.ColorSpace.Equals(g.ColorSpace)) return false;
			if (this.ColorComponents.Length != g.ColorComponents.Length) return false;

			bool result = true;

			for(int i = 0; i < this.ColorComponents.Length; i++)
			{
				if (this.ColorComponents[i] != g.ColorComponents[i])
				{
					result = false;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Calculates the hash code for the current color.
		/// </summary>
		public override int GetHashCode()
		{
			// Weights grow 1, 10, 100, and so on, e.g. [0.1, 0.2, 0.3] -> 0.1 + 2 + 30 = 32.1.
			int m = 1;
			double var = 0;

			for(int i = 0; i < this.ColorComponents.Length; i++)
			{
				var += this.ColorComponents[i]*m;
				m = m*10;
			}


			return var.GetHashCode();
		}

		#region Internal Methods

        internal override string StrokeOperator()
        {
            return ToString() + " SCN";
        }

		internal override string FillOperator()
		{
			return ToString() + " scn";
		}

		internal override double[] GetComponents()
		{
			// Returns the stored array itself, not a copy.
			return this._colorComponents;
		}

		/// <summary>
		/// Returns a copy of the color.
		/// </summary>
		public override object Clone()
		{
			PDFICCColor c = new PDFICCColor(this.ColorSpace as PDFICCColorSpace);
			// Sets a zeroed array through the length-checked setter, then fills it in place.
			c.ColorComponents = new double[this.ColorComponents.Length];
			for(int i =0;i<this.ColorComponents.Length;i++) c.ColorComponents[i] = this.ColorComponents[i];

			return c;
		}
		#endregion
	}
}

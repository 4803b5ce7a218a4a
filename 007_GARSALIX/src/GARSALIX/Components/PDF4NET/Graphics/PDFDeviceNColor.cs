using System;
using System.Text;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using globalization = System.Globalization;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a DeviceN color.
	/// </summary>
	public class PDFDeviceNColor : PDFColor
	{
		/// <summary>
		/// Starts with one element, whatever the colorant count of the space.
		/// </summary>
		private double[] _colorComponents;
        /// <summary>
        /// Initializes a new instance of <see cref="PDFDeviceNColor"/> with a specific colorspace.
        /// </summary>
        /// <param name="colorSpace">DeviceN PDFColorSpace instnace.</param>
		public PDFDeviceNColor(PDFDeviceNColorSpace colorSpace)
			: base(colorSpace)
		{
            // This check runs only after the base constructor has received the argument.
            if (colorSpace == null) throw new ArgumentNullException("colorSpace", "colorSpace cannot be null");
			this._colorComponents = new double[1];
		}
		/// <summary>
		/// Gets or sets the ColorComponents array.
		/// </summary>
		/// <remarks>
		/// The length of this array must match the number of colorant names
		/// of the colorspace.
		/// Otherwise <see cref="System.ArgumentOutOfRangeException"/> is raised.
		/// </remarks>
		public double[] ColorComponents
		{
			get { return _colorComponents; }
			set
			{
                if (value == null) throw new ArgumentNullException("ColorComponents", "ColorComponents array cannot be null.");
				PDFDeviceNColorSpace cs = this.ColorSpace as PDFDeviceNColorSpace;
                // The length must equal the colorant count. The array is stored by reference, not
                // copied.
                if (value.Length != cs.ColorantNames.Count) throw new ArgumentOutOfRangeException("ColorComponents", "Array length must match the number of colorant names defined on the underlying DeviceN colorspace.");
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
				// Each value is followed by a space, so the operator text reads e.g. "0.5 1  SCN".
				sb.AppendFormat(globalization.CultureInfo.InvariantCulture, "{0:0.########} ",_colorComponents[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		public override bool Equals(object obj)
		{
			PDFDeviceNColor g = obj as PDFDeviceNColor;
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
			// Weights grow 1, 10, 100, and so on, e.g. [0.5, 0.2] -> 0.5 + 2 = 2.5.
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
			// Returns the stored array itself; callers writing into it change this colour.
			return this._colorComponents;
		}

		/// <summary>
		/// Returns a copy of the color.
		/// </summary>
		public override object Clone()
		{
			PDFDeviceNColor c = new PDFDeviceNColor(this.ColorSpace as PDFDeviceNColorSpace);
			// A zeroed array of the right length is set through the checked setter and then filled
			// in place, since the getter returns that same array.
			c.ColorComponents = new double[this.ColorComponents.Length];
			for(int i =0;i<this.ColorComponents.Length;i++) c.ColorComponents[i] = this.ColorComponents[i];

			return c;
		}
		#endregion
	}
}

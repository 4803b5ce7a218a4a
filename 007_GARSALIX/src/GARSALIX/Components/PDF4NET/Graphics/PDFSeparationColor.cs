using System;
using System.Globalization;

using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// The PDFSeparationColor class provides representation of the dependent colors which are produced with a Separation Color Space.
	/// </summary>
	public class PDFSeparationColor : PDFColor
	{
		/// <summary>
		/// Color component value.
		/// </summary>
		private double tint = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFSeparationColor"/> class.
		/// </summary>
		/// <param name="colorSpace">The color space which will be associated with this <see cref="PDFSeparationColor"/>.</param>
		public PDFSeparationColor(PDFSeparationColorSpace colorSpace) : base(colorSpace) 
		{
		}

		/// <summary>
		/// Gets or sets a color component value. Values will be automatically restricted 
		/// so that they do not exceed the range from 0.0 to 1.0.
		/// </summary>
		public double Tint
		{
			get { return this.tint; }
			set
			{
				// Out-of-range values are clamped rather than rejected, so -0.2 stores 0 and 1.7
				// stores 1. A NaN tint passes both checks unchanged.
				this.tint = value;
				if (this.tint < 0) { this.tint = 0; }
				if (this.tint > 1) { this.tint = 1; }
			}
		}
        
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the symbolic 
		/// (using the PDF notation) value of this object.
		/// </summary>
		/// <returns>
		/// The symbolic (using the PDF notation) value of this object.
		/// </returns>
		public override string ToString()
		{
			// Invariant culture keeps the decimal point as '.' whatever the thread culture, as PDF
			// requires. At most six decimals are written and trailing zeros dropped, so 0.5 gives
			// "0.5", 1 gives "1" and 0.1234567 gives "0.123457".
			return ( string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0:0.######}", this.tint ) );
		}

		/// <summary>
		/// Determines whether the specified Object is equal to the <see cref="PDFSeparationColor"/>.
		/// </summary>
		/// <param name="obj">The Object to compare with the <see cref="PDFSeparationColor"/>.</param>
		/// <returns>true if the specified Object is equal to the <see cref="PDFSeparationColor"/>; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			PDFSeparationColor color = obj as PDFSeparationColor;
			if (color == null) return (false);
			if (this.ColorSpace.Equals(color.ColorSpace) == false) return (false);
			// Compares the full stored doubles, so two tints that print the same to six decimals
			// can still be unequal.
			return (color.Tint == this.Tint);
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the Object.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash uses only the tint, not the colour space, so colours that are equal by
			// Equals always share a hash code; equal tints in different spaces may collide.
			return (this.tint.GetHashCode());
		}

		/// <summary>
		/// Gets the string version of the color operation for setting this color
		/// for a stroking operation. The operator is terminated with "SCN" color
		/// operator terminator.
		/// </summary>
		/// <returns>The color operation string.</returns>
		internal override string StrokeOperator()
		{
			// Produces for example "0.5 SCN", with the single tint as the only operand.
			return (this.ToString() + " SCN");
		}

		/// <summary>
		/// Gets the string version of the color operation for setting this color
		/// for a non-stroking operation. the operator is terminated with "scn" color
		/// operator terminator.
		/// </summary>
		/// <returns>The color operation string.</returns>
		internal override string FillOperator()
		{
			return (this.ToString() + " scn");
		}

		/// <summary>
		/// Gets the double array of double values which are specified for this color.
		/// </summary>
		internal override double[] GetComponents()
		{
			return ( new double[] { this.tint } );
		}

		/// <summary>
		/// Gets the equivalent RGB representation of this color; always null for separation colors.
		/// </summary>
		/// <returns>Null.</returns>
		internal override PDFRgbColor GetClosestColor()
		{ 
			return null; 
		}

        public override object Clone()
        {
            // The clone shares the same colour space object rather than a copy of it.
            PDFSeparationColor clone = new PDFSeparationColor(this.ColorSpace as PDFSeparationColorSpace);
            // Copied through the property, which reapplies the clamp; the value is already within
            // 0 to 1.
            clone.Tint = this.Tint;
            return clone;
        }
    }
}

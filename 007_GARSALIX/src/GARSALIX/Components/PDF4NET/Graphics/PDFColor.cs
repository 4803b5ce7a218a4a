using System;
using System.Drawing;
using System.Security;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// The base class of all PDF4NET color classes.
	/// </summary>
	public abstract class PDFColor:ICloneable
	{
		#region private members
		private GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFColorSpace colorspace;
		#endregion
		/// <summary>
		/// Constructs and initializes a new PDFColor object.
		/// </summary>
		public PDFColor(PDFColorSpace colorSpace)
		{
			this.colorspace = colorSpace;
		}

		/// <summary>
		/// Gets the color space of this PDFColor.
		/// </summary>
		public PDFColorSpace ColorSpace
		{
			get{return this.colorspace;}
		}

		/// <summary>
		/// Returns the hash function of the PDFColor.
		/// </summary>
		/// <returns>The Hash code of the PDFColor.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Default operators for colors written as plain components. Pattern colors override them
		/// with SCN and scn.
		/// </summary>
		internal virtual string StrokeOperator()
		{
			return ToString() +" SC";
		}
		
		internal virtual string FillOperator()
		{
			return ToString() +" sc";
		}
		
		/// <summary>
		/// Component values of this color in its color space.
		/// </summary>
		internal abstract double[] GetComponents();

		/// <summary>
		/// Does nothing by default. Only colors whose look depends on the painted area's
		/// coordinates override it.
		/// </summary>
		internal virtual void SetCoordinates(double[] colorCoordinates)
		{
			
		}
		/// <summary>
		/// Black is the fallback for colors that have no RGB equivalent.
		/// </summary>
		internal virtual PDFRgbColor GetClosestColor()
		{
			return new PDFRgbColor(0,0,0);
		}
		/// <summary>
		/// Creates a copy of the PDFColor.
		/// </summary>
		/// <returns>A <see cref="object"/> with the cloned PDFColor.</returns>
		public abstract object Clone();
	}	
}

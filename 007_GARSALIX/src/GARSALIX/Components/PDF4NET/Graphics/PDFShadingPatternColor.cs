using System.Drawing;
using System.Security;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics{
	/// <summary>
	/// Represents a ShadingPattern PDFColor. It consists on a shading pattern.
	/// </summary>
	public class PDFShadingPatternColor : PDFColor
	{
		/// <summary>
		/// Creates an instance of the ShadingPattreColor using the specified
		/// PDFShadingPattern.
		/// </summary>
		/// <param name="shadingPattern"></param>
		public PDFShadingPatternColor(PDFShadingPattern shadingPattern) : base(new PDFPatternColorSpace(shadingPattern))
		{

		}

		/// <summary>
		/// Gets the PDFShadingPattern of the PDFShadingPatterColor
		/// </summary>
		public PDFShadingPattern Pattern
		{
			// Returns null if the pattern is not a shading pattern.
			get{return (ColorSpace as PDFPatternColorSpace).Pattern as PDFShadingPattern;}
		}

		/// <summary>
		/// Returns a PDF representation of the PDFShadingPatternColor as a name object.
		/// </summary>
		/// <returns>A string containing the PDF representation of the PDFShadingPattern color.</returns>
		public override string ToString()
		{
			// The pattern's resource name is the operand that SCN and scn write.
			return Pattern.Name;
		}

		/// <summary>
		/// Compares this PDFShadingPatternColor whit another one.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare.</param>
		/// <returns>True if this and the object are equal, otherwise false.</returns>
		public override bool Equals(object obj)
		{
			PDFShadingPatternColor shadingPatternColor = obj as PDFShadingPatternColor;
			if (shadingPatternColor == null) return false;
			// Two colors are equal only when they refer to the same pattern instance, by
			// reference.
			return shadingPatternColor.Pattern == this.Pattern;
		}

		/// <summary>
		/// Returns the hash function of the PDFShadingPatternColor.
		/// </summary>
		/// <returns>The Hash code of the PDFShadingPatternColor.</returns>
		public override int GetHashCode()
		{
			return Pattern.GetHashCode();
		}

		/// <summary>
		/// Creates a copy of the PDFShadingPattern.
		/// </summary>
		/// <returns>An <see cref="object"/> with the cloned PDFShadingPattern.</returns>
		public override object Clone()
		{
			// The copy shares the same pattern instance, so a later SetCoordinates on either color
			// changes both.
			return new PDFShadingPatternColor(Pattern);

		}


		internal override string StrokeOperator()
		{
			return ToString() +" SCN";
		}

		internal override string FillOperator()
		{
			return ToString() +" scn";
		}

		internal override double[] GetComponents()
		{
			// The pattern is selected by name, so the single component is just a zero.
			return  new double[1];
		}
		
		/// <summary>
		/// Only linear gradients are adjusted. A horizontal one takes x values from indexes 0 and
		/// 2, any other takes y values from indexes 1 and 3, so at least four values are needed.
		/// For example {10,20,110,220} gives horizontal {10,0,110,0}.
		/// </summary>
		internal override void SetCoordinates(double[] colorCoordinates)
		{
			PDFLinearGradientPattern pat = this.Pattern as PDFLinearGradientPattern;
			
			if (pat != null)
			{
				if (pat.IsHorizontal)
				{
					pat.Coordinates = new double[] {colorCoordinates[0], 0, colorCoordinates[2],0} ;
				}
				else
				{
					pat.Coordinates = new double[] {0, colorCoordinates[1], 0, colorCoordinates[3]} ;
				}
			}
		}

	}
}

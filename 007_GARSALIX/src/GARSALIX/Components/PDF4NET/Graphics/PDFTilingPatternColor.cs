using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF tiling pattern color.
	/// </summary>
	public class PDFTilingPatternColor : PDFColor
	{
		/// <summary>
		/// Initialize a PDFTilingPatternColor instance.
		/// </summary>
		/// <param name="tillingPattern">Tilling pattern for deternming this color space.</param>
		public PDFTilingPatternColor(PDFTilingPattern tillingPattern) : base(new PDFPatternColorSpace(tillingPattern))
		{
		}

		#region Properties
		/// <summary>
		/// Gets underlying tilling pattern of this color.
		/// </summary>
		public PDFTilingPattern Pattern
		{
			get
			{
				// This assumes the color space is a pattern color space. The constructor always
				// makes it one.
				return (((ColorSpace as PDFPatternColorSpace).Pattern as PDFTilingPattern));
			}
		}
		#endregion Properties

		#region Overridables

		/// <summary>
		/// Returns the name of the underlying pattern.
		/// </summary>
		/// <returns>Name of the underlying pattern.</returns>
		public override string ToString()
		{
			return (this.Pattern.Name);
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>True if the specified object is equal to the current object, otherwise false.</returns>
		public override bool Equals(object obj)
		{
			PDFTilingPatternColor tilingPatternColor = obj as PDFTilingPatternColor;
			if (tilingPatternColor == null)
				return false;
			// Equality compares the pattern by reference, so two colors are equal only when they
			// share the same pattern object.
			return (tilingPatternColor.Pattern == this.Pattern);
		}

		/// <summary>
		/// Determines hash code of this object.
		/// </summary>
		/// <returns>Hash code of this object.</returns>
		public override int GetHashCode()
		{
			return (this.Pattern.GetHashCode());
		}

		/// <summary>
		/// Create a copy of this tilling pattern color.
		/// </summary>
		/// <returns>A new PDFTillingPatternColor.</returns>
		public override object Clone()
		{
			// The clone shares the same pattern object and does not copy it.
			PDFTilingPatternColor result = new PDFTilingPatternColor(this.Pattern);
			return result;
		}

		internal override string StrokeOperator()
		{
			// The pattern's name becomes the operand of SCN, or of scn for fill, which selects the
			// pattern for painting.
			return (this.ToString() + " SCN");
		}

		internal override string FillOperator()
		{
			return (this.ToString() + " scn");
		}

		internal override double[] GetComponents()
		{
			// A colored pattern has no color components, so this returns a single zero as a
			// placeholder.
			return (new double[1]);
		}

		#endregion
	}
}

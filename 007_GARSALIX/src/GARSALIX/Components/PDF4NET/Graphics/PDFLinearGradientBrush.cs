using System;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF linear gradient brush object.
	/// </summary>
	public class PDFLinearGradientBrush : PDFBrush
	{
		/// <summary>
		/// Initialize new instance of PDFLinearGradientBrush
		/// </summary>
		public PDFLinearGradientBrush()
		{
			// The constructor must assign through the Color setter, because the
			// LinearGradientPattern accessor casts Color and expects a shading pattern color.
			PDFLinearGradientPattern pattern = new PDFLinearGradientPattern();
			this.Color = new PDFShadingPatternColor(pattern);
		}

		#region Properties

		/// <summary>
		/// Gets or sets brush color.
		/// </summary>
		public override PDFColor Color
		{
			get
			{
				return base.Color;
			}

			set
			{
				PDFShadingPatternColor shadingPatternColor = value as PDFShadingPatternColor;
				// The setter rejects anything that is not a shading pattern color wrapping a
				// linear gradient pattern. This keeps the casts in LinearGradientPattern non-null.
				if (shadingPatternColor == null)
					throw new ArgumentOutOfRangeException("Color", "The color of a PDFLinearGradientBrush must be a PDFShadingPatternColor instance.");
				PDFLinearGradientPattern linearGradientPattern = shadingPatternColor.Pattern as PDFLinearGradientPattern;
				if (linearGradientPattern == null)
					throw new ArgumentOutOfRangeException("Color", "The underlying pattern of the PDFLinearGradientBrush color must be a PDFLinearGradientPattern instance.");
				this.color = value;
			}
		}

		/// <summary>
		/// Gets or sets the starting color of gradient.
		/// </summary>
		public PDFDeviceColor StartColor
		{
			get
			{
				return this.LinearGradientPattern.StartColor;
			}

			set
			{
				this.LinearGradientPattern.StartColor = value;
				// The pattern's color space follows the start color. EndColor does not change it,
				// so the end color should be of the same color space.
				if (this.LinearGradientPattern.StartColor != null)
					this.LinearGradientPattern.ColorSpace = this.LinearGradientPattern.StartColor.ColorSpace;
			}
		}
		
		/// <summary>
		/// Gets or sets the ending color of gradient.
		/// </summary>
		public PDFDeviceColor EndColor
		{
			get
			{
				return this.LinearGradientPattern.EndColor;
			}

			set
			{
				this.LinearGradientPattern.EndColor = value;
			}
		}

		internal PDFLinearGradientPattern LinearGradientPattern
		{
			get
			{
				PDFShadingPatternColor shadingPatternColor = this.Color as PDFShadingPatternColor;
				return (shadingPatternColor.Pattern as PDFLinearGradientPattern);
			}
		}

		#endregion
	}
}

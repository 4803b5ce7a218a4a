using System;
using PDFHatchType = GARSALIX.Components.PDFView4NET.Graphics.PDFHatchType;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF hatch brush object.
	/// </summary>
	public class PDFHatchBrush : PDFBrush
	{
		private PDFHatchType hatchType;
		
		/// <summary>
		/// Initialize new instance of PDFHatchBrush class.
		/// </summary>
		/// <param name="hatchType">Hatch type (pattern).</param>
		public PDFHatchBrush(PDFHatchType hatchType)
		{
			// The field and the pattern's own hatch type start equal. The HatchType setter keeps
			// them in step.
			this.hatchType = hatchType;
			PDFHatchPattern hatchPattern = new PDFHatchPattern(hatchType);
			// This assigns through the overridden Color setter, which checks that the pattern is a
			// PDFHatchPattern.
			this.Color = new PDFTilingPatternColor(hatchPattern);
		}
		
		#region Properties

		/// <summary>
		/// Get or set the hatch type (pattern) of brush.
		/// </summary>
		public PDFHatchType HatchType
		{
			get
			{
				return this.hatchType;
			}

			set
			{
				this.hatchType = value;
				// The Color setter allows only a tiling pattern color around a hatch pattern, so
				// these casts are non-null.
				PDFTilingPatternColor tilingPatternColor = this.Color as PDFTilingPatternColor;
				PDFHatchPattern hatchPattern = tilingPatternColor.Pattern as PDFHatchPattern;
				hatchPattern.HatchType = this.hatchType;
			}
		}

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
				// The setter rejects a color that is not a tiling pattern color around a
				// PDFHatchPattern, which the HatchPattern accessor depends on.
				PDFTilingPatternColor tilingPatternColor = value as PDFTilingPatternColor;
				if (tilingPatternColor == null)
					throw new ArgumentOutOfRangeException("Color", "The color of a PDFHatchBrush must be a PDFTillingPatternColor instance.");
				PDFHatchPattern hatchPattern = tilingPatternColor.Pattern as PDFHatchPattern;
				if (hatchPattern == null)
					throw new ArgumentOutOfRangeException("Color", "The underlying pattern of the PDFHatchBrush color must be a PDFHatchPattern instance.");
				this.color = value; 
			}
		}

		/// <summary>
		/// Gets or sets the hatch pattern forecolor.
		/// </summary>
		public PDFColor HatchForeColor
		{
			get
			{
				return this.HatchPattern.ForeColor;
			}

			set
			{
				this.HatchPattern.ForeColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the hatch pattern backcolor.
		/// </summary>
		public PDFColor HatchBackColor
		{
			get
			{
				return this.HatchPattern.BackColor;
			}

			set
			{
				this.HatchPattern.BackColor = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the pattern size in horizontal direction.
		/// </summary>
		public double HatchHorizontalSize
		{
			get
			{
				return this.HatchPattern.Width;
			}

			set
			{
				// The step is set equal to the cell size, so cells repeat edge to edge with no
				// gap.
				this.HatchPattern.Width = value;
				this.HatchPattern.XStep = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the pattern size in vertical direction.
		/// </summary>
		public double HatchVerticalSize
		{
			get
			{
				return this.HatchPattern.Height;
			}

			set
			{
				// The vertical step also equals the height, so cells tile with no gap.
				this.HatchPattern.Height = value;
				this.HatchPattern.YStep = value;
			}
		}
		
		private PDFHatchPattern HatchPattern
		{
			get
			{
				PDFTilingPatternColor tilingPatternColor = this.Color as PDFTilingPatternColor;
				return (tilingPatternColor.Pattern as PDFHatchPattern);
			}
		}

		#endregion
	}
}

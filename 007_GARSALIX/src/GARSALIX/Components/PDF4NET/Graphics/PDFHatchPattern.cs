/*
 * Builds the single cell of a hatch tiling pattern. The constructor sets a 5 by 5 cell, and later
 * changes to the hatch type, either color, the width or the height all lead to RebuildPattern.
 * Width and height changes reach it through the base class notify hooks. RebuildPattern clears the
 * canvas and repaints the whole cell from the current fields.
 */
using GARSALIX.Components.PDF4NET.Cos;
using PDFHatchType = GARSALIX.Components.PDFView4NET.Graphics.PDFHatchType;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF hatch pattern object.
	/// </summary>
	public class PDFHatchPattern : PDFTilingPattern
	{
		private PDFHatchType hatchType;
		/// <summary>
		/// Null by default, in which case no background rectangle is painted and the cell
		/// background stays unpainted.
		/// </summary>
		private PDFColor backColor;
		/// <summary>
		/// When null, RebuildPattern draws no hatch lines at all.
		/// </summary>
		private PDFColor foreColor;
		
		/// <summary>
		/// Initialize a PDFHatchPattern instance.
		/// </summary>
		/// <param name="hatchType">Hatch type (pattern).</param>
		public PDFHatchPattern(PDFHatchType hatchType) : base()
		{
			// Set default size (5x5 point).
			this.Width = this.Height = this.XStep = this.YStep = 5;
			// The size assignments above have already run RebuildPattern through the notify
			// overrides while both colors were still null, so that pass drew nothing and this
			// final call does the real drawing.
			this.hatchType = hatchType;
			this.foreColor = new PDFRgbColor(0, 0, 0);
			this.RebuildPattern();
		}
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the hatch type (pattern) of hatch pattern.
		/// </summary>
		public PDFHatchType HatchType
		{
			get
			{ 
				return this.hatchType;
			}

			set
			{
				// An unchanged type skips the rebuild, but the color setters always rebuild.
				if (this.hatchType != value)
				{
					this.hatchType = value;
					this.RebuildPattern();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the background color of the pattern.
		/// </summary>
		public PDFColor BackColor
		{
			get
			{
				return this.backColor;
			}

			set
			{
				this.backColor = value;
				this.RebuildPattern();
			}
		}
		
		/// <summary>
		/// Gets or sets the foreground color of the pattern.
		/// </summary>
		public PDFColor ForeColor
		{
			get
			{
				return this.foreColor;
			}

			set
			{
				this.foreColor = value;
				this.RebuildPattern();
			}
		}
		
		#endregion
		
		#region Overridables

		internal override void NotifyWidthChanged()
		{
			this.RebuildPattern();
		}
		
		internal override void NotifyHeightChanged()
		{
			this.RebuildPattern();
		}

		#endregion

		#region Private stuffs

		private void RebuildPattern()
		{
			// Each rebuild redraws the whole cell, so the old strokes must go first or lines from
			// earlier types and colors would pile up.
			this.Canvas.Clear();
			PDFArray bbox = this.GraphicsContainerObject.Dictionary.GetArray("/BBox", null);
			// Re-reads /BBox so the canvas bounds follow the current cell size.
			this.Canvas.BoundingRectangle = bbox.ToDoubleArray();

			if (this.backColor != null)
			{
				PDFBrush backBrush = new PDFBrush(this.backColor);
				this.Canvas.DrawRectangle(null, backBrush, 0, 0, this.Width, this.Height, 0); 
			}

			if (this.foreColor != null)
			{
				PDFPen p = new PDFPen(this.foreColor, 0.5); 
				switch (this.hatchType)
				{
					case PDFHatchType.BackwardDiagonal:
					{
						// Beside the main diagonal, two parallel lines shifted by one cell are
						// drawn so the stripes carry on across tile edges; for a 5 by 5 cell they
						// run (0,5)-(5,0), (-5,5)-(5,-5) and (0,10)-(10,0).
						this.Canvas.DrawLine(p, 0, this.Height, (this.Width), 0);
						this.Canvas.DrawLine(p, -this.Width, this.Height, (this.Width), -this.Height);
						this.Canvas.DrawLine(p, 0, 2*this.Height, 2*(this.Width), 0);
						break;
					}

					case PDFHatchType.ForwardDiagonal:
					{
						this.Canvas.DrawLine(p, 0, 0, this.Width, this.Height);
						this.Canvas.DrawLine(p, 0, -(this.Height), 2*(this.Width), this.Height);
						this.Canvas.DrawLine(p, -(this.Width), 0, this.Width, 2*this.Height); 
						break;
					}

					case PDFHatchType.Cross:
					{
						this.Canvas.DrawLine(p, (this.Width / 2), 0, (this.Width / 2), (this.Height));
						this.Canvas.DrawLine(p, 0, (this.Height / 2), (this.Width), (this.Height / 2));
						break;
					}

					case PDFHatchType.DiagonalCross:
					{
						this.Canvas.DrawLine(p, 0, 0, this.Width, this.Height);
						this.Canvas.DrawLine(p, 0, this.Height, this.Width, 0);
						break;
					}

					case PDFHatchType.Vertical:
					{
						this.Canvas.DrawLine(p, (this.Width / 2), 0, (this.Width / 2), (this.Height));
						break;
					}

					case PDFHatchType.Horizontal:
					{
						this.Canvas.DrawLine(p, 0, (this.Height / 2), (this.Width), (this.Height / 2));
						break;
					}

						// HatchStyleHorizontal
					default:
					{
						// Any type not listed falls back to one horizontal line through the
						// middle, as for Horizontal.
						this.Canvas.DrawLine(p, 0, (this.Height / 2), (this.Width), (this.Height / 2));
						break;
					}
				}
			}
		}
		#endregion
	}
}

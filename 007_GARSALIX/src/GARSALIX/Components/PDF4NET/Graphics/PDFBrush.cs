using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF brush object.
	/// </summary>
	/// <remarks>
	/// Mainly for compatibility with System.Drawing.Graphics class.
	/// </remarks>
	public class PDFBrush
	{
		/// <summary>
		/// Color of brush.
		/// </summary>
		protected PDFColor color;

		/// <summary>
		/// Initialize new instance of PDFBrush.
		/// </summary>
		public PDFBrush() : this(new PDFRgbColor(0, 0, 0))
		{			
		}
		
		/// <summary>
		/// Initialize new instance of PDFBrush.
		/// </summary>
		/// <param name="brush">PDF brush for initialization.</param>
		public PDFBrush(PDFBrush brush)
		{
			// The source color is cloned, so later changes to the source brush's color do not
			// reach this brush. A null brush gives black.
			PDFColor initialClr = ((brush != null) ? brush.Color : new PDFRgbColor(0, 0, 0));
			this.color = (PDFColor)initialClr.Clone();
		}

		/// <summary>
		/// Initialize new instance of PDFBrush.
		/// </summary>
		/// <param name="color">Brush color.</param>
		public PDFBrush(PDFColor color)
		{
			// This keeps the given instance without copying it, so changes to that color object
			// show through this brush.
			this.color = color;
		}

		/// <summary>
		/// Get or set the brush color.
		/// </summary>
		public virtual PDFColor Color
		{
			get
			{
				return this.color;
			}

			set
			{
				this.color = value;
			}
		}
	}
}

namespace App.Digest
{
	/// <summary>
	/// Holds a reference to a PDF canvas.
	/// </summary>
	internal class CanvasContext
	{
		/// <summary>
		/// Left null by the constructor until it is assigned elsewhere.
		/// </summary>
		private GARSALIX.Components.PDF4NET.Graphics.PDFBasicCanvas canvas;

	    #region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the CanvasContext class.
		/// </summary>
		public CanvasContext()
		{
		}

		#endregion

		/// <summary>
		/// The canvas that the barcode is drawn on.
		/// </summary>
		internal GARSALIX.Components.PDF4NET.Graphics.PDFBasicCanvas Canvas
		{
			get { return canvas; }
			set { canvas = value; }
		}

		/// <summary>
		/// Fills the rectangle with the color.
		/// </summary>
		internal void FillRectangle(double left, double top, double width, double height, GARSALIX.Components.PDF4NET.Graphics.PDFColor color)
		{
			canvas.DrawRectangle(new GARSALIX.Components.PDF4NET.Graphics.PDFBrush(color), left, top, width, height);
		}

		/// <summary>
		/// Draws the text at the corner, side or middle of the box that the alignment names. With
		/// a background color, the text, textWidth wide and one font size high, is first laid on
		/// that color, so that it stays readable over bars.
		/// </summary>
		internal void DrawText(string text, GARSALIX.Components.PDF4NET.Graphics.Fonts.PDFFontBase font, double left, double top, double width, double height, double textWidth, GARSALIX.Components.PDF4NET.Graphics.PDFTextAlign align, GARSALIX.Components.PDF4NET.Graphics.PDFColor textColor, GARSALIX.Components.PDF4NET.Graphics.PDFColor backColor)
		{
			double x = left, y = top, backLeft = left, backTop = top;
			if ((align & GARSALIX.Components.PDF4NET.Graphics.PDFTextAlign.CenterX) != 0)
			{
				x = left + width / 2;
				backLeft = x - textWidth / 2;
			}
			if ((align & GARSALIX.Components.PDF4NET.Graphics.PDFTextAlign.Right) != 0)
			{
				x = left + width;
				backLeft = x - textWidth;
			}
			if ((align & GARSALIX.Components.PDF4NET.Graphics.PDFTextAlign.CenterY) != 0)
			{
				y = top + height / 2;
				backTop = y - font.Size / 2;
			}
			// A bottom anchor sits a tenth of the font size above the edge, leaving room below the
			// baseline.
			if ((align & GARSALIX.Components.PDF4NET.Graphics.PDFTextAlign.Bottom) != 0)
			{
				y = top + height - font.Size * 0.1;
				backTop = top + height - font.Size;
			}
			if (backColor != null)
				FillRectangle(backLeft, backTop, textWidth, font.Size, backColor);
			canvas.DrawText(text, font, new GARSALIX.Components.PDF4NET.Graphics.PDFBrush(textColor), x, y, 0, align);
		}
	}
}
namespace Layout
{
	/// <summary>
	/// Holds the layout values of a barcode symbol.
	/// </summary>
	internal class SymbolLayout
	{
		private int rowCount;
		private int columnCount;
		/// <summary>
		/// Null after construction; no size checks tie it to the row and column counts.
		/// </summary>
		private int[] values;

	    #region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the SymbolLayout class.
		/// </summary>
		public SymbolLayout()
		{
		}

		#endregion
	}
}

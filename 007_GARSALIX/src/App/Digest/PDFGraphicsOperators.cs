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

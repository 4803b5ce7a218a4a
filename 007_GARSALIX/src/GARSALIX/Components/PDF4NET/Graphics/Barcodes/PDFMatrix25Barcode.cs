using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Representation of Matrix 2 of 5 barcode.
	/// </summary>
	/// <remarks>
	/// This barcode is a subset of 2 of 5 barcode where 
	/// only numbers are allowed.
	/// </remarks>
	public class PDFMatrix25Barcode : PDFCode25Barcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFMatrix25Barcode():
			base()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFMatrix25Barcode(
			string data, 
			double left, 
			double top):
			base(data, left, top)
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFMatrix25Barcode(
			string data):
			this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the subclass, called first in constructor
		/// </summary>
		protected override void Initialize()
		{
			// The same pattern is used for both start and stop, so one table entry covers both.
			this.startSymbol = '\u00FF';
			this.stopSymbol = '\u00FF';
			this.allowedSymbols = "0123456789";
			// This class does not call base.Initialize, so only these settings apply.
			this.wideToNarrowRatio = 2;

			// Set symbols for each character
			this.barcodeSymbols['0'] = new BarcodeSymbol('0', 0, new byte[]{1, 1, 2, 2, 1});
			// Each digit is five elements, marked 1 for narrow and 2 for wide, with two of the
			// five being wide.
			this.barcodeSymbols['1'] = new BarcodeSymbol('1', 1, new byte[]{2, 1, 1, 1, 2});
			this.barcodeSymbols['2'] = new BarcodeSymbol('2', 2, new byte[]{1, 2, 1, 1, 2});
			this.barcodeSymbols['3'] = new BarcodeSymbol('3', 3, new byte[]{2, 2, 1, 1, 1});
			this.barcodeSymbols['4'] = new BarcodeSymbol('4', 4, new byte[]{1, 1, 2, 1, 2});
			this.barcodeSymbols['5'] = new BarcodeSymbol('5', 5, new byte[]{2, 1, 2, 1, 1});
			this.barcodeSymbols['6'] = new BarcodeSymbol('6', 6, new byte[]{1, 2, 2, 1, 1});
			this.barcodeSymbols['7'] = new BarcodeSymbol('7', 7, new byte[]{1, 1, 1, 2, 2});
			this.barcodeSymbols['8'] = new BarcodeSymbol('8', 8, new byte[]{2, 1, 1, 2, 1});
			this.barcodeSymbols['9'] = new BarcodeSymbol('9', 9, new byte[]{1, 2, 1, 2, 1});

			// Start/Stop symbol for Matrix 25
			this.barcodeSymbols['\u00FF'] = new BarcodeSymbol('\u00FF', 0, new byte[]{2, 1, 1, 1, 1});
		}
	}
}

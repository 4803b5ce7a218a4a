using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Represents Code 2 of 5 (IATA 2 of 5) barcode.
	/// </summary>
	/// <remarks>
	/// This barcode is only a subset of 2 of 5 barcode where 
	/// only numbers are allowed.
	/// </remarks>
	public class PDFIATA25Barcode : PDFCode25Barcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFIATA25Barcode()
			:base()
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFIATA25Barcode(
			string data, 
			double left, 
			double top)
			:base(data, left, top)
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFIATA25Barcode(
			string data)
			:this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode with symbols from 2 of 5 font
		/// </summary>
		protected override void Initialize()
		{
			// This class does not call base.Initialize, so only the settings made here apply.
			this.startSymbol = '\u00FE';
			this.stopSymbol = '\u00FF';
			this.allowedSymbols = "0123456789";
			// Wide elements are drawn at twice the narrow width.
			this.wideToNarrowRatio = 2;

			// Set the symbols for each character
			this.barcodeSymbols['0'] = new BarcodeSymbol('0', 0, new byte[]{1, 1, 1, 1, 2, 1, 2, 1, 1});	// 00110
			// Odd positions in each pattern are bars and the ones between them are narrow spaces;
			// the trailing comments show the wide (1) and narrow (0) flags of the five bars.
			this.barcodeSymbols['1'] = new BarcodeSymbol('1', 1, new byte[]{2, 1, 1, 1, 1, 1, 1, 1, 2});	// 10001
			this.barcodeSymbols['2'] = new BarcodeSymbol('2', 2, new byte[]{1, 1, 2, 1, 1, 1, 1, 1, 2});	// 01001
			this.barcodeSymbols['3'] = new BarcodeSymbol('3', 3, new byte[]{2, 1, 2, 1, 1, 1, 1, 1, 1});	// 11000
			this.barcodeSymbols['4'] = new BarcodeSymbol('4', 4, new byte[]{1, 1, 1, 1, 2, 1, 1, 1, 2});	// 00101
			this.barcodeSymbols['5'] = new BarcodeSymbol('5', 5, new byte[]{2, 1, 1, 1, 2, 1, 1, 1, 1});	// 10100
			this.barcodeSymbols['6'] = new BarcodeSymbol('6', 6, new byte[]{1, 1, 2, 1, 2, 1, 1, 1, 1});	// 01100
			this.barcodeSymbols['7'] = new BarcodeSymbol('7', 7, new byte[]{1, 1, 1, 1, 1, 1, 2, 1, 2});	// 00011
			this.barcodeSymbols['8'] = new BarcodeSymbol('8', 8, new byte[]{2, 1, 1, 1, 1, 1, 2, 1, 1});	// 10010
			this.barcodeSymbols['9'] = new BarcodeSymbol('9', 9, new byte[]{1, 1, 2, 1, 1, 1, 2, 1, 1});	// 01010
			// The start and stop patterns differ only in their first element, which is wide in the
			// stop symbol.
			this.barcodeSymbols['\u00FE'] = new BarcodeSymbol('\u00FE', 0, new byte[]{1, 1, 1});			// Start Symbol
			this.barcodeSymbols['\u00FF'] = new BarcodeSymbol('\u00FF', 0, new byte[]{2, 1, 1});			// Stop Symbol
		}
	}
}

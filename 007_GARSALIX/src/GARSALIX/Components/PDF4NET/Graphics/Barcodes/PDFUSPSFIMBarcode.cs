/*
 * Configures a barcode that takes exactly one letter from A to D, each mapped to a fixed byte
 * pattern. It has no start or stop symbol, no checksum, no gap between characters and no text.
 * Initialize sets these values without calling base.Initialize, and drawing is left to
 * PDFUnidimensionalBarcode.
 */
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	public class PDFUSPSFIMBarcode : PDFUnidimensionalBarcode
	{
		public PDFUSPSFIMBarcode() : base()
		{
		}

		public PDFUSPSFIMBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		public PDFUSPSFIMBarcode(string data) : this(data, 0, 0)
		{
		}

		protected override void Initialize() 
		{
			startSymbol = (char)0;
			stopSymbol = (char) 0;
			
			enableCheckSum = false;		// check sums should not be calculated
			displayCheckSum = false;

			allowedSymbols = "ABCD";

			intercharacterGapSize = 0; 
			requiredLength = new int[1]{1};
			dataDisplayLocation = BarcodeTextLocation.None;

			this.barcodeSymbols['A'] = new BitGrids.BarcodeSymbol('A' , 0, new byte[]		{1,1,1,5,1,5,1,1,1});
			this.barcodeSymbols['B'] = new BitGrids.BarcodeSymbol('B' , 1, new byte[]		{1,3,1,1,1,3,1,1,1,3,1});
			this.barcodeSymbols['C'] = new BitGrids.BarcodeSymbol('C' , 2, new byte[]		{1,1,1,3,1,3,1,3,1,1,1});
			this.barcodeSymbols['D'] = new BitGrids.BarcodeSymbol('D' , 3, new byte[]		{1,1,1,1,1,3,1,3,1,1,1,1,1});
	}
	}
}

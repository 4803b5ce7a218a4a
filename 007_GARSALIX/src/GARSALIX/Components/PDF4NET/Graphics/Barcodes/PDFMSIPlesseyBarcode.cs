using System;
using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// MSI Plessey (Modified Plessey) barcode.
	/// </summary>
	public class PDFMSIPlesseyBarcode : PDFUnidimensionalBarcode
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFMSIPlesseyBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFMSIPlesseyBarcode(
			string data, 
			double left, 
			double top):
			base(data, left, top)
		{

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFMSIPlesseyBarcode(
			string data):
			this(data, 0, 0)
		{

		}

		/// <summary>
		/// Initializes the instance.
		/// </summary>
		protected override void Initialize()
		{
			this.startSymbol = '\u00FE';
			this.stopSymbol = '\u00FF';
			this.enableCheckSum = true;
			this.allowedSymbols = "0123456789";
			// No gap is added between characters, so the patterns run straight into each other.
			this.intercharacterGapSize = 0;

			// Set the symbols for each character
			this.barcodeSymbols['0'] = new BarcodeSymbol('0', 0, new byte[]{1, 2, 1, 2, 1, 2, 1, 2});
			// The eight elements form four bit cells; a 1-2 cell and a 2-1 cell stand for the two
			// bit values.
			this.barcodeSymbols['1'] = new BarcodeSymbol('1', 1, new byte[]{1, 2, 1, 2, 1, 2, 2, 1});
			this.barcodeSymbols['2'] = new BarcodeSymbol('2', 2, new byte[]{1, 2, 1, 2, 2, 1, 1, 2});
			this.barcodeSymbols['3'] = new BarcodeSymbol('3', 3, new byte[]{1, 2, 1, 2, 2, 1, 2, 1});
			this.barcodeSymbols['4'] = new BarcodeSymbol('4', 4, new byte[]{1, 2, 2, 1, 1, 2, 1, 2});
			this.barcodeSymbols['5'] = new BarcodeSymbol('5', 5, new byte[]{1, 2, 2, 1, 1, 2, 2, 1});
			this.barcodeSymbols['6'] = new BarcodeSymbol('6', 6, new byte[]{1, 2, 2, 1, 2, 1, 1, 2});
			this.barcodeSymbols['7'] = new BarcodeSymbol('7', 7, new byte[]{1, 2, 2, 1, 2, 1, 2, 1});
			this.barcodeSymbols['8'] = new BarcodeSymbol('8', 8, new byte[]{2, 1, 1, 2, 1, 2, 1, 2});
			this.barcodeSymbols['9'] = new BarcodeSymbol('9', 9, new byte[]{2, 1, 1, 2, 1, 2, 2, 1});
			// The start and stop entries use the field values set just above, so these fields must
			// be assigned first.
			this.barcodeSymbols['\u00FE'] = new BarcodeSymbol(startSymbol, 0, new byte[]{2, 1});
			this.barcodeSymbols['\u00FF'] = new BarcodeSymbol(stopSymbol, 0, new byte[]{1, 2, 1});
		}

		/// <summary>
		/// Generates a character symbol for the checksum from the specified value.
		/// </summary>
		/// <returns>Char array containing checksum symbols</returns>
		/// <remarks>
		/// This method is overriden because MSI Plessey uses a different checksum method.
		/// </remarks>
		internal protected override char[] GetCheckSumSymbols()
		{
			if (this.enableCheckSum)
			{
				char[] checkSums = new char[1];
				int sum = 0;
				// Weights go 2 through 7 starting from the rightmost digit, then wrap back to 2.
				int w = 2;

				// Weight the digits from the rightmost one with factors 2 to 7
				for (int i = this.data.Length - 1; i >= 0; i--)
				{
					int value = this.data[i] - '0';
					sum += value * w;
					w++;
					if (w > 7)
						w = 2;
				}
				// Let's see if our number is divisible by 11
				if (sum % 11 == 0)
					checkSums[0] = '0';
				else if (sum % 11 == 1)
					checkSums = new char[]{'1', '0'};
				else
					checkSums[0] = (char)('0' + (11 - sum % 11));
				return checkSums;
			}
			// If checksums are off, null is returned.
			return null;
		}
	}
}

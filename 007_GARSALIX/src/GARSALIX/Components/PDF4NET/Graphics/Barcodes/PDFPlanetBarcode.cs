using System;
using Content;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Planet (Postal code) barcode.
	/// </summary>
	/// <remarks>
	/// Planet barcode is a height modulated barcode used by the United States Postal Service.
	/// </remarks>
	public class PDFPlanetBarcode : PDFHeightModulatedBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFPlanetBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFPlanetBarcode(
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
		public PDFPlanetBarcode(
			string data):
			this(data, 0, 0)
		{
		}

		/// <summary>
		/// Inirializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			//Indicator characters surround the data
			this.startSymbol = '*';
			this.stopSymbol = '*';
			this.enableCheckSum = true;
			this.allowedSymbols = "0123456789";
			// Only 11 or 13 data digits are accepted; the check digit makes 12 or 14.
			this.requiredLength = new int[]{11, 13};

			// Set the symbols for each character
			this.barcodeSymbols['0'] = new StandardBarcodeSymbol('0', 0, new byte[]{1, 1, 2, 2, 2});
			this.barcodeSymbols['1'] = new StandardBarcodeSymbol('1', 1, new byte[]{2, 2, 2, 1, 1});
			this.barcodeSymbols['2'] = new StandardBarcodeSymbol('2', 2, new byte[]{2, 2, 1, 2, 1});
			this.barcodeSymbols['3'] = new StandardBarcodeSymbol('3', 3, new byte[]{2, 2, 1, 1, 2});
			this.barcodeSymbols['4'] = new StandardBarcodeSymbol('4', 4, new byte[]{2, 1, 2, 2, 1});
			this.barcodeSymbols['5'] = new StandardBarcodeSymbol('5', 5, new byte[]{2, 1, 2, 1, 2});
			this.barcodeSymbols['6'] = new StandardBarcodeSymbol('6', 6, new byte[]{2, 1, 1, 2, 2});
			this.barcodeSymbols['7'] = new StandardBarcodeSymbol('7', 7, new byte[]{1, 2, 2, 2, 1});
			this.barcodeSymbols['8'] = new StandardBarcodeSymbol('8', 8, new byte[]{1, 2, 2, 1, 2});
			this.barcodeSymbols['9'] = new StandardBarcodeSymbol('9', 9, new byte[]{1, 2, 1, 2, 2});
			this.barcodeSymbols['*'] = new StandardBarcodeSymbol('*', 0, new byte[]{2});				// Start/Stop
		}

		/// <summary>
		/// Gets checksum digits as an array of chars.
		/// </summary>
		/// <returns>Char array containing checksum symbols</returns>
		/// <remarks>This method is overriden because of the different checksum method used the Planet barcode.</remarks>
		protected internal override char[] GetCheckSumSymbols()
		{
			if (this.enableCheckSum)
			{
				char[] checkSums = new char[1];
				int sum = 0;

				// Sum all digits
				for (int i = this.data.Length - 1; i >= 0 ; i--)
				{
					int value = this.data[i] - '0';
					// This is a plain digit sum with no weights, so the order of the loop does not
					// matter.
					sum += value;
				}
				// Let's see if our number is divisible by 10
				if (sum % 10 == 0)  // Sum is already divisible, CD = 0
					checkSums[0] = '0';
				else                // We need to find complement
					checkSums[0] = (char)('0' + (10 - (sum % 10)));
				return checkSums;
			}
			// If checksums are off, null is returned.
			return null;
		}

	}
}

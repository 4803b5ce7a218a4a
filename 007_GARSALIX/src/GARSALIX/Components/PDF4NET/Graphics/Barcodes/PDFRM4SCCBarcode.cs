using System;
using Content;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// RM4SCC Barcode
	/// </summary>
	/// <remarks>
	/// RM4SCC Barcodes -- Royal Mail 4-state customer code barcode is 4-state specification used by 
	/// the United Kingdom's national postal service.
	/// </remarks>
	public class PDFRM4SCCBarcode : PDFHeightModulatedBarcode
	{
		/// <summary>
		/// Indexed as [row sum mod 6][column sum mod 6], so it needs at least six rows of six
		/// entries each before a checksum is requested.
		/// </summary>
		char[][] correctionMatrix;

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFRM4SCCBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFRM4SCCBarcode(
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
		public PDFRM4SCCBarcode(
			string data):
			this(data, 0, 0)
		{
		}

		#region Properties and Methods

		/// <summary>
		/// Initializes the barcode: the 36 characters 0-9, A-Z of the symbology, an ascender bar to
		/// start and a full bar to stop.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.startSymbol = '(';
			this.stopSymbol = ')';
			this.allowedSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			// The characters fill a 6 x 6 table row by row. The row (1 to 6) tells which two of the
			// four bars have an ascender and the column which two have a descender, in the order
			// 0011, 0101, 0110, 1001, 1010, 1100: '0' is tracker, tracker, full, full.
			int[] halves = { 3, 5, 6, 9, 10, 12 };
			correctionMatrix = new char[6][];
			for (int i = 0; i < 36; i++)
			{
				int row = i / 6, column = i % 6;
				byte[] bars = new byte[4];
				for (int b = 0; b < 4; b++)
				{
					bool up = (halves[row] >> (3 - b) & 1) == 1, down = (halves[column] >> (3 - b) & 1) == 1;
					bars[b] = (byte)(up ? (down ? 2 : 3) : (down ? 6 : 0));
				}
				char symbol = allowedSymbols[i];
				// Row and column are counted from 1, so a sum of 0 mod 6 points at row or column 6.
				this.barcodeSymbols[symbol] = new StandardBarcodeSymbol(symbol, (row + 1) << 8 | (column + 1), bars);
				if (column == 0)
					correctionMatrix[(row + 1) % 6] = new char[6];
				correctionMatrix[(row + 1) % 6][(column + 1) % 6] = symbol;
			}
			this.barcodeSymbols['('] = new StandardBarcodeSymbol('(', 0, new byte[]{3});	// Start
			this.barcodeSymbols[')'] = new StandardBarcodeSymbol(')', 0, new byte[]{2});	// Stop
		}

		/// <summary>
		/// Gets checksum digits as an array of chars.
		/// </summary>
		/// <returns>Char array containing checksum symbols</returns>
		internal protected override char[] GetCheckSumSymbols()
		{
			if (this.enableCheckSum)
			{
				char[] checkSums = new char[1];
				int rowSum = 0;
				int columnSum = 0;

				for (int i = 0; i < this.data.Length; i++)
				{
					// Each data character must have a StandardBarcodeSymbol entry; a character
					// with no entry makes the next line throw.
					StandardBarcodeSymbol symRepr = (StandardBarcodeSymbol)this.barcodeSymbols[(char)this.data[i]];
					// The high byte of CheckValue holds the row value and the low byte holds the
					// column value.
					rowSum += (symRepr.CheckValue >> 8);
					columnSum += (symRepr.CheckValue & 0xFF);
				}
				rowSum %= 6;
				columnSum %= 6;

				checkSums[0] = correctionMatrix[rowSum][columnSum];
				return checkSums;
			}
			// If checksums are off, null is returned; callers that index the result must check for
			// this.
			return null;
		}

		#endregion
	}
}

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

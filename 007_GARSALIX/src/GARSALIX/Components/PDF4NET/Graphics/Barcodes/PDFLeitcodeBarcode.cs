using System;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Leitcode barcode.
	/// </summary>
	/// <remarks>
	/// Leitcode barcode is an extension of the Interleaved 2 of 5 that uses 
	/// a different checksum method. It is employed in the German postal system.
	/// </remarks>
	public class PDFLeitcodeBarcode : PDFCode25InterleavedBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFLeitcodeBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFLeitcodeBarcode(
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
		public PDFLeitcodeBarcode(
			string data):
			this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Thirteen data digits plus one check digit make fourteen, an even count that can be
			// interleaved in pairs.
			this.requiredLength = new int[]{13};
			this.displayCheckSum = true;
		}

		/// <summary>
		/// Get checksum digits as an array of chars.
		/// </summary>
		/// <returns>Char array containing checksum symbols.</returns>
		/// <remarks>
		/// This method is overriden because of the different checksum method used the Leitcode barcode.
		/// </remarks>
		internal protected override char[] GetCheckSumSymbols()
		{
			char[] checkSums = new char[1];
			int sum = 0;
			// Weights 4 and 9 alternate, starting with 4 on the first digit.
			int[] valueFactors = new int[]{4, 9};

			for (int i = 0; i < this.data.Length; i++)
				sum += (this.data[i] - '0') * valueFactors[i % 2];

			sum %= 10;
			// For example a sum of 86 has remainder 6, which gives check digit 4. A remainder of 0
			// stays 0.
			sum = (10 - sum) % 10;
			checkSums[0] = (char)('0' + sum);
			return checkSums;
		}

		/// <summary>
		/// Composes a human readable text for the barcode. 
		/// </summary>
		/// <returns>Returns a string that represents the text to be displayed below barcode</returns>
		protected override string GetBarcodeText()
		{
			string displayText = base.GetBarcodeText();
			// The text is grouped as 5.3 3.2 1, so it needs at least 14 characters including the
			// check digit.
			displayText = displayText.Substring(0, 5) + "." + displayText.Substring(5, 3) + " " + displayText.Substring(8, 3) + "." + displayText.Substring(11, 2) + " " + displayText.Substring(13, 1);
			return displayText;
		}
	}
}

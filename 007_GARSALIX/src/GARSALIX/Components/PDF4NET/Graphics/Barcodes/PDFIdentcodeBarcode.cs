using System;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Identcode barcode
	/// </summary>
	/// <remarks>
	/// This barcode is an extension of Interleaved 2 of 5 that uses 
	/// a different checksum method.
	/// </remarks>
	public class PDFIdentcodeBarcode : PDFCode25InterleavedBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFIdentcodeBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFIdentcodeBarcode(
			string data, double left, double top)
			:base(data, left, top)
		{

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFIdentcodeBarcode(
			string data)
			:this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Eleven data digits plus one check digit make twelve, which is an even count as
			// interleaved pairing needs.
			this.requiredLength = new int[]{11};
			this.displayCheckSum = true;
		}

		/// <summary>
		/// Get checksum digits as an array of chars.
		/// </summary>
		/// <returns>Char array containing checksum symbols</returns>
		/// <remarks>
		/// This method is overriden because of the different checksum method used the Identcode barcode.
		/// </remarks>
		internal protected override char[] GetCheckSumSymbols()
		{
			char[] checkSums = new char[1];
			int sum = 0;
			// Weights 4 and 9 alternate from the first data digit.
			int[] valueFactors = new int[]{4, 9};

			for (int i = 0; i < this.data.Length; i++)
				sum += (this.data[i] - '0') * valueFactors[i % 2];

			sum %= 10;
			// For example a weighted sum of 123 has remainder 3, which gives check digit 7. A
			// remainder of 0 gives 0.
			sum = (10 - sum) % 10;
			checkSums[0] = (char)('0' + sum);
			return checkSums;
		}

		/// <summary>
		/// Composes a human readable text for the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the text to be displayed below barcode.</returns>
		protected override string GetBarcodeText()
		{
			string displayText = base.GetBarcodeText();
			// The text is grouped as 2.3 3.3 1, so it needs at least 12 characters, meaning the
			// check digit must be included.
			displayText = displayText.Substring(0, 2) + "." + displayText.Substring(2, 3) + " " + displayText.Substring(5, 3) + "." + displayText.Substring(8, 3) + " " + displayText.Substring(11, 1);
			return displayText;
		}
	}
}

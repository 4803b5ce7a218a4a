using System.Text;
using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// Class for UPCE Barcode, contains methods to extract valid UPCA code from an UPCE using the UPCE conversion algorithm.
	/// </summary>
	public class PDFUPCEBarcode: PDFEANBarcode
	{
		private byte[][] evenPatterns;

		/// <summary>
		/// Initialization.
		/// </summary>
		public PDFUPCEBarcode()
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data and a particular position.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		/// <param name="left">Left position on page.</param>
		/// <param name="top">Top position on page.</param>
		public PDFUPCEBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		public PDFUPCEBarcode(string data) : this(data, 0, 0)
		{
		}

		/// <summary>
		/// Gets the text to be encoded by the barcode.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeText()
		{
			// The check digit is computed on the expanded UPC-A form, not on the short UPC-E data.
			string datad = GetUPCEtoUPCAConversion(data);
			char[] csym = GetCheckSumSymbols(datad);
			string cs = new string(csym);	
			return data + cs;
		}
		
		/// <summary>
		/// Gets the symbols.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeSymbols()
		{
			string startText = displayStartStopSymbols && (startSymbol != (char) 0) ? new string(startSymbol, 1) : "";
            string stopText = displayStartStopSymbols && (stopSymbol != (char)0) ? new string(stopSymbol, 1) : "";

			// The first character, the number system digit, is not drawn as bars; it only chooses
			// the parity pattern in GetDataToEncode.
			return startText + GetDataToEncode(data.Substring(1)) + stopText;
		}

		/// <summary>
		/// Gets the data to be encoded.
		/// </summary>
		/// <param name="originalData"></param>
		/// <returns></returns>
		protected override string GetDataToEncode(string originalData)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder();
			// The pattern is chosen from the data field, not from the argument, so the argument
			// affects only which digits are drawn.
			string dataforchecksum = GetUPCEtoUPCAConversion(data);
			char[] csym = GetCheckSumSymbols(dataforchecksum);
			int idx = (byte) csym[0] - (byte) '0';
            // Rows 0-9 of evenPatterns serve number system 0 and rows 10-19 serve number system 1.
            // Example: check digit 4 with leading '1' selects row 14.
            idx = data[0] == '0' ? idx : idx + 10;

			byte[] format = evenPatterns[idx];

			for (int i = 0; i < originalData.Length; i++)
			{
				int val = (byte) originalData[i] - (byte) '0';
				// Each output character is the digit value shifted by the format offset for its
				// position, so format must be at least as long as originalData.
				result.Append((char)((byte) val + format[i]));
            }
			return result.ToString();
		}

		/// <summary>
		/// Takes over the end guard and the parity rows of PDF4NET's UPC-E barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			PDF4NET.Graphics.Barcodes.PDFUPCEBarcode upce = new PDF4NET.Graphics.Barcodes.PDFUPCEBarcode();
			separateCheckDigit = true;
			requiredLength = upce.RequiredLength;
			stopSymbol = upce.StopSymbol;
			barcodeSymbols[stopSymbol] = new BarcodeInternals.BarcodeSymbol(stopSymbol, 0, ((BitGrids.BarcodeSymbol)upce.BarcodeSymbols[stopSymbol]).Bars);
			evenPatterns = upce.ParityOffsets;
		}

		/// <summary>
		/// Algorithm to extract valid UPCA code from an UPCE.
		/// </summary>
		/// <param name="upce"></param>
		/// <returns></returns>
		private string GetUPCEtoUPCAConversion(string upce)
		{
			string upcc = "";
            var upcData = upce;

			// The seventh character picks the expansion rule. It needs at least seven characters,
			// or the indexing throws.
			if (upcData[6] == '0' || upcData[6] == '1' || upcData[6] == '2')
				upcc = upcData.Substring(1, 2) + upcData.Substring(6, 1) + "0000" + upcData.Substring(3, 3);
			if (upcData[6] == '3')
				upcc = upcData.Substring(1, 3) + "00000" + upcData.Substring(4, 2);
			if (upcData[6] == '4')
				upcc = upcData.Substring(1, 4) + "00000" + upcData.Substring(5, 1);
			if (upcData[6] == '5' || upcData[6] == '6' || upcData[6] == '7' || upcData[6] == '8' || upcData[6] == '9')
				upcc = upcData.Substring(1, 5) + "0000" + upcData.Substring(6, 1);
            // The number system digit is kept in front of the expanded body.
            return upce.Substring(0, 1) + upcc;
		}

		/// <summary>
		/// Validates Data.
		/// </summary>
		/// <param name="rawData"></param>
		/// <returns></returns>
		protected internal override bool ValidateData(string rawData)
		{
			bool retval = base.ValidateData(rawData);
			if (retval)
			{
				// Only number systems 0 and 1 are accepted, because GetDataToEncode has pattern
				// rows only for these two.
				if (rawData[0] != '0' && rawData[0] != '1')
					retval = false;
			}

			return retval;
		}
	}
}

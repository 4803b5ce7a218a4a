using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// Class for UPCA Barcode, which is a special case of EAN-13, where digits count is 11 and data is encoded using EAN-13 method.
	/// </summary>
	public class PDFUPCABarcode: PDFEANBarcode
	{
		/// <summary>
		/// Initialization.
		/// </summary>
		public PDFUPCABarcode()
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data and a particular position.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		/// <param name="left">Left position on page.</param>
		/// <param name="top">Top position on page.</param>
		public PDFUPCABarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		public PDFUPCABarcode(string data) : this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the Barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Eleven data digits are required; the check digit is added by GetBarcodeText, so
			// twelve digits reach the encoder.
			separateCheckDigit = true;
			splitData = true;
			requiredLength = new int[] { 11 };
			groupEncodeCount = 6;
			groupDisplayCount = 5;
		}

		/// <summary>
		/// Gets the text to be encoded by the barcode.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeText()
		{
			char[] checkSumSymbols = null;
			string chstring = "";
			// With the check sum disabled, only the eleven data digits are returned.
			if (enableCheckSum)
			{
				checkSumSymbols = GetCheckSumSymbols();
				chstring = chstring + checkSumSymbols[0];
			}
			return data + chstring;
		}

		/// <summary>
		/// Gets the symbols.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeSymbols()
		{
			string startText = displayStartStopSymbols && (startSymbol != (char) 0) ? new string(startSymbol, 1) : "";
			string stopText = displayStartStopSymbols && (stopSymbol != (char) 0) ? new string(stopSymbol, 1) : "";
			string txt = GetBarcodeText();
			// A leading "0" pads the twelve digits to thirteen, so the EAN-13 encoding in
			// GetDataToEncode can be reused unchanged.
			return startText + GetDataToEncode("0" + txt) + stopText;
		}
	}
}

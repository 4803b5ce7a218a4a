using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// SSCC-18 barcode class. It is an enhancement of Code128 barcode.
	/// </summary>
	public class PDFSSCC18Barcode: PDFCode128CBarcode
	{
		/// <summary>
		/// Initialization.
		/// </summary>
		public PDFSSCC18Barcode()
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data and a particular position.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		/// <param name="left">Left position on page.</param>
		/// <param name="top">Top position on page.</param>
		public PDFSSCC18Barcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		public PDFSSCC18Barcode(string data) : this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the Barcode.
		/// </summary>
		protected override void Initialize()
		{
			// The base set-up runs first so the digit-only alphabet, length and check-digit flags
			// set here replace its defaults.
			base.Initialize();
			allowedSymbols = "0123456789";
			requiredLength = new int[] {17};
			displayCheckSum = true;
			enableCheckSum = true;
		}

		/// <summary>
		/// Gets the CheckSum symbols.
		/// </summary>
		/// <returns></returns>
		protected internal override char[] GetCheckSumSymbols()
		{
			if (enableCheckSum)
			{
				char[] retval = new char[1];
				int sum = 0;
				bool isWeight3 = true;

				// Weights run from the rightmost digit leftward, starting at 3 and alternating
				// with 1, so the result depends on counting from the end, not the start.
				for (int i = data.Length-1; i >= 0; i--)
				{
					int weight = isWeight3 ? 3 : 1;
					int value = (byte) data[i] - (byte) '0';

					sum += value * weight;
					isWeight3 = !isWeight3;
				}

				// A sum already divisible by 10 gives '0'; otherwise the digit tops the sum up to
				// the next multiple of 10. Example: a sum of 87 gives 10 - 7 = 3.
				if (sum % 10 == 0)
					retval[0] = '0';
				else
					retval[0] = (char) ((byte) '0' + 10 - (sum % 10));

				return retval;
			}

			return null;
		}

		/// <summary>
		/// Gets the text to be displayed.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeText()
        {
		    string checkSum = "";
		    if (displayCheckSum)
		    {
		        char[] cs = this.GetCheckSumSymbols();
		        if (cs != null)
		            checkSum = new string(cs[0], 1);
		    }
			// The "(00)" prefix appears only in the displayed text; the encoded symbols carry "00"
			// after FNC1 instead, from GetDataForChecksum.
			return "(00)"+data+ checkSum;
		}
		
		/// <summary>
		/// Gets the symbols for the barcode.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeSymbols()
        {
		    string start = displayStartStopSymbols && (startSymbol != (char) 0) ? new string(startSymbol, 1) : "";
		    string stop = displayStartStopSymbols && (stopSymbol != (char) 0) ? new string(stopSymbol, 1) : "";

		    // FNC1, "00", the data and the check digit are encoded as set C digit pairs, followed by
		    // the Code 128 check symbol over them. This indexes the result without a null check, so
		    // it relies on enableCheckSum staying true as set in Initialize.
		    return start + GetDataToEncode(GetDataForChecksum()) + base.GetCheckSumSymbols()[0] + stop;
		}

		protected internal override string GetDataForChecksum()
		{
			// Character 0xF0 is FNC1, then the "00" identifier, the data and its mod 10 check digit
			return "\u00f0" + "00" + data + GetCheckSumSymbols()[0];
		}
	}
}

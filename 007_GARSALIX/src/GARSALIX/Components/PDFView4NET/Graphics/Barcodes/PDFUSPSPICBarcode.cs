using System;
using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// Class that represents a USPS PIC Barcode.
	/// </summary>
	public class PDFUSPSPICBarcode : PDFCode128CBarcode
	{
		/// <summary>
		/// Initialization.
		/// </summary>
		public PDFUSPSPICBarcode()
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data and a particular position.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		/// <param name="left">Left position on page.</param>
		/// <param name="top">Top position on page.</param>
		public PDFUSPSPICBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor to create a barcode with a particular data.
		/// </summary>
		/// <param name="data">Data that the barcode represents.</param>
		public PDFUSPSPICBarcode(string data) : this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the Barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			allowedSymbols = "0123456789";
			// Both 21-digit and 29-digit data are accepted; GetBarcodeText relies on one of these
			// lengths for its substring groups.
			requiredLength = new int[] { 21, 29 };
			displayCheckSum = true;
			enableCheckSum = true;
		}

		/// <summary>
		/// Gets the text to be displayed.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeText()
		{
            string dataChecked = this.GetDataForChecksum().Substring(1);
            // Data beginning with "91", or shorter than 29 characters with the check digit, is
            // grouped in fours. Other data is grouped 3, 5 and then fours, which needs at least
            // 29 characters with the check digit.
            if (dataChecked.StartsWith("91") || dataChecked.Length < 29)
                return dataChecked.Substring(0, 4) + " " + dataChecked.Substring(4, 4) + " " + dataChecked.Substring(8, 4) + " " + dataChecked.Substring(12, 4) + " " + dataChecked.Substring(16, 4) + " " + dataChecked.Substring(20);
            else
                return dataChecked.Substring(0, 3) + " " + dataChecked.Substring(3, 5) + " " + dataChecked.Substring(8, 4) + " " + dataChecked.Substring(12, 4) + " " + dataChecked.Substring(16, 4) + " " + dataChecked.Substring(20, 4) + " " + dataChecked.Substring(24, 4) + " " + dataChecked.Substring(28);
		}

		/// <summary>
		/// Gets the data to be used for checksum.
		/// </summary>
		/// <returns></returns>
		protected internal override string GetDataForChecksum()
		{
			string dataChecked = data;
            // A leading "420" routing block of eight characters is left out of the check-sum
            // input, but the full data is still returned.
            if (dataChecked.StartsWith("420"))
                dataChecked = dataChecked.Substring(8);
            int sum1 = 0, sum2 = 0;
            for (int i = 0; i < dataChecked.Length; i++)
            {
                // Counting from the left, even positions get weight 3 and odd positions get weight
                // 1; 48 is '0'.
                if (i % 2 == 0)
                    sum2 += 3 * (dataChecked[i] - 48);
                else
                    sum1 += dataChecked[i] - 48;
            }
            int _checkSum = (sum1 + sum2) % 10;
            // The second modulo turns a remainder of 0 into check digit 0 instead of 10. Example:
            // a sum of 57 gives 3.
            _checkSum = (10 - _checkSum) % 10;
            return "\u00f0" + data + (char)(_checkSum + 48);
		}

		/// <summary>
		/// Gets the symbols for the barcode.
		/// </summary>
		/// <returns></returns>
		protected override string GetBarcodeSymbols()
		{
			string start = displayStartStopSymbols && (startSymbol != (char)0) ? new string(startSymbol, 1) : "";
			string stop = displayStartStopSymbols && (stopSymbol != (char)0) ? new string(stopSymbol, 1) : "";
			char[] csc = GetCheckSumSymbols();
			string d = GetDataForChecksum();
			// The returned string already starts with FNC1 and ends with the computed digit, and the
			// base check-sum symbol is appended after it.
			d = start + GetDataToEncode(d) + csc[0] + stop;
			return d;
		}
	}
}

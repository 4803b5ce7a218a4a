using System;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// SCC14 barcode. 
	/// </summary>
	public class PDFSCC14Barcode : PDFCode128CBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFSCC14Barcode():base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFSCC14Barcode(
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
		public PDFSCC14Barcode(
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
			this.allowedSymbols = "0123456789";
			// Thirteen digits plus the check digit make fourteen; in the bar symbols these follow
			// the "01" shown in front.
			this.requiredLength = new int[]{13};
			this.displayCheckSum = true;
			this.enableCheckSum = true;
		}

		/// <summary>
		/// Gets checksum digits as an array of chars.
		/// </summary>
		/// <returns>Char array containing checksum symbols</returns>
		/// <remarks>This method is overriden because SCC14 barcode uses different checksum method.</remarks>
		internal protected override char[] GetCheckSumSymbols()
		{
			if (this.enableCheckSum)
			{
				char[] checkSums = new char[1];
				int sum = 0;
				// Weight 3 goes on the rightmost digit and then the weights alternate with 1
				// moving to the left.
				bool multiplyThreeBy = true;

				for (int i = this.data.Length - 1; i >= 0 ; i--)
				{
					int factor = multiplyThreeBy ? 3 : 1;
					int value = this.data[i] - '0';
					sum += value * factor;
					multiplyThreeBy = !multiplyThreeBy;
				}
				if (sum % 10 == 0) 
					checkSums[0] = '0';
				else                
					checkSums[0] = (char)('0' + (10 - (sum % 10)));
				return checkSums;
			}
			return null;
		}

		/// <summary>
		/// Composes a human readable text for the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the text to be displayed below barcode.</returns>
		protected override string GetBarcodeText()
		{
			string checkSum = "";
			if (this.displayCheckSum)
			{
				char[] checkSums = this.GetCheckSumSymbols();
				if (checkSums != null)
					checkSum = new string(checkSums[0], 1);
			}
			// "(01)" is only a readable label; GetBarcodeSymbols encodes the same 01 without the
			// parentheses.
			return "(01)" + this.data + checkSum;
		}

		/// <summary>
		/// Composes a full string that contains the start, stop and checksum symbols and the encoded data of the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the barcode symbols.</returns>
		protected override string GetBarcodeSymbols()
		{
			string startSymbolPart = (this.startSymbol != '\0' && this.displayStartStopSymbols) ? new string(this.startSymbol, 1) : "";
			string stopSymbolPart = (this.stopSymbol != '\0' && this.displayStartStopSymbols) ? new string(this.stopSymbol, 1) : "";
			// FNC1, 01, the data and the check digit are encoded as set C digit pairs, followed
			// by the Code 128 check symbol over them; if checksums are switched off this line
			// throws.
			return startSymbolPart + this.GetDataToEncode(this.GetDataForChecksum()) + base.GetCheckSumSymbols()[0] + stopSymbolPart;
		}

		/// <summary>
		/// Gets the data that the Code 128 check symbol is computed over.
		/// </summary>
		/// <returns>FNC1, 01, the data and its check digit.</returns>
		internal protected override string GetDataForChecksum()
		{
			return "\u00f0" + "01" + this.data + this.GetCheckSumSymbols()[0];
		}
	}
}

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// FedEx Ground 96 barcode. 
	/// </summary>
	public class PDFFedExGround96Barcode : PDFCode128CBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFFedExGround96Barcode():base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode</param>
		/// <param name="left">The left coordinate for the barcode inner box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode inner box in parent object space.</param>
		public PDFFedExGround96Barcode(
			string data, 
			double left, 
			double top)
			:base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode</param>
		public PDFFedExGround96Barcode(
			string data)
			:this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode. 
		/// This method is called first in the Constructor.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.allowedSymbols = "0123456789";
			this.requiredLength = new int[]{21};
			this.displayCheckSum = true;
			this.enableCheckSum = true;
		}

		/// <summary>
		/// Composes a human readable text for the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the text to be displayed below barcode.</returns>
		protected override string GetBarcodeText()
		{
			string dataForChecksum = this.GetDataForChecksum().Substring(1);
			// The text is grouped as seven digits in parentheses, then seven digits, then the rest
			// including the check digit, so it needs at least 14 characters from the data and
			// check digit.
			return "(" + dataForChecksum.Substring(0, 7) + ") " + dataForChecksum.Substring(7, 7) + " " + dataForChecksum.Substring(14);
		}

		/// <summary>
		/// Gets the data that is encoded by the barcode for checksum calculation.
		/// </summary>
		/// <returns>
		/// A string that contains FNC1, the barcode data and its check digit.
		/// </returns>
		internal protected override string GetDataForChecksum()
		{
			// Only the fourteen characters starting at index 7 are weighted, so the first seven
			// digits never affect the check digit; a data string shorter than 21 characters throws
			// here.
			string barcodeData = this.data.Substring(7, 14);
			int sum1 = 0;
			int sum3 = 0;
			for (int i = 0; i < barcodeData.Length; i++)
			{
				// Even positions in the substring get weight 1 and odd positions weight 3, counted
				// from its left end.
				if (i % 2 == 0)
					sum1 += barcodeData[i] - '0';
				else
					sum3 += (barcodeData[i] - '0') * 3;
			}
			int checksum = (sum1 + sum3) % 10;
			// The outer modulo maps a remainder of 0 to check digit 0 instead of 10; for example a
			// weighted sum of 47 gives (10 - 7) % 10 = 3.
			checksum = (10 - checksum) % 10;
			return "\u00f0" + this.data + (char) (checksum + '0');
		}

		/// <summary>
		/// Composes a full string that contains the start, stop and checksum symbols and the encoded data of the barcode.
		/// </summary>
		/// <returns>
		/// Returns a string that represents the barcode symbols.
		/// </returns>
		protected override string GetBarcodeSymbols()
		{
			string startSymbolPart = (this.startSymbol != '\0' && this.displayStartStopSymbols) ? new string(this.startSymbol, 1) : "";
			// The FNC1 function character, first in GetDataForChecksum, goes right after the start
			// symbol and before the data.
			string dataSymbolPart = this.GetDataToEncode(this.GetDataForChecksum());
			string stopSymbolPart = (this.stopSymbol != '\0' && this.displayStartStopSymbols) ? new string(this.stopSymbol, 1) : "";
			char[] checkSumSymbols = this.GetCheckSumSymbols();
			// Only the first checksum symbol is used; if the base class returns null or an empty
			// array when checksums are off, this line throws.
			string checkSumSymbolPart = new string(checkSumSymbols[0], 1);

			string data = startSymbolPart + dataSymbolPart + checkSumSymbolPart + stopSymbolPart;
			return data;
		}
	}
}

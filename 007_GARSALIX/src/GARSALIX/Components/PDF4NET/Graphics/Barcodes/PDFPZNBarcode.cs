using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// PZN barcode
	/// </summary>
	/// <remarks>
	/// PZN barcodes (Pharmazentralnummer) are used in Germany to identify pharmaceutical articles.
	/// </remarks>
	public class PDFPZNBarcode : PDFCode39Barcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFPZNBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFPZNBarcode(
			string data, 
			double left, 
			double top):
			this()
		{
			// This constructor chains to this() instead of the base data constructor, so
			// Initialize has already run before Data is set.
			this.Data = data;
			this.left = left;
			this.top = top;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFPZNBarcode(
			string data):
			this(data, 0d, 0d)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.allowedSymbols = "0123456789";
			// Six digits are accepted; the check digit is added on top of them.
			this.requiredLength = new int[] {6};
			this.displayCheckSum = true;
		}

		/// <summary>
		/// This method calculates checksum value for PZN barcodes.
		/// </summary>
		/// <returns>Returns the checksum symbols, or null if no valid checksum exists.</returns>
		/// <remarks>
		/// PZN barcodes use different checksum method so this method has to be overriden.
		/// </remarks>
		internal protected override char[] GetCheckSumSymbols()
		{
			int checkSum = 0;
			int weightFactor = 2;
			// The weights start at 2 on the first encoded character and go up by one for each
			// character after it.
			string transformedData = GetDataToEncode(this.data);
			for (int i = 0; i < transformedData.Length; i++)
			{
				BarcodeSymbol smbl = (BarcodeSymbol)this.barcodeSymbols[transformedData[i]];
				checkSum += smbl.CheckValue * weightFactor;
				weightFactor++;
			}
			// Transform value to be in the [0 - 10] range 
			checkSum = checkSum % 11;
			// A remainder of 10 has no check digit, so null is returned and the text shows no
			// check digit.
			if (checkSum != 10)
			{
				char smbl = GetSymbolByValue(checkSum);
				if (smbl != '\0')
				{
					char[] smbls = new char[] {smbl};
					return smbls;
				}
			}
			// This also returns null when no symbol matches the value.
			return null;
		}

		/// <summary>
		/// Composes a full string that contains the start, stop and checksum symbols and the encoded data of the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the barcode symbols.</returns>
		protected override string GetBarcodeSymbols()
		{
			string barCode = base.GetBarcodeSymbols();
			// A '-' is inserted right after the first character, which is the start symbol when
			// start and stop symbols are shown.
			barCode = barCode.Insert(1, "-");
			return barCode;
		}

		/// <summary>
		/// Composes a human readable text for the barcode.
		/// </summary>
		/// <returns>Returns a string that represents the text to be displayed below barcode.</returns>
		protected override string GetBarcodeText()
		{
			char check = '\0';
			if (this.displayCheckSum)
			{
				char[] checkSums = this.GetCheckSumSymbols();
				if (checkSums != null)
					check = checkSums[0];
			}
			// The printed text always starts with "PZN-" no matter what symbols are encoded.
			return "PZN-" + this.data + (check != '\0' ? check.ToString() : "");
		}
	}
}

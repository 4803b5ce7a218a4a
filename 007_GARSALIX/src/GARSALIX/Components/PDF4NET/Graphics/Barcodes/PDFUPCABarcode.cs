/*
 * Draws UPC-A barcodes on top of the EAN base, from eleven digits plus a computed check digit.
 * GetBarcodeText appends the check digit to the data, and GetBarcodeSymbols puts a leading zero
 * before that text, so the twelve digits go to GetDataToEncode as thirteen.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	public class PDFUPCABarcode : PDFEANBarcode
	{
		public PDFUPCABarcode() : base()
		{
		}

		public PDFUPCABarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		public PDFUPCABarcode(string data) : this(data, 0, 0)
		{
		}

		protected override void Initialize() 
		{
			base.Initialize();

			separateCheckDigit=true;
			splitData = true;
			requiredLength = new int[1]{11};

			groupEncodeCount = 6;
			groupDisplayCount = 5;
		}



		protected override string GetBarcodeText() 
		{
			char[] checkSum = null;
			string checkSumText = "";

			if(enableCheckSum) 
			{
				// checkSum[0] is read without a null check, so this relies on GetCheckSumSymbols
				// returning an array whenever enableCheckSum is true.
				checkSum = GetCheckSumSymbols();
				checkSumText = ""+ checkSum[0];
			}
			
			return data+checkSumText;
		}

		protected override string GetBarcodeSymbols() 
		{
			string startString =  (startSymbol > 0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "";
			string stopString =   (stopSymbol > 0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "";

			string barText = GetBarcodeText();

			// UPCA barcodes are encoded with the European artile numering
			string data = "0" + barText;

			return startString + GetDataToEncode(data) + stopString;
		}
	}
}

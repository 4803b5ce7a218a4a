using System;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Code 128 set C barcode for an 18-digit shipping container code: 17 data digits plus a mod 10
	/// check digit, shown with the "(00)" application identifier.
	/// </summary>
	public class PDFSSCC18Barcode : PDFCode128CBarcode
	{
		public PDFSSCC18Barcode() : base()
		{
		}

		public PDFSSCC18Barcode(string data, double left, double top) : base(data, left, top)
		{
		}

		public PDFSSCC18Barcode(string data) : this(data, 0, 0)
		{
		}

		protected override void Initialize() 
		{
			base.Initialize ();

			allowedSymbols = "0123456789";
			// Exactly 17 digits are accepted; the check digit is appended, giving 18.
			requiredLength = new int[] {17};
			displayCheckSum = true;
			enableCheckSum = true;
		}

		protected internal override char[] GetCheckSumSymbols() 
		{
			if (enableCheckSum) 
			{
				char[] checksums = new char[1];
				
				// the check digit is calculated using the MOD 10 algorithm
				// Beginning immediately to the left of the check digit,
				// Every other digit is multiplied by 3. The products of each addition digit are added together.
					
				// iterate over the values from right to left
				// start at the end and count backwards to 0
				int sum=0;
				// The rightmost data digit is weighted 3, then weights alternate 3,1,3,...
				// leftwards.
				bool multiplyByThree = true;
				// Example for 00000000000000001: sum 3, 3 % 10 = 3, so the check digit is 10 - 3 =
				// 7.
				for (int i=data.Length-1; i>=0; i--) 
				{
					int multiple = multiplyByThree ? 3 : 1;
					int digit = data[i] - '0';
					sum += digit * multiple;

					multiplyByThree = ! multiplyByThree;
				}

				// reminder == 0 then the chekcsum is 0
				//           != 0 then the checksum  = 10 - reminder
				if (sum % 10 == 0)
					checksums[0] = '0';
				else
					checksums[0] = (char) ('0' + (10 - sum % 10));
					
				return checksums;
			}
			return null;
		}

		protected override string GetBarcodeText() 
		{
			string checksumText = "";
			// if the checksum is displayed then add it to the text
			if (displayCheckSum) 
			{
				char[] checkSums = GetCheckSumSymbols();
				if (checkSums != null)
					checksumText = new string(checkSums[0], 1);
			}

			// The "(00)" prefix appears only in the text; the bars encode "00" separately in
			// GetDataForChecksum.
			return "(00)" + data + checksumText;
		}

		protected override string GetBarcodeSymbols() 
		{
			string startString =  (startSymbol > 0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "";
			string stopString =   (stopSymbol > 0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "";

			// The FNC1, "00" identifier, data and check digit are encoded as set C digit pairs,
			// followed by the Code 128 check symbol over them. Indexed without a null check, so
			// this relies on enableCheckSum staying true as Initialize sets it.
			string barcodeDataSymbols = startString + GetDataToEncode(GetDataForChecksum()) + base.GetCheckSumSymbols()[0] + stopString ;

			return barcodeDataSymbols;
		}

		protected internal override string GetDataForChecksum()
		{
			// FNC1, the "00" identifier, the data and its mod 10 check digit
			return "\u00f0" + "00" + data + GetCheckSumSymbols()[0];
		}
	}
}

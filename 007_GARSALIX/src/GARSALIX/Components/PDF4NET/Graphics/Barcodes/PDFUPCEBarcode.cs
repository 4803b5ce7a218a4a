/*
 * Encodes UPC-E barcodes from seven digits: a number-system digit of 0 or 1, then six digits. The
 * check digit is not part of the input; ExpandToUpcA rebuilds the eleven-digit UPC-A form and the
 * check digit is computed over that. The six digits are then written as symbol codes whose parity
 * offsets come from the table Initialize builds, chosen by the check digit and the number system,
 * so Initialize must run before GetDataToEncode.
 */
using System.Text;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	public class PDFUPCEBarcode : PDFEANBarcode
	{
		private byte[][] parityOffsets;

		public PDFUPCEBarcode() : base()
		{
		}
			
		public PDFUPCEBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		public PDFUPCEBarcode(string data) : this(data, 0, 0)
		{
		}

		protected override void Initialize()
		{
			base.Initialize();
			separateCheckDigit = true;
			requiredLength = new int[] {7};
			// Six left-hand digits and no middle guard; the end guard is 010101.
			stopSymbol = (char)244;
			barcodeSymbols[stopSymbol] = new BitGrids.BarcodeSymbol(stopSymbol, 0, new byte[] {0, 1, 1, 1, 1, 1, 1});
			// Parity rows by check digit for number system 0 (E: even, the G symbols at +16; O: odd);
			// rows 10-19, for number system 1, are their inverse.
			string[] parities = { "EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE", "EOEOEO", "EOEOOE", "EOOEOE" };
			// Each row holds six offsets, 16 or 0. For example, check digit 3 with number system 0
			// uses row 3, "EEOOOE", which gives 16,16,0,0,0,16; the same check digit with number
			// system 1 uses row 13, which gives 0,0,16,16,16,0.
			parityOffsets = new byte[20][];
			for (int i = 0; i < 20; i++)
			{
				parityOffsets[i] = new byte[6];
				for (int j = 0; j < 6; j++)
					parityOffsets[i][j] = (byte)((parities[i % 10][j] == 'E') == (i < 10) ? 16 : 0);
			}
		}

		internal byte[][] ParityOffsets
		{
			get { return parityOffsets; }
		}

		protected override string GetBarcodeText() 
		{
			// expand the code to the UPC-A form
			// and calculate the check digit

			string paddedCode = ExpandToUpcA(data);
			char[] checkSum = GetCheckSumSymbols(paddedCode);
			string checkSumText =  new string( checkSum);

			return this.data + checkSumText;
		}

		protected override string GetBarcodeSymbols() 
		{
			string startString =  (startSymbol > 0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "";
			string stopString =   (stopSymbol > 0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "";

			return startString + GetDataToEncode(this.data.Substring(1)) + stopString;
		
		}

		protected override string GetDataToEncode(string originalData)
		{
			StringBuilder encodedBarcode = new StringBuilder();

			// the table to be used 
			string paddedCode = ExpandToUpcA(data);
			char[] checkSum = GetCheckSumSymbols(paddedCode);

			int lookUpHeader = checkSum[0] - '0';
			// ValidateData admits only 0 or 1 as the first digit, so any value other than '0'
			// means number system 1 and selects rows 10 to 19.
			lookUpHeader = data[0] == '0' ? lookUpHeader : lookUpHeader + 10;
			byte[] fillers = parityOffsets[lookUpHeader];

			for(int i = 0; i < originalData.Length; i++)
			{
				int adj = originalData[i]-'0';
				// Each symbol code is the digit plus its offset. For example, digit 5 at an
				// even-parity position becomes code 21, and at an odd-parity position it stays 5.
				encodedBarcode.Append((char) (adj + fillers[i]));
			}

			return encodedBarcode.ToString();
		}

		private string ExpandToUpcA(string upcECode)
		{
			string processed = "";
			// The last digit picks the expansion. For example, "0123455" ends in 5, so it expands
			// to "0" + "12345" + "0000" + "5", which is "01234500005". "0120341" ends in 1, so it
			// expands to "0" + "12" + "1" + "0000" + "034".
			if(upcECode[6] == '0' || upcECode[6] == '1' || upcECode[6] == '2')
				processed = upcECode.Substring(1,2) + upcECode.Substring(6,1) + "0000" + upcECode.Substring(3, 3);
			
			if(upcECode[6] == '3')
				processed = upcECode.Substring(1,3) + "00000" + upcECode.Substring(4, 2);

			if(upcECode[6] == '4')
				processed = upcECode.Substring(1,4) + "00000" + upcECode.Substring(5, 1);

			if(upcECode[6] == '5' || upcECode[6] == '6' || upcECode[6] == '7' || upcECode[6] == '8' || upcECode[6] == '9')
				processed = upcECode.Substring(1,5) + "0000" + upcECode.Substring (6,1);

			// The number-system digit stays in front, so the result always has eleven digits for a
			// seven-digit input.
			return upcECode.Substring(0, 1) + processed;
		}
		
        
		protected internal override bool ValidateData(string rawData)
		{
			bool res = base.ValidateData (rawData);
			// The first-digit check runs only after the base validation passes, so rawData[0] is
			// read only for data that the base has accepted.
			if(res 
				&& (rawData[0] !='0' && rawData[0] != '1'))
				res = false;

			return res;
		}
		

	}
}

/*
 * Builds a Code 128 set C barcode from 21 or 29 digits with an added mod 10 check digit.
 * GetDataForChecksum does the central work: it computes the digit and returns FNC1 followed by the
 * data and the digit. GetBarcodeText removes the FNC1 and groups the digits with spaces.
 * GetBarcodeSymbols encodes the same string between optional start and stop symbols and adds the
 * inherited Code 128 checksum symbol.
 */
using System;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	public class PDFUSPSPICBarcode : PDFCode128CBarcode
	{
		public PDFUSPSPICBarcode() : base()
		{
		}

		public PDFUSPSPICBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		public PDFUSPSPICBarcode(string data) : this(data, 0, 0)
		{
		}

		protected override void Initialize() 
		{
			base.Initialize ();

			allowedSymbols = "0123456789";
			requiredLength = new int[]{21, 29};
			displayCheckSum = true;
			enableCheckSum = true;
		}

		protected override string GetBarcodeText() 
		{
			// Substring(1) removes the leading FNC1, so only digits are grouped: 22 of them for
			// 21-digit data, or 30 for 29-digit data.
			string data = GetDataForChecksum().Substring(1);

			// A "91" prefix or 22 characters means grouping 4-4-4-4-4-rest; otherwise 30 characters
			// grouped 3-5-4-4-4-4-4-rest.
			if (data.StartsWith("91") || data.Length == 22)
			{
				return data.Substring(0, 4) + " " +
					data.Substring(4, 4) + " " +
					data.Substring(8, 4) + " " +
					data.Substring(12, 4) + " " +
					data.Substring(16, 4) + " " +
					data.Substring(20);
			}
			else
			{
				return data.Substring(0, 3) + " " +
					data.Substring(3, 5) + " " +
					data.Substring(8, 4) + " " +
					data.Substring(12, 4) + " " +
					data.Substring(16, 4) + " " +
					data.Substring(20, 4) + " " +
					data.Substring(24, 4) + " " +
					data.Substring(28);
			}
		}

		protected internal override string GetDataForChecksum()
		{
			string localData = data;
			if (localData.StartsWith("420"))
			{
				// With a "420" prefix, the first eight characters are left out of the sum, but the
				// returned string still carries the full data.
				localData = localData.Substring(8);
			}

			int sum1 = 0;
			int sum2 = 0;
			for (int i=0; i<localData.Length; i++)
			{
				// Weights count from the left: even indices are multiplied by 3 and odd ones by 1.
				// For example, "12" gives 3 + 2 = 5.
				if (i % 2 == 0)
				{
					sum2 += 3 * (localData[i] - '0');
				}
				else
				{
					sum1 += (localData[i] - '0');
				}
			}

			int checksum = (sum1 + sum2) % 10;
			// The second % 10 maps a remainder of 0 to a check digit of 0. A sum of 5 gives 5, and
			// a sum of 20 gives 0.
			checksum = (10 - checksum) % 10;

			return "\u00f0" + data + (char)(checksum+'0');
		}

		protected override string GetBarcodeSymbols() 
		{
			string startString =  (startSymbol > 0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "";
			string stopString =   (stopSymbol > 0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "";

			char[] csString = GetCheckSumSymbols();

			string toEncode = GetDataForChecksum();
			// FNC1 and the check digit are already in toEncode; csString[0] is a separate Code 128
			// checksum symbol.
			toEncode = startString + GetDataToEncode(toEncode) + csString[0] + stopString;

			return toEncode;
		}
	}
}

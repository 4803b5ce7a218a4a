using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Barcode in Code 128C format. It encodes numeric data as pairs of digits.
	/// </summary>
	public class PDFCode128CBarcode : PDFCode128Barcode
	{
		/// <summary>
		/// These two keys are registered in Initialize with check values 101 and 100. Both lie
		/// above 99, so they cannot collide with the digit-pair keys 0 to 99.
		/// </summary>
		internal const char CodeASymbol = 'ú';
		internal const char CodeBSymbol = 'û';

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCode128CBarcode"/> class.
		/// </summary>
		public PDFCode128CBarcode()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCode128CBarcode"/> class.
		/// </summary>
		/// <param name="data">Data which will be encoded.</param>
		/// <param name="left">Left coordinate of the barcode</param>
		/// <param name="top">Coordinate of the barcode.</param>
		public PDFCode128CBarcode(string data, double left, double top)
			:
			base(data, left, top)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCode128CBarcode"/> class.
		/// </summary>
		/// <param name="data">Data which will be encoded.</param>
		public PDFCode128CBarcode(string data)
			:
			this(data, 0, 0)
		{ }

		/// <summary>
		/// Initialization for code 128 barcode symbols.
		/// </summary>
		protected override void Initialize()
		{
			// This runs first, so the start symbol, the allowed characters and the table entries
			// set below take the place of any the base assigned.
			base.Initialize();

			// This is the key of the entry registered below with check value 105, and
			// GetCheckSumSymbols uses that value as its starting total.
			startSymbol = '\u00fe';
			allowedSymbols = "0123456789\u00f0";

			// Entries 0 to 99 are keyed by the char whose code equals the pair's number, which is
			// exactly what GetDataToEncode emits. Each check value equals that number, so
			// GetCheckSumSymbols can find a pair by casting its parsed value to char.
			barcodeSymbols[(char)0] = new BitGrids.BarcodeSymbol((char)0, 0,
				new byte[] { 2, 1, 2, 2, 2, 2 });
			barcodeSymbols[(char)1] = new BitGrids.BarcodeSymbol((char)1, 1,
				new byte[] { 2, 2, 2, 1, 2, 2 });
			barcodeSymbols[(char)2] = new BitGrids.BarcodeSymbol((char)2, 2,
				new byte[] { 2, 2, 2, 2, 2, 1 });
			barcodeSymbols[(char)3] = new BitGrids.BarcodeSymbol((char)3, 3,
				new byte[] { 1, 2, 1, 2, 2, 3 });
			barcodeSymbols[(char)4] = new BitGrids.BarcodeSymbol((char)4, 4,
				new byte[] { 1, 2, 1, 3, 2, 2 });
			barcodeSymbols[(char)5] = new BitGrids.BarcodeSymbol((char)5, 5,
				new byte[] { 1, 3, 1, 2, 2, 2 });
			barcodeSymbols[(char)6] = new BitGrids.BarcodeSymbol((char)6, 6,
				new byte[] { 1, 2, 2, 2, 1, 3 });
			barcodeSymbols[(char)7] = new BitGrids.BarcodeSymbol((char)7, 7,
				new byte[] { 1, 2, 2, 3, 1, 2 });
			barcodeSymbols[(char)8] = new BitGrids.BarcodeSymbol((char)8, 8,
				new byte[] { 1, 3, 2, 2, 1, 2 });
			barcodeSymbols[(char)9] = new BitGrids.BarcodeSymbol((char)9, 9,
				new byte[] { 2, 2, 1, 2, 1, 3 });
			barcodeSymbols[(char)10] = new BitGrids.BarcodeSymbol((char)10, 10,
				new byte[] { 2, 2, 1, 3, 1, 2 });
			barcodeSymbols[(char)11] = new BitGrids.BarcodeSymbol((char)11, 11,
				new byte[] { 2, 3, 1, 2, 1, 2 });
			barcodeSymbols[(char)12] = new BitGrids.BarcodeSymbol((char)12, 12,
				new byte[] { 1, 1, 2, 2, 3, 2 });
			barcodeSymbols[(char)13] = new BitGrids.BarcodeSymbol((char)13, 13,
				new byte[] { 1, 2, 2, 1, 3, 2 });
			barcodeSymbols[(char)14] = new BitGrids.BarcodeSymbol((char)14, 14,
				new byte[] { 1, 2, 2, 2, 3, 1 });
			barcodeSymbols[(char)15] = new BitGrids.BarcodeSymbol((char)15, 15,
				new byte[] { 1, 1, 3, 2, 2, 2 });
			barcodeSymbols[(char)16] = new BitGrids.BarcodeSymbol((char)16, 16,
				new byte[] { 1, 2, 3, 1, 2, 2 });
			barcodeSymbols[(char)17] = new BitGrids.BarcodeSymbol((char)17, 17,
				new byte[] { 1, 2, 3, 2, 2, 1 });
			barcodeSymbols[(char)18] = new BitGrids.BarcodeSymbol((char)18, 18,
				new byte[] { 2, 2, 3, 2, 1, 1 });
			barcodeSymbols[(char)19] = new BitGrids.BarcodeSymbol((char)19, 19,
				new byte[] { 2, 2, 1, 1, 3, 2 });
			barcodeSymbols[(char)20] = new BitGrids.BarcodeSymbol((char)20, 20,
				new byte[] { 2, 2, 1, 2, 3, 1 });
			barcodeSymbols[(char)21] = new BitGrids.BarcodeSymbol((char)21, 21,
				new byte[] { 2, 1, 3, 2, 1, 2 });
			barcodeSymbols[(char)22] = new BitGrids.BarcodeSymbol((char)22, 22,
				new byte[] { 2, 2, 3, 1, 1, 2 });
			barcodeSymbols[(char)23] = new BitGrids.BarcodeSymbol((char)23, 23,
				new byte[] { 3, 1, 2, 1, 3, 1 });
			barcodeSymbols[(char)24] = new BitGrids.BarcodeSymbol((char)24, 24,
				new byte[] { 3, 1, 1, 2, 2, 2 });
			barcodeSymbols[(char)25] = new BitGrids.BarcodeSymbol((char)25, 25,
				new byte[] { 3, 2, 1, 1, 2, 2 });
			barcodeSymbols[(char)26] = new BitGrids.BarcodeSymbol((char)26, 26,
				new byte[] { 3, 2, 1, 2, 2, 1 });
			barcodeSymbols[(char)27] = new BitGrids.BarcodeSymbol((char)27, 27,
				new byte[] { 3, 1, 2, 2, 1, 2 });
			barcodeSymbols[(char)28] = new BitGrids.BarcodeSymbol((char)28, 28,
				new byte[] { 3, 2, 2, 1, 1, 2 });
			barcodeSymbols[(char)29] = new BitGrids.BarcodeSymbol((char)29, 29,
				new byte[] { 3, 2, 2, 2, 1, 1 });
			barcodeSymbols[(char)30] = new BitGrids.BarcodeSymbol((char)30, 30,
				new byte[] { 2, 1, 2, 1, 2, 3 });
			barcodeSymbols[(char)31] = new BitGrids.BarcodeSymbol((char)31, 31,
				new byte[] { 2, 1, 2, 3, 2, 1 });
			barcodeSymbols[(char)32] = new BitGrids.BarcodeSymbol((char)32, 32,
				new byte[] { 2, 3, 2, 1, 2, 1 });
			barcodeSymbols[(char)33] = new BitGrids.BarcodeSymbol((char)33, 33,
				new byte[] { 1, 1, 1, 3, 2, 3 });
			barcodeSymbols[(char)34] = new BitGrids.BarcodeSymbol((char)34, 34,
				new byte[] { 1, 3, 1, 1, 2, 3 });
			barcodeSymbols[(char)35] = new BitGrids.BarcodeSymbol((char)35, 35,
				new byte[] { 1, 3, 1, 3, 2, 1 });
			barcodeSymbols[(char)36] = new BitGrids.BarcodeSymbol((char)36, 36,
				new byte[] { 1, 1, 2, 3, 1, 3 });
			barcodeSymbols[(char)37] = new BitGrids.BarcodeSymbol((char)37, 37,
				new byte[] { 1, 3, 2, 1, 1, 3 });
			barcodeSymbols[(char)38] = new BitGrids.BarcodeSymbol((char)38, 38,
				new byte[] { 1, 3, 2, 3, 1, 1 });
			barcodeSymbols[(char)39] = new BitGrids.BarcodeSymbol((char)39, 39,
				new byte[] { 2, 1, 1, 3, 1, 3 });
			barcodeSymbols[(char)40] = new BitGrids.BarcodeSymbol((char)40, 40,
				new byte[] { 2, 3, 1, 1, 1, 3 });
			barcodeSymbols[(char)41] = new BitGrids.BarcodeSymbol((char)41, 41,
				new byte[] { 2, 3, 1, 3, 1, 1 });
			barcodeSymbols[(char)42] = new BitGrids.BarcodeSymbol((char)42, 42,
				new byte[] { 1, 1, 2, 1, 3, 3 });
			barcodeSymbols[(char)43] = new BitGrids.BarcodeSymbol((char)43, 43,
				new byte[] { 1, 1, 2, 3, 3, 1 });
			barcodeSymbols[(char)44] = new BitGrids.BarcodeSymbol((char)44, 44,
				new byte[] { 1, 3, 2, 1, 3, 1 });
			barcodeSymbols[(char)45] = new BitGrids.BarcodeSymbol((char)45, 45,
				new byte[] { 1, 1, 3, 1, 2, 3 });
			barcodeSymbols[(char)46] = new BitGrids.BarcodeSymbol((char)46, 46,
				new byte[] { 1, 1, 3, 3, 2, 1 });
			barcodeSymbols[(char)47] = new BitGrids.BarcodeSymbol((char)47, 47,
				new byte[] { 1, 3, 3, 1, 2, 1 });
			barcodeSymbols[(char)48] = new BitGrids.BarcodeSymbol((char)48, 48,
				new byte[] { 3, 1, 3, 1, 2, 1 });
			barcodeSymbols[(char)49] = new BitGrids.BarcodeSymbol((char)49, 49,
				new byte[] { 2, 1, 1, 3, 3, 1 });
			barcodeSymbols[(char)50] = new BitGrids.BarcodeSymbol((char)50, 50,
				new byte[] { 2, 3, 1, 1, 3, 1 });
			barcodeSymbols[(char)51] = new BitGrids.BarcodeSymbol((char)51, 51,
				new byte[] { 2, 1, 3, 1, 1, 3 });
			barcodeSymbols[(char)52] = new BitGrids.BarcodeSymbol((char)52, 52,
				new byte[] { 2, 1, 3, 3, 1, 1 });
			barcodeSymbols[(char)53] = new BitGrids.BarcodeSymbol((char)53, 53,
				new byte[] { 2, 1, 3, 1, 3, 1 });
			barcodeSymbols[(char)54] = new BitGrids.BarcodeSymbol((char)54, 54,
				new byte[] { 3, 1, 1, 1, 2, 3 });
			barcodeSymbols[(char)55] = new BitGrids.BarcodeSymbol((char)55, 55,
				new byte[] { 3, 1, 1, 3, 2, 1 });
			barcodeSymbols[(char)56] = new BitGrids.BarcodeSymbol((char)56, 56,
				new byte[] { 3, 3, 1, 1, 2, 1 });
			barcodeSymbols[(char)57] = new BitGrids.BarcodeSymbol((char)57, 57,
				new byte[] { 3, 1, 2, 1, 1, 3 });
			barcodeSymbols[(char)58] = new BitGrids.BarcodeSymbol((char)58, 58,
				new byte[] { 3, 1, 2, 3, 1, 1 });
			barcodeSymbols[(char)59] = new BitGrids.BarcodeSymbol((char)59, 59,
				new byte[] { 3, 3, 2, 1, 1, 1 });
			barcodeSymbols[(char)60] = new BitGrids.BarcodeSymbol((char)60, 60,
				new byte[] { 3, 1, 4, 1, 1, 1 });
			barcodeSymbols[(char)61] = new BitGrids.BarcodeSymbol((char)61, 61,
				new byte[] { 2, 2, 1, 4, 1, 1 });
			barcodeSymbols[(char)62] = new BitGrids.BarcodeSymbol((char)62, 62,
				new byte[] { 4, 3, 1, 1, 1, 1 });
			barcodeSymbols[(char)63] = new BitGrids.BarcodeSymbol((char)63, 63,
				new byte[] { 1, 1, 1, 2, 2, 4 });
			barcodeSymbols[(char)64] = new BitGrids.BarcodeSymbol((char)64, 64,
				new byte[] { 1, 1, 1, 4, 2, 2 });
			barcodeSymbols[(char)65] = new BitGrids.BarcodeSymbol((char)65, 65,
				new byte[] { 1, 2, 1, 1, 2, 4 });
			barcodeSymbols[(char)66] = new BitGrids.BarcodeSymbol((char)66, 66,
				new byte[] { 1, 2, 1, 4, 2, 1 });
			barcodeSymbols[(char)67] = new BitGrids.BarcodeSymbol((char)67, 67,
				new byte[] { 1, 4, 1, 1, 2, 2 });
			barcodeSymbols[(char)68] = new BitGrids.BarcodeSymbol((char)68, 68,
				new byte[] { 1, 4, 1, 2, 2, 1 });
			barcodeSymbols[(char)69] = new BitGrids.BarcodeSymbol((char)69, 69,
				new byte[] { 1, 1, 2, 2, 1, 4 });
			barcodeSymbols[(char)70] = new BitGrids.BarcodeSymbol((char)70, 70,
				new byte[] { 1, 1, 2, 4, 1, 2 });
			barcodeSymbols[(char)71] = new BitGrids.BarcodeSymbol((char)71, 71,
				new byte[] { 1, 2, 2, 1, 1, 4 });
			barcodeSymbols[(char)72] = new BitGrids.BarcodeSymbol((char)72, 72,
				new byte[] { 1, 2, 2, 4, 1, 1 });
			barcodeSymbols[(char)73] = new BitGrids.BarcodeSymbol((char)73, 73,
				new byte[] { 1, 4, 2, 1, 1, 2 });
			barcodeSymbols[(char)74] = new BitGrids.BarcodeSymbol((char)74, 74,
				new byte[] { 1, 4, 2, 2, 1, 1 });
			barcodeSymbols[(char)75] = new BitGrids.BarcodeSymbol((char)75, 75,
				new byte[] { 2, 4, 1, 2, 1, 1 });
			barcodeSymbols[(char)76] = new BitGrids.BarcodeSymbol((char)76, 76,
				new byte[] { 2, 2, 1, 1, 1, 4 });
			barcodeSymbols[(char)77] = new BitGrids.BarcodeSymbol((char)77, 77,
				new byte[] { 4, 1, 3, 1, 1, 1 });
			barcodeSymbols[(char)78] = new BitGrids.BarcodeSymbol((char)78, 78,
				new byte[] { 2, 4, 1, 1, 1, 2 });
			barcodeSymbols[(char)79] = new BitGrids.BarcodeSymbol((char)79, 79,
				new byte[] { 1, 3, 4, 1, 1, 1 });
			barcodeSymbols[(char)80] = new BitGrids.BarcodeSymbol((char)80, 80,
				new byte[] { 1, 1, 1, 2, 4, 2 });
			barcodeSymbols[(char)81] = new BitGrids.BarcodeSymbol((char)81, 81,
				new byte[] { 1, 2, 1, 1, 4, 2 });
			barcodeSymbols[(char)82] = new BitGrids.BarcodeSymbol((char)82, 82,
				new byte[] { 1, 2, 1, 2, 4, 1 });
			barcodeSymbols[(char)83] = new BitGrids.BarcodeSymbol((char)83, 83,
				new byte[] { 1, 1, 4, 2, 1, 2 });
			barcodeSymbols[(char)84] = new BitGrids.BarcodeSymbol((char)84, 84,
				new byte[] { 1, 2, 4, 1, 1, 2 });
			barcodeSymbols[(char)85] = new BitGrids.BarcodeSymbol((char)85, 85,
				new byte[] { 1, 2, 4, 2, 1, 1 });
			barcodeSymbols[(char)86] = new BitGrids.BarcodeSymbol((char)86, 86,
				new byte[] { 4, 1, 1, 2, 1, 2 });
			barcodeSymbols[(char)87] = new BitGrids.BarcodeSymbol((char)87, 87,
				new byte[] { 4, 2, 1, 1, 1, 2 });
			barcodeSymbols[(char)88] = new BitGrids.BarcodeSymbol((char)88, 88,
				new byte[] { 4, 2, 1, 2, 1, 1 });
			barcodeSymbols[(char)89] = new BitGrids.BarcodeSymbol((char)89, 89,
				new byte[] { 2, 1, 2, 1, 4, 1 });
			barcodeSymbols[(char)90] = new BitGrids.BarcodeSymbol((char)90, 90,
				new byte[] { 2, 1, 4, 1, 2, 1 });
			barcodeSymbols[(char)91] = new BitGrids.BarcodeSymbol((char)91, 91,
				new byte[] { 4, 1, 2, 1, 2, 1 });
			barcodeSymbols[(char)92] = new BitGrids.BarcodeSymbol((char)92, 92,
				new byte[] { 1, 1, 1, 1, 4, 3 });
			barcodeSymbols[(char)93] = new BitGrids.BarcodeSymbol((char)93, 93,
				new byte[] { 1, 1, 1, 3, 4, 1 });
			barcodeSymbols[(char)94] = new BitGrids.BarcodeSymbol((char)94, 94,
				new byte[] { 1, 3, 1, 1, 4, 1 });
			barcodeSymbols[(char)95] = new BitGrids.BarcodeSymbol((char)95, 95,
				new byte[] { 1, 1, 4, 1, 1, 3 });
			barcodeSymbols[(char)96] = new BitGrids.BarcodeSymbol((char)96, 96,
				new byte[] { 1, 1, 4, 3, 1, 1 });
			barcodeSymbols[(char)97] = new BitGrids.BarcodeSymbol((char)97, 97,
				new byte[] { 4, 1, 1, 1, 1, 3 });
			barcodeSymbols[(char)98] = new BitGrids.BarcodeSymbol((char)98, 98,
				new byte[] { 4, 1, 1, 3, 1, 1 });
			barcodeSymbols[(char)99] = new BitGrids.BarcodeSymbol((char)99, 99,
				new byte[] { 1, 1, 3, 1, 4, 1 });
			barcodeSymbols['\u00f0'] = new BitGrids.BarcodeSymbol('\u00f0', 102,
				new byte[] { 4, 1, 1, 1, 3, 1 });
			barcodeSymbols[CodeASymbol] = new BitGrids.BarcodeSymbol(CodeASymbol, 101,
				new byte[] { 3, 1, 1, 1, 4, 1 });
			barcodeSymbols[CodeBSymbol] = new BitGrids.BarcodeSymbol(CodeBSymbol, 100,
				new byte[] { 1, 1, 4, 1, 3, 1 });
			barcodeSymbols['\u00fe'] = new BitGrids.BarcodeSymbol('\u00fe', 105,
				new byte[] { 2, 1, 1, 2, 3, 2 });
			// This entry is registered with check value -1 and seven widths instead of six, and no
			// checksum step in this class looks it up.
			barcodeSymbols['\u00ff'] = new BitGrids.BarcodeSymbol('\u00ff', -1,
				new byte[] { 2, 3, 3, 1, 1, 1, 2 });
		}

		/// <summary>
		/// Gets the check sum symbols.
		/// </summary>
		protected internal override char[] GetCheckSumSymbols()
		{
			if (enableCheckSum)
			{
				// The total starts at the start symbol's check value, which is added without a
				// weight.
				BitGrids.BarcodeSymbol dok = (BitGrids.BarcodeSymbol)barcodeSymbols[startSymbol];
				int total = dok.CheckValue;

				// The data comes through the virtual GetDataForChecksum, so a derived class can
				// checksum other text. The split below must stay identical to the one in
				// GetDataToEncode.
				string dataToEncode = GetDataForChecksum();

				System.Collections.Generic.List<int> indexes = new System.Collections.Generic.List<int>();
				// This collects each separator position in increasing order.
				int i = dataToEncode.IndexOf('\u00f0');
				while (i != -1)
				{
					indexes.Add(i);
					i = dataToEncode.IndexOf('\u00f0', i + 1);
				}
				string[] chars = null;
				if (indexes.Count == 0)
					chars = new string[] { dataToEncode };
				else
				{
					indexes.Insert(0, -1);
					indexes.Add(dataToEncode.Length);

					System.Collections.Generic.List<string> listChars
						= new System.Collections.Generic.List<string>();
					for (i = 1; i < indexes.Count; i++)
					{
						// A run starts one past the left separator and its length is the gap minus
						// one. A gap of 1, from adjacent separators or a separator at either end,
						// yields an empty run, which is dropped while the separator itself is
						// kept.
						int len = indexes[i] - indexes[i - 1];
						if (len > 0)
							len--;
						string item = dataToEncode.Substring(indexes[i - 1] + 1, len);
						if (item != "")
							listChars.Add(item);

						// A separator is added after every run except the last, so the output
						// holds as many separators as the input.
						if (i < indexes.Count - 1)
							listChars.Add("\u00f0");
					}

					chars = listChars.ToArray();
				}

				// Odd runs get a leading zero so they split into whole pairs; for example, "345"
				// becomes "0345", which gives pairs 03 and 45.
				for (int j = 0; j < chars.Length; j++)
					if (chars[j].Length % 2 == 1 && chars[j] != "\u00f0")
						chars[j] = "0" + chars[j];

				// Weights start at 1 and rise by one for each emitted symbol, separators included.
				// Example: "12345" pads to pairs 01, 23 and 45, so total = 105 + 1·1 + 23·2 + 45·3
				// = 287.
				int value = 1;
				for (int j = 0; j < chars.Length; j++)
				{
					dataToEncode = chars[j];
					if (dataToEncode == "\u00f0")
					{
						dok = (BitGrids.BarcodeSymbol)barcodeSymbols['\u00f0'];
						total += dok.CheckValue * value;
						value++;
					}
					else
						for (int k = 0; k < dataToEncode.Length; k += 2)
						{
							// A pair that int.Parse cannot read, such as one holding a letter,
							// throws FormatException here.
							string symbolString = dataToEncode.Substring(k, 2);

							// Convert a value according to symbol.
							int symbolValue = int.Parse(symbolString);

							// Convert a value to a symbol.
							dok = (BitGrids.BarcodeSymbol)barcodeSymbols[(char)symbolValue];
							// The weight still advances when the lookup gives null, so positions
							// stay aligned with the symbols GetDataToEncode produces.
							if (dok != null)
								total += dok.CheckValue * value;
							value++;
						}
				}
				// In the "12345" example, 287 % 103 = 81. With empty data no pair is added, so the
				// total is just 105 and the remainder is 2.
				total %= 103;

				// GetSymbolByValue turns the 0 to 102 remainder into the character returned as the
				// single check symbol.
				char sw = GetSymbolByValue(total);

				return new char[] { sw };
			}

			// With the checksum disabled the result is null rather than an empty array, so callers
			// must test for it.
			return null;
		}

		/// <summary>
		/// Gets the data for checksum.
		/// </summary>
		protected internal virtual string GetDataForChecksum()
		{
			// This returns the raw input, which the checksum split parses as digit text, not the
			// chars produced by GetDataToEncode.
			return this.data;
		}

		/// <summary>
		/// Gets the data to encode.
		/// </summary>
		/// <param name="originalData">The original data.</param>
		protected override string GetDataToEncode(string originalData)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			string data = originalData;

			System.Collections.Generic.List<int> indexes = new System.Collections.Generic.List<int>();
			int i = data.IndexOf('\u00f0');
			while (i != -1)
			{
				indexes.Add(i);
				i = data.IndexOf('\u00f0', i + 1);
			}
			string[] chars = null;
			// An empty string has no separators, so it becomes one empty run that produces no
			// symbols and an empty result.
			if (indexes.Count == 0)
				chars = new string[] { data };
			else
			{
				indexes.Insert(0, -1);
				indexes.Add(data.Length);

				System.Collections.Generic.List<string> listChars
					= new System.Collections.Generic.List<string>();
				for (i = 1; i < indexes.Count; i++)
				{
					int len = indexes[i] - indexes[i - 1];
					if (len > 0)
						len--;
					string item = data.Substring(indexes[i - 1] + 1, len);
					if (item != "")
						listChars.Add(item);

					if (i < indexes.Count - 1)
						listChars.Add("\u00f0");
				}

				chars = listChars.ToArray();
			}

			for (int j = 0; j < chars.Length; j++)
				if (chars[j].Length % 2 == 1 && chars[j] != "\u00f0")
					chars[j] = "0" + chars[j];

			for (int j = 0; j < chars.Length; j++)
			{
				data = chars[j];
				if (data == "\u00f0")
					sb.Append('\u00f0');
				else
					for (int k = 0; k < data.Length; k += 2)
					{
						string symbolString = data.Substring(k, 2);

						// Convert a value according to symbol.
						int symbolValue = int.Parse(symbolString);

						// Convert a value to a symbol.
						sb.Append((char)symbolValue);
					}
			}

			return sb.ToString();
		}
	}
}

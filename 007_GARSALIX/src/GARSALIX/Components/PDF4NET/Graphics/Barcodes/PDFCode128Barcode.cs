/*
 * Encodes a string as a Code 128 barcode, choosing set A, B or C as it goes, inserting switch and
 * shift symbols, and adding a modulo 103 check character. GetDataToEncode builds the encoded
 * string and refills the inherited barcodeSymbols table, mapping each emitted character to a bar
 * pattern from a PDFCode128A, B or C helper's table. GetRightCharacter raises keys by 256 until
 * they are unused, so equal codes from different sets stay apart. GetDataToEncode also computes
 * the weighted sum and stores checkValueDifference, the offset from that sum to the key holding
 * the check symbol. GetCheckSumSymbols calls it first, recomputes the sum over the encoded string
 * and applies that offset.
 */
using System;
using System.Text;
using BitGrids;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// This class works with code 128 A, B and C.
	/// </summary>
	public class PDFCode128Barcode : PDFUnidimensionalBarcode
	{
		#region Protected members

		/// <summary>
		/// When true, GetCheckSumSymbols turns the sum into a key with checkValueDifference; when
		/// false it asks GetSymbolByValue for the symbol.
		/// </summary>
		protected bool isMixedBarcode;

		#endregion

		#region Private members

		/// <summary>
		/// Offset between the computed check value and the key its bars are stored under. For
		/// example, a sum of 42 with key 42 already taken is stored at 298, giving a difference of
		/// 256.
		/// </summary>
		private int checkValueDifference;

		#endregion

		#region Constructors

		/// <summary>
		/// The default instance uses mixed encoding and quiet zones of 10 on each side.
		/// </summary>
		public PDFCode128Barcode() : base()
		{
			leftQuietZone = 10.0;
			rightQuietZone = 10.0;

			isMixedBarcode = true;
		}

		/// <summary>
		/// Data is assigned through its property before the position fields are set.
		/// </summary>
		public PDFCode128Barcode(string data, double left, double top) : this()
		{
			this.Data = data;
			this.left = left;
			this.top = top;
		}

		/// <summary>
		/// Creates a PDF barcode 128 element.
		/// </summary>
		/// <param name="data">Data to be written</param>
		public PDFCode128Barcode(string data) : this(data, 0.0, 0.0)
		{
		}

		#endregion

		#region Protected functions

		/// <summary>
		/// Sets the accepted input range, the spacing and the checksum defaults used by the base
		/// barcode.
		/// </summary>
		protected override void Initialize()
		{
			// This is only a placeholder, because GetDataToEncode overwrites stopSymbol with a
			// helper's stop symbol.
			stopSymbol = (char)255;

			// Accepts codes 0x00 through 0x7F plus the five codes 0xF0 through 0xF4.
			allowedSymbols = "\x00\x01\x02\x03\x04\x05\x06\x07\x08\x09" +
							 "\x0A\x0B\x0C\x0D\x0E\x0F\x10\x11\x12\x13\x14\x15\x16\x17\x18\x19\x1A\x1B\x1C\x1D\x1E\x1F\x20\x21\x22\x23" +
							 "\x24\x25\x26\x27\x28\x29\x2A\x2B\x2C\x2D\x2E\x2F\x30\x31\x32\x33\x34\x35\x36\x37\x38\x39\x3A\x3B\x3C\x3D" +
							 "\x3E\x3F\x40\x41\x42\x43\x44\x45\x46\x47\x48\x49\x4A\x4B\x4C\x4D\x4E\x4F\x50\x51\x52\x53\x54\x55\x56\x57" +
							 "\x58\x59\x5A\x5B\x5C\x5D\x5E\x5F\x60\x61\x62\x63\x64\x65\x66\x67\x68\x69\x6A\x6B\x6C\x6D\x6E\x6F\x70\x71" +
							 "\x72\x73\x74\x75\x76\x77\x78\x79\x7A\x7B\x7C\x7D\x7E\x7F" +
							 "\xF0\xF1\xF2\xF3\xF4";

			intercharacterGapSize = 0.0;

			// The check character is encoded into the bars, but it is not shown in the
			// human-readable text.
			enableCheckSum = true;
			displayCheckSum = false;
		}

		/// <summary>
		/// Returns the check sum chars
		/// </summary>
		protected internal override char[] GetCheckSumSymbols()
		{
			char[] checkSymbols;
			int checkValue;
			char checkSymbol;
			string dataToEncode;

			BarcodeSymbol barsWidth;

			// Returns one check character, or null when checksums are disabled. The sum starts
			// from the start symbol's CheckValue and adds each encoded character's CheckValue
			// weighted by its 1-based position.
			if (enableCheckSum)
			{
				// This call must come first. It clears and refills barcodeSymbols and sets
				// startSymbol and checkValueDifference, and the lines below read all three.
				dataToEncode = GetDataToEncode(data);

				barsWidth = ((BarcodeSymbol)barcodeSymbols[startSymbol]);
				checkValue = barsWidth.CheckValue;

				for (int i = 0; i < dataToEncode.Length; i++)
				{
					barsWidth = ((BarcodeSymbol)(barcodeSymbols[dataToEncode[i]]));
					// A character whose key has no entry in the table adds nothing to the sum.
					if (barsWidth != null)
						checkValue += ((BarcodeSymbol)(barcodeSymbols[dataToEncode[i]])).CheckValue * (i + 1);
				}

				// For example, a total of 250 leaves 250 - 206 = 44.
				checkValue = checkValue % 103;

				// We use the difference to find the corresponding symbol to
				// print.
				checkSymbol = (char)0;

				// Adding the offset reproduces the key under which GetDataToEncode stored the
				// check symbol's bars.
				if (isMixedBarcode)
					checkSymbol = (char)(checkValue + checkValueDifference);
				else
					checkSymbol = GetSymbolByValue(checkValue);

				checkSymbols = new char[1];
				checkSymbols[0] = checkSymbol;

				return checkSymbols;
			}

			// When checksums are disabled, no check character is added.
			return null;
		}

		/// <summary>
		/// Returns the data escaped for certain characters
		/// </summary>
		/// <param name="originalData">The data to escape</param>
		/// <returns>The text escaped for barcoding</returns>
		protected override string GetDataToEncode(string originalData)
		{
			// Running weighted sum, seeded with the Code 128 start value of the chosen set (103
			// for A, 104 for B, 105 for C) and reduced modulo 103 at the end.
			int checkValue = 0;
			int i = 0;
			BarcodeSymbol barsWidth = null;
			// Fresh helpers supply start, stop, data and switch symbols from their own tables.
			// Nothing in this instance is copied into them.
			PDFCode128ABarcode code128ABarcode = new PDFCode128ABarcode();
			PDFCode128BBarcode code128BBarcode = new PDFCode128BBarcode();
			PDFCode128CBarcode code128CBarcode = new PDFCode128CBarcode();

			// The table is rebuilt on every call. Stale keys would push GetRightCharacter onto
			// higher keys and change the encoded string.
			barcodeSymbols.Clear();

			// Null or empty data registers only set A's start and stop symbols and the '\0'
			// symbol, and returns an empty string. checkValueDifference is left as it was.
			if (string.IsNullOrEmpty(originalData))
			{
				startSymbol = code128ABarcode.StartSymbol;
				barcodeSymbols[code128ABarcode.StartSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StartSymbol];
				stopSymbol = code128ABarcode.StopSymbol;
				barcodeSymbols[code128ABarcode.StopSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StopSymbol];
				barcodeSymbols['\0'] = code128ABarcode.BarcodeSymbols['\0'];
				return "";
			}

			// In Code A we can write all ASCII characters from 0 to 64.
			// In Code B can write all digits, letters and some common
			// ASCII characters
			// In Code C, we can write 2 digits in one character
			#region Switch to Code A or B without code switching symobols
			// Switch to Code A or B without code switching symobols
			if (originalData.Length == 1)
			{
				// A single character is kept as is, using set A if it allows the character and set
				// B otherwise. Its check symbol is stored both under its own code and under a free
				// key derived from the check value.
				if (code128ABarcode.AllowedSymbols.IndexOf(originalData[0]) != -1)
				{
					checkValue = 103;
					startSymbol = code128ABarcode.StartSymbol;
					barcodeSymbols[code128ABarcode.StartSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StartSymbol];
					stopSymbol = code128ABarcode.StopSymbol;
					barcodeSymbols[code128ABarcode.StopSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StopSymbol];
					barcodeSymbols[originalData[0]] = code128ABarcode.BarcodeSymbols[originalData[0]];
					barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[0]];
					checkValue = (checkValue + barsWidth.CheckValue) % 103;
					char singleCheckSymbol = code128ABarcode.GetSymbolByValue(checkValue);
					barcodeSymbols[singleCheckSymbol] = code128ABarcode.BarcodeSymbols[singleCheckSymbol];
					char singleCheckCharacter = GetRightCharacter((char)checkValue);
					// Uses the same offset bookkeeping as the multi-character path, so
					// GetCheckSumSymbols finds this key.
					checkValueDifference = singleCheckCharacter - checkValue;
					barcodeSymbols[singleCheckCharacter] = code128ABarcode.BarcodeSymbols[singleCheckSymbol];
					return originalData;
				}
				else
				{
					checkValue = 104;
					startSymbol = code128BBarcode.StartSymbol;
					barcodeSymbols[code128BBarcode.StartSymbol] = code128BBarcode.BarcodeSymbols[code128BBarcode.StartSymbol];
					stopSymbol = code128BBarcode.StopSymbol;
					barcodeSymbols[code128BBarcode.StopSymbol] = code128BBarcode.BarcodeSymbols[code128BBarcode.StopSymbol];
					barcodeSymbols[originalData[0]] = code128BBarcode.BarcodeSymbols[originalData[0]];
					barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[0]];
					checkValue = (checkValue + barsWidth.CheckValue) % 103;
					char singleCheckSymbol = code128BBarcode.GetSymbolByValue(checkValue);
					barcodeSymbols[singleCheckSymbol] = code128BBarcode.BarcodeSymbols[singleCheckSymbol];
					char singleCheckCharacter = GetRightCharacter((char)checkValue);
					checkValueDifference = singleCheckCharacter - checkValue;
					barcodeSymbols[singleCheckCharacter] = code128BBarcode.BarcodeSymbols[singleCheckSymbol];
					return originalData;
				}
			}
			#endregion

			// If more than 1 character, then we have to choose between
			// code A, code B and code C
			string currentSet = "";
			StringBuilder stringBuilder = new StringBuilder();
			// Weight of the next emitted symbol. It always equals the builder length plus one,
			// which matches the (i + 1) weighting in GetCheckSumSymbols.
			int index = 1;

			#region Start the barcode: choose C, B or A
			// Start of the barcode: choose between A, B or C
			if (char.IsDigit(originalData[0]) && char.IsDigit(originalData[1]))
			{
				currentSet = "C";
				checkValue = 105;
				startSymbol = code128CBarcode.StartSymbol;
				barcodeSymbols[code128CBarcode.StartSymbol] = code128CBarcode.BarcodeSymbols[code128CBarcode.StartSymbol];
				// Two digits form one value. For example, "47" gives 4 * 10 + 7 = 47.
				char tempChar = (char)((originalData[0] - '0') * 10 + (originalData[1] - '0'));
				// The pair value may equal an existing key, such as the start symbol's, so a free
				// key is taken.
				char toPrint = GetRightCharacter(tempChar);
				barcodeSymbols[toPrint] = code128CBarcode.BarcodeSymbols[tempChar];
				stringBuilder.Append(toPrint);
				i += 2;
				barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols[tempChar];
				checkValue += barsWidth.CheckValue * index;
				index++;
			}
			else if (code128BBarcode.AllowedSymbols.IndexOf(originalData[0]) != -1 &&
						   code128BBarcode.AllowedSymbols.IndexOf(originalData[1]) != -1)
			{
				currentSet = "B";
				checkValue = 104;
				startSymbol = code128BBarcode.StartSymbol;
				barcodeSymbols[code128BBarcode.StartSymbol] = code128BBarcode.BarcodeSymbols[code128BBarcode.StartSymbol];
				char toPrint = GetRightCharacter(originalData[0]);
				barcodeSymbols[toPrint] = code128BBarcode.BarcodeSymbols[originalData[0]];
				stringBuilder.Append(toPrint);
				toPrint = GetRightCharacter(originalData[1]);
				barcodeSymbols[toPrint] = code128BBarcode.BarcodeSymbols[originalData[1]];
				stringBuilder.Append(toPrint);
				i += 2;
				barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[0]];
				checkValue += barsWidth.CheckValue * index;
				index++;
				barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[1]];
				checkValue += barsWidth.CheckValue * index;
				index++;
			}
			else if (code128ABarcode.AllowedSymbols.IndexOf(originalData[0]) != -1 &&
						   code128ABarcode.AllowedSymbols.IndexOf(originalData[1]) != -1)
			{
				currentSet = "A";
				checkValue = 103;
				startSymbol = code128ABarcode.StartSymbol;
				barcodeSymbols[code128ABarcode.StartSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StartSymbol];
				char toPrint = GetRightCharacter(originalData[0]);
				barcodeSymbols[toPrint] = code128ABarcode.BarcodeSymbols[originalData[0]];
				stringBuilder.Append(toPrint);
				toPrint = GetRightCharacter(originalData[1]);
				barcodeSymbols[toPrint] = code128ABarcode.BarcodeSymbols[originalData[1]];
				stringBuilder.Append(toPrint);
				i += 2;
				barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[0]];
				checkValue += barsWidth.CheckValue * index;
				index++;
				barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[1]];
				checkValue += barsWidth.CheckValue * index;
				index++;
			}
			else if (code128BBarcode.AllowedSymbols.IndexOf(originalData[0]) != -1)
			{
				currentSet = "B";
				checkValue = 104;
				startSymbol = code128BBarcode.StartSymbol;
				barcodeSymbols[code128BBarcode.StartSymbol] = code128BBarcode.BarcodeSymbols[code128BBarcode.StartSymbol];
				char toPrint = GetRightCharacter(originalData[0]);
				barcodeSymbols[toPrint] = code128BBarcode.BarcodeSymbols[originalData[0]];
				stringBuilder.Append(toPrint);
				i++;
				barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[0]];
				checkValue += barsWidth.CheckValue * index;
				index++;
			}
			else
			{
				currentSet = "A";
				checkValue = 103;
				startSymbol = code128ABarcode.StartSymbol;
				barcodeSymbols[code128ABarcode.StartSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StartSymbol];
				char toPrint = GetRightCharacter(originalData[0]);
				barcodeSymbols[toPrint] = code128ABarcode.BarcodeSymbols[originalData[0]];
				stringBuilder.Append(toPrint);
				i++;
				barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[0]];
				checkValue += barsWidth.CheckValue * index;
				index++;
			}
			#endregion

			#region Go through the rest of the data
			// Each pass either encodes input and advances i, or appends a switch symbol without
			// advancing i. After a switch, the next pass handles the same position in the new set.
			while (i < originalData.Length)
			{
				if (currentSet == "A")
				{
					int j;

					// if we have 4 or more digits coming up, we'll switch to
					// code C
					for (j = 0; i + j < originalData.Length; j++)
					{
						if (!char.IsDigit(originalData[i + j]))
						{
							break;
						}
					}
					if (j >= 4)
					{
						currentSet = "C";
						// Emitted when currentSet becomes C. Its bars come from set A's table, and
						// it counts in the sum like any other symbol.
						stringBuilder.Append('ü');
						barcodeSymbols['ü'] = code128ABarcode.BarcodeSymbols['ü'];
						barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols['ü'];
						checkValue += barsWidth.CheckValue * index;
						index++;
						continue;
					}

					if (code128ABarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						char toPrint = GetRightCharacter(originalData[i]);
						stringBuilder.Append(toPrint);
						barcodeSymbols[toPrint] = code128ABarcode.BarcodeSymbols[originalData[i]];
						barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[i]];
						checkValue += barsWidth.CheckValue * index;
						index++;
						i++;
						continue;
					}
					else if (code128BBarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						// If the next character also belongs to set B, the code switches to B for
						// good. If only one B character is coming, it shifts for that character
						// alone.
						if (i + 1 < originalData.Length &&
							code128BBarcode.AllowedSymbols.IndexOf(originalData[i + 1]) != -1)
						{
							currentSet = "B";
							// The input is not consumed here. The continue re-enters the loop, and
							// the B branch then encodes originalData[i].
							stringBuilder.Append('û');
							barcodeSymbols['û'] = code128ABarcode.BarcodeSymbols['û'];
							barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols['û'];
							checkValue += barsWidth.CheckValue * index;
							index++;
							continue;
						}
						else
						{
							// temporarily use code B
							stringBuilder.Append('ô');
							// The shift symbol and the shifted character each take a weight, so
							// index rises by two. currentSet stays A.
							barcodeSymbols['ô'] = code128ABarcode.BarcodeSymbols['ô'];
							char toPrint = GetRightCharacter(originalData[i]);
							stringBuilder.Append(toPrint);
							// The shifted character's bars come from set B's table, even though
							// the current set remains A.
							barcodeSymbols[toPrint] = code128BBarcode.BarcodeSymbols[originalData[i]];
							barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols['ô'];
							checkValue += barsWidth.CheckValue * index;
							index++;
							barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[i]];
							checkValue += barsWidth.CheckValue * index;
							index++;
							i++;
						}
					}
				}

				// Mirrors the set A branch with the roles reversed, using 'ú' to switch to A and
				// 'ô' to shift one character into A.
				if (currentSet == "B")
				{
					int j;

					// if we have 4 or more digits coming up, we'll switch to
					// code C
					for (j = 0; i + j < originalData.Length; j++)
					{
						if (!char.IsDigit(originalData[i + j]))
						{
							break;
						}
					}
					if (j >= 4)
					{
						currentSet = "C";
						stringBuilder.Append('ü');
						barcodeSymbols['ü'] = code128BBarcode.BarcodeSymbols['ü'];
						barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols['ü'];
						checkValue += barsWidth.CheckValue * index;
						index++;
						continue;
					}

					if (code128BBarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						char toPrint = GetRightCharacter(originalData[i]);
						stringBuilder.Append(toPrint);
						barcodeSymbols[toPrint] = code128BBarcode.BarcodeSymbols[originalData[i]];
						barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols[originalData[i]];
						checkValue += barsWidth.CheckValue * index;
						index++;
						i++;
						continue;
					}
					else if (code128ABarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						if (i + 1 < originalData.Length &&
							code128ABarcode.AllowedSymbols.IndexOf(originalData[i + 1]) != -1)
						{
							currentSet = "A";
							stringBuilder.Append('ú');
							barcodeSymbols['ú'] = code128BBarcode.BarcodeSymbols['ú'];
							barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols['ú'];
							checkValue += barsWidth.CheckValue * index;
							index++;
							continue;
						}
						else
						{
							// temporarily use code A
							stringBuilder.Append('ô');
							barcodeSymbols['ô'] = code128BBarcode.BarcodeSymbols['ô'];
							char toPrint = GetRightCharacter(originalData[i]);
							stringBuilder.Append(toPrint);
							barcodeSymbols[toPrint] = code128ABarcode.BarcodeSymbols[originalData[i]];
							barsWidth = (BarcodeSymbol)code128BBarcode.BarcodeSymbols['ô'];
							checkValue += barsWidth.CheckValue * index;
							index++;
							barsWidth = (BarcodeSymbol)code128ABarcode.BarcodeSymbols[originalData[i]];
							checkValue += barsWidth.CheckValue * index;
							index++;
							i++;
						}
					}
				}

				if (currentSet == "C")
				{
					// Set C needs a full digit pair. A lone trailing digit or any non-digit makes
					// the code switch out.
					if (i + 1 < originalData.Length &&
						char.IsDigit(originalData[i]) && char.IsDigit(originalData[i + 1]))
					{
						// we can continue encoding with code C
						char tempChar = (char)((originalData[i] - '0') * 10 + (originalData[i + 1] - '0'));
						char toPrint = GetRightCharacter(tempChar);
						barcodeSymbols[toPrint] = code128CBarcode.BarcodeSymbols[tempChar];
						stringBuilder.Append(toPrint);
						i += 2;
						barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols[tempChar];
						checkValue += barsWidth.CheckValue * index;
						index++;
					}
					else if (i + 1 < originalData.Length &&
						code128BBarcode.AllowedSymbols.IndexOf(originalData[i]) != -1 &&
						code128BBarcode.AllowedSymbols.IndexOf(originalData[i + 1]) != -1)
					{
						// For example, with "12345" the pairs 12 and 34 are encoded in C, and then
						// the lone '5' triggers this switch to B if set B allows it.
						currentSet = "B";
						stringBuilder.Append('û');
						barcodeSymbols['û'] = code128CBarcode.BarcodeSymbols['û'];
						barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols['û'];
						checkValue += barsWidth.CheckValue * index;
						index++;
					}
					else if (i + 1 < originalData.Length &&
								code128ABarcode.AllowedSymbols.IndexOf(originalData[i]) != -1 &&
								code128ABarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						currentSet = "A";
						stringBuilder.Append('ú');
						barcodeSymbols['ú'] = code128CBarcode.BarcodeSymbols['ú'];
						barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols['ú'];
						checkValue += barsWidth.CheckValue * index;
						index++;
					}
					else if (code128BBarcode.AllowedSymbols.IndexOf(originalData[i]) != -1)
					{
						// This is the one-character-remaining case. It falls back to B, then to A,
						// without checking the following character.
						currentSet = "B";
						stringBuilder.Append('û');
						barcodeSymbols['û'] = code128CBarcode.BarcodeSymbols['û'];
						barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols['û'];
						checkValue += barsWidth.CheckValue * index;
						index++;
					}
					else
					{
						// default to code A
						currentSet = "A";
						stringBuilder.Append('ú');
						barcodeSymbols['ú'] = code128CBarcode.BarcodeSymbols['ú'];
						barsWidth = (BarcodeSymbol)code128CBarcode.BarcodeSymbols['ú'];
						checkValue += barsWidth.CheckValue * index;
						index++;
					}
				}
			}
			#endregion

			// The local sum is used only to find the key for the check symbol. GetCheckSumSymbols
			// recomputes the value itself.
			checkValue = checkValue % 103;
			// The check symbol's bars are always taken from set A's table, whichever set is
			// active.
			char checkSymbol = code128ABarcode.GetSymbolByValue(checkValue);

			// Get the check symbol
			char character = GetRightCharacter((char)checkValue);

			// After having computed the correct check sum symbol, we get the
			// difference between
			// the value of that symbol and the actual computed value. Thanks to
			// that we'll obtain the
			// right check sum symbol later.
			checkValueDifference = character - checkValue;

			// Stored under a free key, so it cannot overwrite a data symbol with the same code.
			barcodeSymbols[character] = code128ABarcode.BarcodeSymbols[checkSymbol];

			// For multi-character data, the stop symbol always comes from set A's helper.
			stopSymbol = code128ABarcode.StopSymbol;
			barcodeSymbols[code128ABarcode.StopSymbol] = code128ABarcode.BarcodeSymbols[code128ABarcode.StopSymbol];

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns the first key at code, code + 256, code + 512 and so on that has no entry in
		/// barcodeSymbols. For example, if 'A' is taken and 'A' + 256 is free, it returns 'A' +
		/// 256.
		/// </summary>
		private char GetRightCharacter(char code)
		{
			// The loop relies on the table lookup returning null for an absent key. The char
			// addition wraps past 0xFFFF.
			while (barcodeSymbols[code] != null)
			{
				code += (char)256;
			}

			return code;
		}

		#endregion
	}
}

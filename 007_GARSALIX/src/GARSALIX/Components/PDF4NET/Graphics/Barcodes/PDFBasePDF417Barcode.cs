using System;
using System.Text;
using GARSALIX.Components.PDF4NET.Graphics;
using System.Collections;
using System.IO;
using GARSALIX.Components.PDF4NET;
using Bits;
using PDF417DataCompactionMode = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDF417DataCompactionMode;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Base class for PDF417 barcodes types.
	/// </summary>
	public abstract class PDFBasePDF417Barcode : PDFBidimensionalBarcode
	{
		#region Fields

		/// <summary>
		/// Maximum number of data codewords supported by the PDF417 barcode.
		/// </summary>
		protected internal static short MaxDataCodewords = 929;

		/// <summary>
		/// Number used in the polynom division in the Reed-Salomon algorithm.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static short PrimeModulusPolynomial = 929;

		/// <summary>
		/// PDF417 Byte Shift Mode.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static short ByteShiftMode = 913;

		/// <summary>
		/// PDF417 Byte Shift.
		/// </summary>
		[CLSCompliant(false)]
		protected internal static byte ByteShift = unchecked((byte)913);

		/// <summary>
		/// Pad character.
		/// </summary>
		protected internal static byte PadValue = 29;

		/// <summary>
		/// Lower latch character.
		/// </summary>
		protected internal static byte LowerLatch = 27;

		/// <summary>
		/// Mixed latch character.
		/// </summary>
		protected internal static byte MixedLatch = 28;

		/// <summary>
		/// Punctuation shift character.
		/// </summary>
		protected internal static byte PunctuationShift = 29;

		/// <summary>
		/// Alpha shift character.
		/// </summary>
		protected internal static byte AlphaShift = 27;

		/// <summary>
		/// Mixed alpha latch character.
		/// </summary>
		protected internal static byte MixedAlphaLatch = 28;

		/// <summary>
		/// Puctuation alpha latch character.
		/// </summary>
		protected internal static byte PunctuationAlphaLatch = 29;

		/// <summary>
		/// All characters of the alpha submode.
		/// </summary>
		protected internal static byte[] alphaModeChars = new byte[27] {
			32,65,66,67,68,69,70,71,72,73,74,75,76,77,78,79,80,81,82,83,84,85,86,87,88,89,90
		};

		/// <summary>
		/// All characters of the lower submode.
		/// </summary>
		protected internal static byte[] lowerModeChars = new byte[27] {
			32,97,98,99,100,101,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122
		};

		/// <summary>
		/// All characters of the mixed submode.
		/// </summary>
		protected internal static byte[] mixedModeChars = new byte[26] {
			32,48,49,50,51,52,53,54,55,56,57,38,13,9,44,58,35,45,46,36,47,43,37,42,61,94
		};

		/// <summary>
		/// All characters of the punctuation submode.
		/// </summary>
		protected internal static byte[] punctuationModeChars = new byte[29] {
			59,60,62,64,91,92,93,95,96,126,33,13,9,44,58,10,45,46,36,47,34,124,42,40,41,63,123,125,39
		};

		/// <summary>
		/// All clusters used when rendering a PDF417 barcode.
		/// </summary>
		protected internal static int[][] clusters = new int[3][] {
			new int[] { 
				2396, 1166, 528, 1130, 1176, 514, 1194, 1152, 1290, 1136, 590, 502, 
				2330, 1150, 646, 1100, 2432, 610, 972, 356, 685, 684, 700, 636, 624, 746, 722, 720, 356, 
				722, 568, 434, 370, 320, 178, 164, 150, 136, 122, 108, 95, 84, 62, 58, 75, 124, 118, 
				337, 335, 331, 310, 287, 273, 259, 245, 231, 217, 221, 220, 208, 204, 190, 176, 162, 148, 
				134, 118, 49, 2700, 1136, 590, 502, 486, 984, 470, 468, 498, 500, 530, 248, 336, 330, 
				2160, 372, 642, 370, 338, 320, 325, 308, 306, 291, 280, 277, 275, 264, 548, 262, 260, 544, 
				258, 256, 342, 290, 305, 278, 268, 255, 244, 257, 238, 243, 254, 231, 253, 233, 210, 234, 
				215, 221, 219, 206, 177, 186, 205, 198, 195, 201, 172, 209, 185, 179, 182, 188, 194, 171, 
				151, 170, 218, 178, 166, 158, 154, 155, 153, 161, 147, 142, 143, 141, 163, 160, 140, 138, 
				159, 156, 139, 137, 135, 133, 134, 181, 124, 121, 119, 117, 123, 110, 107, 105, 103, 101, 
				109, 102, 150, 99, 97, 91, 83, 79, 71, 67, 63, 59, 55, 51, 47, 43, 41, 900, 848, 452, 
				422, 404, 374, 316, 628, 314, 312, 376, 354, 308, 352, 402, 350, 401, 388, 386, 354, 156, 
				292, 146, 274, 137, 262, 131, 172, 270, 263, 261, 260, 257, 321, 231, 219, 211, 196, 176, 
				156, 136, 116, 98, 88, 84, 128, 120, 112, 104, 96, 94, 93, 92, 121, 161, 157, 151, 144, 135, 
				126, 117, 108, 100, 92, 82, 74, 68, 64, 63, 62, 125, 122, 120, 118, 115, 163, 113, 109, 107, 
				150, 145, 143, 137, 133, 131, 127, 123, 148, 142, 134, 132, 128, 124, 139, 131, 111, 107, 89, 
				1426, 848, 568, 424, 386, 356, 336, 704, 664, 652, 632, 592, 588, 584, 556, 468, 436, 426, 416, 
				409, 405, 389, 352, 343, 336, 328, 326, 324, 318, 316, 304, 292, 280, 256, 232, 208, 182, 160, 
				146, 712, 366, 358, 284, 276, 257, 249, 242, 232, 228, 218, 211, 196, 188, 180, 172, 164, 156, 
				148, 130, 120, 113, 101, 83, 37, 666, 600, 342, 322, 284, 250, 230, 228, 218, 211, 208, 204, 
				190, 180, 172, 164, 156, 148, 130, 120, 114, 106, 98, 92, 86, 78, 74, 678, 360, 320, 240, 178, 
				146, 140, 120, 106, 176, 168, 160, 152, 144, 136, 128, 122, 116, 110, 104, 98, 92, 84, 82, 220, 
				170, 164, 156, 148, 142, 136, 130, 178, 158, 73, 65, 491, 489, 503, 487, 473, 371, 326, 364, 360
			},  

			new int[] {
				546, 544, 552, 355, 333, 334, 338, 376, 360, 356, 350, 340, 372, 370, 360, 359, 462, 366, 268, 
				276, 265, 262, 272, 263, 258, 273, 261, 266, 256, 273, 262, 264, 262, 260, 274, 258, 257, 260, 
				259, 545, 537, 526, 524, 522, 520, 518, 516, 514, 513, 520, 518, 523, 535, 522, 520, 518, 516, 
				427, 420, 419, 418, 416, 422, 425, 420, 422, 408, 410, 404, 402, 398, 419, 409, 414, 397, 399, 
				395, 398, 397, 408, 391, 406, 393, 387, 389, 399, 384, 389, 386, 388, 389, 415, 403, 313, 309, 
				302, 301, 296, 292, 290, 289, 288, 302, 299, 295, 308, 306, 303, 301, 298, 303, 295, 292, 289, 
				292, 344, 300, 286, 284, 282, 281, 279, 283, 277, 275, 268, 264, 261, 293, 259, 278, 276, 274, 
				272, 271, 269, 267, 269, 265, 282, 264, 258, 253, 251, 249, 247, 255, 245, 241, 237, 233, 231, 
				273, 229, 219, 214, 210, 206, 222, 221, 237, 235, 231, 224, 222, 220, 218, 216, 294, 268, 238, 
				212, 197, 183, 165, 160, 157, 152, 209, 208, 206, 204, 240, 202, 239, 234, 177, 173, 168, 166, 
				164, 162, 175, 171, 155, 151, 175, 171, 147, 180, 176, 169, 163, 150, 149, 171, 167, 153, 151, 
				249, 169, 154, 148, 290, 286, 279, 276, 271, 266, 262, 260, 174, 161, 154, 221, 219, 217, 215, 
				209, 206, 203, 199, 191, 187, 178, 175, 203, 199, 158, 155, 148, 142, 138, 186, 182, 173, 170, 
				165, 160, 159, 155, 163, 232, 216, 203, 187, 171, 157, 143, 127, 228, 218, 207, 196, 186, 176, 
				178, 151, 135, 123, 147, 135, 122, 119, 236, 201, 173, 158, 145, 134, 132, 129, 118, 115, 200, 
				152, 136, 130, 124, 122, 117, 115, 174, 167, 160, 156, 150, 148, 145, 149, 224, 196, 184, 179, 
				172, 220, 130, 144, 143, 141, 171, 177, 175, 173, 170, 168, 166, 192, 189, 187, 183, 181, 175, 
				171, 139, 56, 169, 134, 127, 218, 216, 114, 55, 113, 1935, 752, 426, 338, 320, 288, 274, 259, 
				552, 518, 500, 486, 476, 466, 456, 442, 429, 418, 414, 378, 375, 357, 340, 331, 322, 314, 309, 307, 298, 287
			},  

			new int[] {
				2412, 482, 1110, 1098, 1086, 1074, 1062, 1050, 1038, 1026, 1014, 1080, 1068, 1042, 930, 918, 960, 
				948, 936, 900, 982, 970, 950, 938, 926, 914, 972, 936, 924, 712, 652, 604, 568, 558, 524, 488, 
				470, 947, 919, 885, 873, 861, 849, 837, 825, 813, 801, 789, 863, 831, 811, 727, 715, 751, 739, 
				727, 701, 783, 771, 739, 685, 643, 599, 593, 535, 449, 423, 795, 753, 665, 685, 659, 683, 677, 
				665, 653, 592, 580, 592, 572, 496, 484, 472, 460, 448, 436, 424, 464, 495, 445, 447, 435, 423, 
				411, 399, 387, 375, 363, 344, 332, 320, 410, 398, 386, 374, 362, 350, 338, 312, 404, 350, 303, 
				343, 319, 315, 375, 363, 335, 291, 341, 329, 317, 405, 393, 381, 369, 357, 345, 333, 321, 309, 
				297, 285, 273, 261, 249, 237, 225, 213, 175, 163, 187, 167, 155, 289, 267, 257, 339, 327, 315, 
				303, 291, 279, 267, 255, 243, 231, 219, 207, 195, 183, 171, 159, 147, 280, 268, 256, 244, 232, 
				220, 208, 196, 184, 172, 160, 148, 136, 176, 157, 145, 133, 164, 151, 139, 255, 243, 231, 219, 
				207, 195, 183, 171, 159, 147, 135, 123, 154, 141, 129, 117, 144, 131, 119, 152, 140, 128, 188, 
				176, 164, 152, 140, 128, 116, 104, 92, 92, 80, 68, 56, 0, 1006, 994, 780, 768, 756, 744, 732, 
				720, 708, 696, 684, 672, 660, 648, 636, 624, 612, 600, 588, 576, 746, 734, 722, 710, 698, 686, 
				674, 662, 650, 638, 626, 698, 686, 674, 662, 650, 638, 626, 614, 602, 590, 578, 793, 763, 799, 
				787, 775, 763, 751, 739, 727, 773, 761, 717, 623, 549, 465, 411, 375, 339, 397, 361, 325, 366, 
				330, 390, 356, 330, 318, 306, 258, 276, 714, 702, 690, 678, 666, 654, 642, 630, 618, 606, 594, 
				630, 618, 484, 472, 460, 448, 422, 410, 392, 380, 368, 354, 326, 314, 286, 238, 226, 214, 202, 
				190, 280, 268, 256, 244, 232, 220, 208, 196, 184, 250, 232, 208, 172, 160, 243, 231, 219, 241, 
				329, 317, 305, 293, 281, 269, 257, 227, 211, 187, 175, 163, 151, 164, 158, 101, 89, 272, 260, 
				248, 236, 224, 212, 200, 188, 176, 241, 229, 217, 205, 205, 193, 181, 169, 157, 145, 133, 143, 
				131, 184, 172, 160, 148, 136, 124, 169, 156, 144, 134, 67, 80, 77, 79, 154, 142, 130, 118, 106, 
				78, 66, 1682, 1548, 1404, 1215
			}   
		};

		#endregion

		#region Fields

		/// <summary>
		/// Indicates if the length indicator has to be computed and included in the data area of the barcode.
		/// </summary>
		protected internal bool includesLengthSymbol;

		/// <summary>
		/// The data compaction mode used to encode the barcode.
		/// </summary>
		protected internal PDF417DataCompactionMode compactionMode;

		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFBasePDF417Barcode()
		{
			compactionMode = PDF417DataCompactionMode.Text;
			xDimension = 1;
			yDimension = 4;
			includesLengthSymbol = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the data compaction mode used to encode the barcode.
		/// The default value is Text.
		/// </summary>
		public PDF417DataCompactionMode CompactionMode
		{
			get { return compactionMode; }
			set { compactionMode = value; }
		}

		/// <summary>
		/// Indicates whether the barcode current parameters can be used to encode its specified data.
		/// The actual rows and columns, the error correction level and the data to encode must be
		/// compatible.
		/// </summary>
		public bool IsValid
		{
			get { return ValidateBarcode(null, includesLengthSymbol); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets the maximum length of the data to encode as a PDF417 barcode.
		/// </summary>
		public int GetMaxDataLength()
		{
            // Works on the current data; the result is the longest prefix of it that still fits
            // the barcode settings, and 0 if none fits.
            byte[] dataBackup = GetData();
            int minLength = 0;
            int length = dataBackup.Length - 1;
			// If all the data fits, its full length is the answer and no search is needed.
			if (IsValid) 
				minLength = dataBackup.Length;
			else
			{
				// The search replaces alternateData with trial prefixes, so the caller's value is
				// saved here and restored after the loop.
				byte[] alternateDataBackup = alternateData;
				// Binary search: minLength is the longest prefix known to fit and length the
				// shortest known not to fit. It stops when they are adjacent.
				while (minLength + 1 < length)
				{
                    // Midpoint trial length. Example: with minLength 0 and length 40, the prefix
                    // tried is 20 bytes.
                    int i = (minLength + length) / 2;
					alternateData = new byte[i];
                    Array.Copy(dataBackup, 0, alternateData, 0, alternateData.Length);
					if (IsValid)
						minLength = i;
					else
						length = i;
				}
				alternateData = alternateDataBackup;
			}
			return minLength;
		}

		private bool IsUpperCase(byte character)
		{
			return character == ' ' || (character >= 'A' && character <= 'Z');
		}

		private bool IsLowerCase(byte character)
		{
			return character == ' ' || (character >= 'a' && character <= 'z');
		}

		private bool IsMixedCase(byte character)
		{
			return character == ' ' || (character >= '0' && character <= '9') ||
				character == '&' || character == '\r' || character == '\t' || character == ',' || 
				character == ':' || character == '#' || character == '-' || character == '.' || 
				character == '$' || character == '/' || character == '+' || 
				character == '%' || character == '*' || character == '=' || character == '^';
		}

		private bool IsPunctuationCase(byte character)
		{
			return character ==	';' || character ==	'<' ||
				(character >= '>' && character <= '@') ||
				(character >= '[' && character <= ']') || character == '_' ||
				character == '`' || character == '~' || character == '!' ||
				character == '\r' || character == '\t' || character == ',' || 
				character == ':' || character == '\n' ||
				character == '-' || character == '.' ||
				character == '$' || character == '/' || character ==	'\"' ||
				character == '|' || character == '*' ||
				character == '(' || character == ')' || character == '?' ||
				character == '{' || character == '}' || character == '\'';
		}

		/// <summary>
		/// Returns the submode to use for the character. A character is kept in the current submode
		/// when that submode's table holds it, which avoids extra latch or shift values.
		/// </summary>
		private TextSubmode ValidateSubMode(TextSubmode currentSubmode, byte character)
		{
			// The zero value of currentSubmode is treated as the starting submode, and its table
			// is the alpha table.
			if (currentSubmode == 0 && Array.IndexOf(alphaModeChars, character) != -1)
				return TextSubmode.Alpha;
			if (currentSubmode == TextSubmode.Lower && Array.IndexOf(lowerModeChars, character) != -1)
				return TextSubmode.Lower;
			if (currentSubmode == TextSubmode.Mixed && Array.IndexOf(mixedModeChars, character) != -1)
				return TextSubmode.Mixed;
			if (currentSubmode == TextSubmode.Punctuation && Array.IndexOf(punctuationModeChars, character) != -1)
				return TextSubmode.Punctuation;
			// Otherwise the first submode whose test accepts the character wins, in the order
			// alpha, lower, mixed, punctuation. A space is therefore always taken as alpha here.
			if (IsUpperCase(character))
				return TextSubmode.Alpha;
			if (IsLowerCase(character))
				return TextSubmode.Lower;
			if (IsMixedCase(character))
				return TextSubmode.Mixed;
			if (IsPunctuationCase(character))
				return TextSubmode.Punctuation;

			// A character in no text submode is written with a byte shift rather than as a text
			// value.
			return TextSubmode.Binary;
		}

		private short[] GetTextEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

			// Each text value below is one base-30 digit. Two digits later make one codeword.
			TextSubmode currentSubmode = TextSubmode.Alpha;
			MemoryStream textStream = new MemoryStream();
			int compactionDelta = 0;
			bool possiblyRemovePad = false;
            for (int i = 0; i < data.Length; i++)
			{
				// The Process methods return true only after a latch, which changes the submode
				// for the next characters. A shift affects one character, so the submode stays the
				// same.
				TextSubmode characterSubmode = ValidateSubMode(currentSubmode, data[i]);
                switch (characterSubmode)
				{
					case TextSubmode.Alpha:
						possiblyRemovePad = ProcessAlphaCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Lower:
						possiblyRemovePad = ProcessLowerCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Mixed:
						possiblyRemovePad = ProcessMixedCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Punctuation:
						possiblyRemovePad = ProcessPunctuationCharacter(currentSubmode, textStream, data[i]);
						if (possiblyRemovePad)
							currentSubmode = characterSubmode;
						break;
					case TextSubmode.Binary:
                        // A shifted byte becomes two codewords, the shift value and the raw byte,
                        // instead of one half of a pair. compactionDelta counts them so the output
                        // array gets the extra room.
                        ProcessBinaryCharacter(textStream, data[i]);
						compactionDelta++;
                        break;
				}
			}
			// Text values are paired into codewords, so an odd count is padded to keep the last
			// pair complete.
			if (textStream.Position % 2 == 1)
				textStream.WriteByte(PadValue);
			return BuildTextModeDataArray((MemoryStream)textStream, compactionDelta);
		}

		/// <summary>
		/// Builds the Text compacted data from the specified output text stream.
		/// </summary>
		/// <param name="textStream">The stream containing text values to encode.</param>
		/// <param name="compactionDelta">The number of bytes compaction delta.</param>
		private static short[] BuildTextModeDataArray(MemoryStream textStream, int compactionDelta)
		{
            // The stream always has an even length: ProcessBinaryCharacter and GetTextEncoding pad
            // it, so i + 1 is always in range.
            byte[] outByteArray = textStream.ToArray();
            // Each pair of values gives one codeword. Each byte shift adds one more, because its
            // pair becomes two codewords.
            short[] codewords = new short[outByteArray.Length / 2 + compactionDelta];
            int counter = 0;
            for (int i = 0; i < outByteArray.Length; i += 2)
			{
				// ByteShift is 913 cut to a byte, which is 145 (913 - 3 * 256). A pair that starts
				// with this value is a shifted byte, not two text digits.
				if (outByteArray[i] != ByteShift)
				{
					// Two base-30 digits form one codeword. For example, 1 and 2 give 1 * 30 + 2 =
					// 32, and the largest pair, 29 and 29, gives 899.
					codewords[counter] = (short)(outByteArray[i] * 30 + outByteArray[i + 1]);
				}
				else
				{
					// The full 913 value is written here. The byte in the stream only marks the
					// pair.
					codewords[counter] = ByteShiftMode;
					counter++;
					codewords[counter] = outByteArray[i + 1];
				}
				counter++;

			}

			return codewords;
		}

		private bool ProcessAlphaCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
			else if (currentSubmode == TextSubmode.Lower)
			{
				// A shift applies to this one character only, so the submode stays lower and the
				// method returns false.
				textStream.WriteByte(AlphaShift);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(MixedAlphaLatch);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Punctuation)
			{
				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte((byte)Array.IndexOf(alphaModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		private bool ProcessLowerCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
			{
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Lower)
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Punctuation)
			{
				// Punctuation has no direct latch to lower. The code first latches back to alpha
				// and then latches to lower, which takes three values.
				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte(LowerLatch);
				textStream.WriteByte((byte)Array.IndexOf(lowerModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		private bool ProcessMixedCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == 0)
			{
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Lower)
			{
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			else if (currentSubmode == TextSubmode.Mixed)
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
			else if (currentSubmode == TextSubmode.Punctuation)
			{

				// As with lower, mixed is reached from punctuation through alpha, so two latch
				// values come before the character.
				textStream.WriteByte(PunctuationAlphaLatch);
				textStream.WriteByte(MixedLatch);
				textStream.WriteByte((byte)Array.IndexOf(mixedModeChars, character));
				possiblyRemovePad = true;
			}
			return possiblyRemovePad;
		}

		/// <summary>
		/// Punctuation is always reached with a shift here, so this method never changes the
		/// submode and always returns false.
		/// </summary>
		private bool ProcessPunctuationCharacter(TextSubmode currentSubmode, MemoryStream textStream, byte character)
		{
			bool possiblyRemovePad = false;
			if (currentSubmode == TextSubmode.Alpha)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Lower)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Mixed)
			{
				textStream.WriteByte(PunctuationShift);
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));
			}
			else if (currentSubmode == TextSubmode.Punctuation)
				textStream.WriteByte((byte)Array.IndexOf(punctuationModeChars, character));

			return possiblyRemovePad;
		}

		private void ProcessBinaryCharacter(MemoryStream textStream, byte character)
		{
			// The shift marker must open a pair. Otherwise BuildTextModeDataArray would read it as
			// the second digit of a text pair.
			if (textStream.Position % 2 == 1)
				textStream.WriteByte(PadValue);
			textStream.WriteByte(ByteShift);
			textStream.WriteByte(character);
		}

		/// <summary>
		/// Output layout: one latch codeword, then 5 codewords for each full group of 6 bytes, then
		/// one codeword for each leftover byte. Example: 7 bytes give 1 + 5 + 1 = 7 codewords, with
		/// latch 901.
		/// </summary>
		private short[] GetByteEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

            short latchCodeword = 924;
			short codewordsCount = 1;
			int numberOfGroups = data.Length / 6;
			// The latch is 924 only when the length is a multiple of 6, so there are no leftover
			// bytes. Otherwise it is 901.
			if (data.Length % 6 == 0) latchCodeword = (short)924;
			else latchCodeword = (short)901;
			int numberOfRemainingBytes = data.Length - 6 * numberOfGroups;
			codewordsCount = (short)(codewordsCount + 5 * numberOfGroups + numberOfRemainingBytes);
			short[] codewords = new short[codewordsCount];
			codewords[0] = latchCodeword;
			// Index of the last codeword of the first group. Index 0 holds the latch, so the group
			// uses indexes 1 to 5.
			int counter = 5;
		
			if (data.Length >= 6)
			{
				for (int i = 0; i < data.Length - numberOfRemainingBytes; i += 6)
				{
					// The six bytes read as one big-endian 48-bit number. Its largest value, 2^48
					// - 1, is below 900^5, so it always fits in five base-900 digits.
					System.Int64 number = 
						((Int64)data[i]) * 256 * 256 * 256 * 256 * 256
						+ ((Int64)data[i + 1]) * 256 * 256 * 256 * 256
						+ ((Int64)data[i + 2]) * 256 * 256 * 256
						+ ((Int64)data[i + 3]) * 256 * 256
						+ ((Int64)data[i + 4]) * 256
						+ ((Int64)data[i + 5]);
					// Digits are written least significant first, from the end of the group
					// backwards. Leading zero digits are left as the zero that new arrays start
					// with, since the loop stops as soon as the number reaches 0.
					while (number != 0)
					{
						codewords[counter] = (short)(number % 900);
						number /= 900;
						counter--;
					}
					// Moves to the last slot of the next group. For the group at i = 6k, that slot
					// is 5(k + 1) + 5 = 5k + 10.
					counter = i / 6 * 5 + 10;
				}
			}

			if (numberOfRemainingBytes > 0)
			{
				// Leftover bytes are stored one codeword each at the end of the array, in their
				// original order.
				for (int i = 0; i < numberOfRemainingBytes; i++)
					codewords[codewordsCount-numberOfRemainingBytes + i] = 
						data[data.Length - numberOfRemainingBytes + i];
			}
			
			return codewords;
		}

		private short[] GetNumericEncoding()
		{
            byte[] data = GetData();
            if (data == null)
                return null;

			ArrayList list = new ArrayList();
			// Numeric latch codeword. Every chunk that follows is appended after it.
			list.Add((short)902);
			int position = list.Count;
            int i = 0;
            while (i < data.Length)
            {
				// Digits are taken in chunks of at most 44. Only the last chunk can be shorter.
				int length = 44;
				if (i + length > data.Length) length = data.Length - i;
				byte[] newData = new byte[length + 1];
				// A leading '1' is added so that leading zeros in the chunk still change the
				// number and survive the conversion.
				newData[0] = 0x31;
				Array.Copy(data, i, newData, 1, newData.Length - 1);
				string num = System.Text.Encoding.ASCII.GetString(newData, 0, newData.Length);
                // The digits are read as decimal text. The data is expected to hold only ASCII
                // digits.
                double number = double.Parse(num);
				while (number != 0)
				{
					double reduce = number / 900;
                    short tmp = (short)(number - Math.Floor(reduce) * 900);
					number = Math.Floor(reduce);
					// Each new base-900 digit is inserted at the start of the chunk, so the chunk
					// ends up most significant first.
					list.Insert(position, tmp);
				}
				position = list.Count;
                i += length;
            }
            return (short[])list.ToArray(typeof(short));
		}

		/// <summary>
		/// Gets the compacted data from the Data property.
		/// </summary>
		protected internal virtual short[] GetCompactedData()
		{
			// A compaction mode not listed here gives null, which the callers treat as zero
			// codewords.
			short[] result = null;
			switch (compactionMode)
			{
				case PDF417DataCompactionMode.Byte:
					result = GetByteEncoding();
					break;
				case PDF417DataCompactionMode.Numeric:
					result = GetNumericEncoding();
					break;
				case PDF417DataCompactionMode.Text:
					result = GetTextEncoding();
					break;
			}
			return result;
		}

		/// <summary>
		/// Computes the number of required rows when rendering a PDF417 barcode if the Rows property is zero.
		/// </summary>
		/// <param name="codewords">The compacted data to compute the required number of rows.</param>
		protected internal virtual int ComputeActualRows(short[] codewords) { return 0; }

		/// <summary>
		/// Computes the number of required columns when rendering a PDF417 barcode if the Columns property is zero.
		/// </summary>
		/// <param name="codewords">The compacted data to compute the required number of columns.</param>
		protected internal virtual int ComputeActualColumns(short[] codewords)  { return 0; }

		/// <summary>
		/// Gets the number of Error Correction Codewords to generate.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the number of ECC.</param>
		protected internal virtual int GetEccCount(short[] dataCodewords) { return 0; }

		/// <summary>
		/// Gets the Error Correction coefficient.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the coefficients.</param>
		protected internal virtual int[] GetErrorCorrectionCoefficients(short[] dataCodewords) { return null; }

		/// <summary>
		/// Gets the maximum number of data Codewords supported by the PDF417 barcode.
		/// </summary>
		/// <param name="dataCodewords">The compacted data to compute the length.</param>
		protected internal virtual int GetMaxDataCodewords(short[] dataCodewords) { return MaxDataCodewords; }

		/// <summary>
		/// Validates PDF417 barcode specified data and bar outline setting before 
		/// displaying data within user interface.
		/// </summary>
		/// <param name="codewords">Precomputed codewords.</param>
		/// <param name="includesLengthSymbol">Indicates whether to include length symbol.</param>
		protected internal bool ValidateBarcode(short[] codewords, bool includesLengthSymbol)
		{
			// A null argument means the caller has no codewords yet, so they are computed from the
			// current data.
			if (codewords == null)
				codewords = GetCompactedData();

			if (codewords != null && codewords.Length > GetMaxDataCodewords(codewords))
				return false;

			int actualRows = ComputeActualRows(codewords);
			int actualColumns = ComputeActualColumns(codewords);
			// -1 from either method means the needed rows or columns exceed their limit.
			if (actualRows == -1 || actualColumns == -1)
				return false;

            int eccCount = GetEccCount(codewords);
			int codewordsCount = codewords != null ? codewords.Length : 0;

			// Capacity needed: data codewords, error-correction codewords, and one more for the
			// length symbol if it is used. Example: 10 data, 4 ECC and a length symbol need 15, so
			// 5 rows of 3 columns are just enough.
			int minimumCapacity = codewordsCount + eccCount;
			if (includesLengthSymbol)
				minimumCapacity++;

			return actualRows * actualColumns >= minimumCapacity;
		}

		/// <summary>
		/// Computes the Error Correction Code Words.
		/// </summary>
		/// <param name="dataCodewords">The data codewords to process.</param>
		/// <param name="dataLength">The real length of the data codewords.</param>
		protected internal short[] GetErrorCorrectionCodewords(short[] dataCodewords, int dataLength)
		{
			int[] coefficients = GetErrorCorrectionCoefficients(dataCodewords);
			int eccCount = GetEccCount(dataCodewords);
			// Works as polynomial division modulo 929. eccCodewords[0] holds the leading remainder
			// term, which is fed back with each data codeword.
			short[] eccCodewords = new short[eccCount + 1];
			int coefficientsLastIndex = eccCount - 1;
			for (int i = 0; i < dataLength; i++)
			{
				int data = dataCodewords[i] + eccCodewords[0];
				for (int j = 0; j <= coefficientsLastIndex; j++)
				{
					// The coefficients are used in reverse order. Subtracting from the modulus
					// negates the product, so everything stays in the range 0 to 928.
					int tmp = data * coefficients[coefficientsLastIndex - j] % PrimeModulusPolynomial;
					int tmp2 = PrimeModulusPolynomial - tmp;
					// Shifts the remainder one place and adds the new term. The last position has
					// nothing above it to shift in.
					eccCodewords[j] = (short)(((j == coefficientsLastIndex ? 0 : eccCodewords[j + 1]) + tmp2) % PrimeModulusPolynomial);
				}
			}
			// The remainder is negated once at the end to give the error-correction codewords.
			for (int i = 0; i < eccCount; i++)
				eccCodewords[i] = (short)((PrimeModulusPolynomial - eccCodewords[i]) % PrimeModulusPolynomial);	
			return eccCodewords;
		}

		/// <summary>
		/// Computes the bars set associated to the specified codeword.
		/// </summary>
		/// <param name="codeword">The codeword to render.</param>
		protected internal byte[] GetCodewordBars(int codeword)
		{
			// A codeword pattern is 17 modules wide, and it splits into 8 alternating bar and
			// space runs.
			byte[] bars = new byte[8];
			int position = 7;
			byte count = 0; 
			int previous = 0;
			// Bits are read from least significant up. Runs are stored from index 7 down, so
			// bars[0] is the leftmost run, made of the most significant bits.
			for (int bitIndex = 0; bitIndex < 17; bitIndex++) 
			{ 
				int bit = codeword >> bitIndex & 1; 

				if (bit == previous) 
					count++; 
				else 
				{
					bars[position] = count; 
					position--; 
					count = 1; 
				}

				previous = bit; 
			}
            // Stores the final run, which the loop leaves pending.
            bars[position] = count; 

			return bars;
		}

		/// <summary>
		/// Retrieves the codewords stream.
		/// </summary>
		/// <param name="dataCodewords">The data codewords to encode.</param>
		/// <param name="actualRows">The actual number of rows.</param>
		/// <param name="actualColumns">The actual number of columns.</param>
		protected internal short[] GetCodewordsStream(short[] dataCodewords, int actualRows, int actualColumns)
		{
			// The whole grid is filled: data first, then padding, then error correction in the
			// last eccCount slots.
			int eccStart = actualRows * actualColumns;
            int eccCount = GetEccCount(dataCodewords);
            short[] codewords = new short[eccStart];
            int dataValidCodewordsCount = dataCodewords != null ? dataCodewords.Length : 0;
            int dataCodewordsStart = 0;
			if (includesLengthSymbol)
			{
				// The length symbol counts every codeword before the error correction, itself
				// included.
				codewords[0] = (short)(codewords.Length - eccCount);
				dataCodewordsStart = 1;
			}
            if (dataCodewords != null)
                Array.Copy(dataCodewords, 0, codewords, dataCodewordsStart, dataValidCodewordsCount);
			// Unused data slots are filled with 900 so that the grid is fully occupied before
			// error correction is computed.
			for (int i = dataValidCodewordsCount + dataCodewordsStart; i < eccStart - eccCount; i++)
				codewords[i] = 900;
			// Error correction covers the length symbol, the data and the padding, so it must run
			// after the padding loop.
			short[] ecc = GetErrorCorrectionCodewords(codewords, codewords.Length - eccCount);
			Array.Copy(ecc, 0, codewords, codewords.Length - eccCount, eccCount);

			return codewords;
		}

		/// <summary>
		/// Renders a PDF417 barcode codeword.
		/// </summary>
		/// <param name="left">The left X offset.</param>
		/// <param name="top">The top Y offset.</param>
		/// <param name="barWidth">The width of a bar.</param>
		/// <param name="barHeight">The height of a bar.</param>
		/// <param name="codeword">The bars set of the codeword to render.</param>
        /// <param name="color">The color to use to render the bars.</param>
		protected internal void RenderCodeword(double left, double top, double barWidth, double barHeight, byte[] codeword, PDFColor color)
		{
			int currentLeft = 0;
			// Even indexes are bars and odd indexes are spaces. Only bars are drawn, but every run
			// moves the position on, measured in modules.
			for (int barIndex = 0; barIndex < codeword.Length; barIndex++)
			{
				if (barIndex % 2 == 0)
					Renderer.FillRectangle(left + currentLeft * barWidth, top, codeword[barIndex] * barWidth, barHeight, color);
				currentLeft = currentLeft + codeword[barIndex];
			}
		}

		private int GetCodewordIndex(int clusterIndex, int codewordBars)
		{
			int[] cluster = clusters[clusterIndex];
			return Array.IndexOf(cluster, codewordBars);
		}

		#endregion
	}
}

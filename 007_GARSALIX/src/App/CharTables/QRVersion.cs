/*
 * Describes one symbol version: its number, alignment centers, four error-correction block sets,
 * and a total codeword count computed once in the constructor. All instances come from
 * BuildVersions into the static versions array. ToString returns just the number.
 */
namespace App.CharTables
{
	internal sealed partial class QRVersion
	{
		/// <summary>
		/// A fixed table of 34 ascending int values, left exactly as given.
		/// </summary>
		private static readonly int[] versionDecodeInfo = new int[]{31892, 34236, 39577, 42195, 48118, 51042, 55367, 58893, 63784, 68472, 70749, 76311, 79154, 84390, 87683, 92361, 96236, 102084, 102881, 110507, 110734, 117786, 119615, 126325, 127568, 133589, 136944, 141498, 145311, 150283, 152622, 158308, 161089, 167017};

		/// <summary>
		/// Static initializers run in textual order, so versionDecodeInfo is already set when BuildVersions
		/// runs. Keep this order.
		/// </summary>
		private static readonly QRVersion[] versions = BuildVersions();
		private int number;
		private int[] alignmentCenters;
		private QRVersion.ErrorCorrectionBlocks[] blocks;
		private int totalCodewords;

		private QRVersion(int versionNumber, int[] alignmentPatternCenters, QRVersion.ErrorCorrectionBlocks ecBlocks1, QRVersion.ErrorCorrectionBlocks ecBlocks2, QRVersion.ErrorCorrectionBlocks ecBlocks3, QRVersion.ErrorCorrectionBlocks ecBlocks4)
		{
			number = versionNumber;
			alignmentCenters = alignmentPatternCenters;
			// Index order follows the parameters, so blocks[0] is ecBlocks1, the only set used for
			// totalCodewords below.
			blocks = new QRVersion.ErrorCorrectionBlocks[] { ecBlocks1, ecBlocks2, ecBlocks3, ecBlocks4 };
			int total = 0;
			// Only ecBlocks1 feeds totalCodewords. With one group where GetCount() is 2 and GetDataCodewords() is 15,
			// and GetCodewordsPerBlock() is 18, the total is 2 * (15 + 18) = 66.
			int ecCodewords = ecBlocks1.GetCodewordsPerBlock();
			QRVersion.ErrorCorrectionBlock[] ecbArray = ecBlocks1.GetBlockGroups();

			// Each group adds its count times (its data codewords plus the error-correction
			// codewords); two groups of (1,16) and (1,17) with 22 per block give 38 + 39 = 77.
			foreach(QRVersion.ErrorCorrectionBlock ecBlock in ecbArray)
			{
				total += ecBlock.GetCount() * (ecBlock.GetDataCodewords() + ecCodewords);
			}

			totalCodewords = total;
		}

		public override string ToString() => number.ToString() ;

		internal sealed partial class ErrorCorrectionBlocks
		{
			private int codewordsPerBlock;
			private QRVersion.ErrorCorrectionBlock[] blockGroups;

			/// <summary>
			/// One codewordsPerBlock value covers every group; the overloads accept either one
			/// group or two.
			/// </summary>
			internal ErrorCorrectionBlocks(int ecCodewordsPerBlock, QRVersion.ErrorCorrectionBlock ecBlocks)
			{
				codewordsPerBlock = ecCodewordsPerBlock;
				blockGroups = new QRVersion.ErrorCorrectionBlock[] { ecBlocks };
			}

			internal ErrorCorrectionBlocks(int ecCodewordsPerBlock, QRVersion.ErrorCorrectionBlock ecBlocks1, QRVersion.ErrorCorrectionBlock ecBlocks2)
			{
				codewordsPerBlock = ecCodewordsPerBlock;
				blockGroups = new QRVersion.ErrorCorrectionBlock[] { ecBlocks1, ecBlocks2 };
			}
		}

		internal sealed partial class ErrorCorrectionBlock
		{
			/// <summary>
			/// blockCount blocks, each carrying dataCodewordCount data codewords.
			/// </summary>
			private int blockCount;
			private int dataCodewordCount;

			internal ErrorCorrectionBlock(int count, int dataCodewords)
			{
				blockCount = count;
				dataCodewordCount = dataCodewords;
			}
		}
	}
}

namespace App.CharTables
{
	internal sealed partial class QRVersion
	{
		/// <summary>
		/// The 40 versions with the block layout of each error correction level, in the order L,
		/// M, Q, H, as the QR code package holds them.
		/// </summary>
		private static QRVersion[] BuildVersions()
		{
			ZXing.QrCode.Internal.ErrorCorrectionLevel[] levels = { ZXing.QrCode.Internal.ErrorCorrectionLevel.L, ZXing.QrCode.Internal.ErrorCorrectionLevel.M, ZXing.QrCode.Internal.ErrorCorrectionLevel.Q, ZXing.QrCode.Internal.ErrorCorrectionLevel.H };
			QRVersion[] result = new QRVersion[40];
			for (int number = 1; number <= 40; number++)
			{
				ZXing.QrCode.Internal.Version version = ZXing.QrCode.Internal.Version.getVersionForNumber(number);
				ErrorCorrectionBlocks[] blocks = new ErrorCorrectionBlocks[4];
				for (int level = 0; level < 4; level++)
				{
					ZXing.QrCode.Internal.Version.ECBlocks ecBlocks = version.getECBlocksForLevel(levels[level]);
					ZXing.QrCode.Internal.Version.ECB[] groups = ecBlocks.getECBlocks();
					ErrorCorrectionBlock first = new ErrorCorrectionBlock(groups[0].Count, groups[0].DataCodewords);
					blocks[level] = groups.Length == 1 ? new ErrorCorrectionBlocks(ecBlocks.ECCodewordsPerBlock, first)
						: new ErrorCorrectionBlocks(ecBlocks.ECCodewordsPerBlock, first, new ErrorCorrectionBlock(groups[1].Count, groups[1].DataCodewords));
				}
				result[number - 1] = new QRVersion(number, version.AlignmentPatternCenters, blocks[0], blocks[1], blocks[2], blocks[3]);
			}
			return result;
		}

		internal sealed partial class ErrorCorrectionBlocks
		{
			internal int GetCodewordsPerBlock() => codewordsPerBlock;
			internal QRVersion.ErrorCorrectionBlock[] GetBlockGroups() => blockGroups;
		}

		internal sealed partial class ErrorCorrectionBlock
		{
			internal int GetCount() => blockCount;
			internal int GetDataCodewords() => dataCodewordCount;
		}
	}
}

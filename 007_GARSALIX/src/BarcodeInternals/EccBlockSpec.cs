/*
 * Holds eight byte-sized block parameters, fixed at construction. They are read through one getter
 * each, plus GetTotalDataCodewords, which derives a count from three of them.
 */
namespace BarcodeInternals
{
	/// <summary>
	/// Describes the error correction block layout of a symbol.
	/// </summary>
	internal class EccBlockSpec
	{
		byte _blockCount;
		byte _codewordsPerBlock;
		byte _reservedCodewords;
		byte _ecCodewordsPerBlock;
		byte _dataBlockLength;
		byte _shortBlockCount;
		byte _longBlockCount;
		byte _blockOffset;

		/// <summary>
		/// The first two parameters come in the order codewordsPerBlock, then blockCount, which is
		/// not the field order, so callers must pass them that way round.
		/// </summary>
		public EccBlockSpec(
			byte codewordsPerBlock,byte blockCount,byte reservedCodewords,byte ecCodewordsPerBlock,
			byte dataBlockLength,byte shortBlockCount,byte longBlockCount,byte blockOffset)
		{
			_blockCount = blockCount;
			_codewordsPerBlock = codewordsPerBlock;
			_reservedCodewords = reservedCodewords;
			_ecCodewordsPerBlock = ecCodewordsPerBlock;
			_dataBlockLength = dataBlockLength;
			_shortBlockCount = shortBlockCount;
			_longBlockCount = longBlockCount;
			_blockOffset = blockOffset;
		}

		public byte GetBlockCount()
		{
			return _blockCount;
		}

		public byte GetCodewordsPerBlock()
		{
			return _codewordsPerBlock;
		}

		public byte GetTotalDataCodewords()
		{
			// Block count times codewords per block, minus reserved codewords; for example,
			// 2*12-4=20. The byte cast keeps only the low eight bits, so a product above 255 or a
			// negative difference wraps.
			return (byte)(_blockCount * _codewordsPerBlock - _reservedCodewords);
		}

		public byte GetReservedCodewords()
		{
			return _reservedCodewords;
		}

		public byte GetEcCodewordsPerBlock()
		{
			return _ecCodewordsPerBlock;
		}

		public byte GetDataBlockLength()
		{
			return _dataBlockLength;
		}

		public byte GetShortBlockCount()
		{
			return _shortBlockCount;
		}

		public byte GetLongBlockCount()
		{
			return _longBlockCount;
		}

		public byte GetBlockOffset()
		{
			return _blockOffset;
		}
	}
}

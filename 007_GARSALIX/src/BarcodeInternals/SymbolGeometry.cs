/*
 * Stores the overall size, region size and codeword counts for one symbol, and derives region
 * counts and the mapping area from them.
 */
namespace BarcodeInternals
{
	/// <summary>
	/// Holds the dimensions and codeword counts of a symbol size.
	/// </summary>
	internal class SymbolGeometry
	{
		int _totalWidth;
		int _totalHeight;
		int _regionHeight;
		int _regionWidth;
		int _dataCodewords;
		int _errorCodewords;
		int _blockCount;
		int _blockIndex;

		/// <summary>
		/// Note that regionHeight comes before regionWidth in the parameter list.
		/// </summary>
		public SymbolGeometry(int totalWidth,int totalHeight,int regionHeight,int regionWidth,
			int dataCodewords,int errorCodewords,int blockCount,int blockIndex)
		{
			_totalWidth = totalWidth;
			_totalHeight = totalHeight;
			_regionHeight = regionHeight;
			_regionWidth = regionWidth;
			_dataCodewords = dataCodewords;
			_errorCodewords = errorCodewords;
			_blockCount = blockCount;
			_blockIndex = blockIndex;
		}

		public int GetTotalWidth()
		{
			return _totalWidth;
		}

		public int GetTotalHeight()
		{
			return _totalHeight;
		}

		public int GetHorizontalRegionCount()
		{
			// Two region widths are subtracted before an integer division. For example, totalWidth
			// 40 and regionWidth 10 give (40-20)/10=2, and a regionWidth of 0 throws
			// DivideByZeroException.
			return (_totalWidth - 2 * _regionWidth)/_regionWidth;
		}

		public int GetVerticalRegionCount()
		{
			return (_totalHeight - 2 * _regionHeight)/_regionHeight;
		}

		public int GetRegionHeight()
		{
			return _regionHeight;
		}

		public int GetRegionWidth()
		{
			return _regionWidth;
		}

		public int GetMappingWidth()
		{
			// Region count times region width, so 2*10=20 for the values above; the height is
			// derived the same way.
			return GetHorizontalRegionCount() * _regionWidth;
		}

		public int GetMappingHeight()
		{
			return GetVerticalRegionCount() * _regionHeight;
		}

		public int GetDataCodewordCount()
		{
			return _dataCodewords;
		}

		public int GetErrorCodewordCount()
		{
			return _errorCodewords;
		}

		public int GetBlockCount()
		{
			return _blockCount;
		}

		public int GetBlockIndex()
		{
			return _blockIndex;
		}
	}
}

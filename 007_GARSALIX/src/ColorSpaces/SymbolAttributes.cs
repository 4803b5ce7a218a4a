namespace ColorSpaces
{
	/// <exclude/>
	/// <summary>Represents a structure that contains the parameters for a barcode symbol.</summary>
	/// <remarks>
	/// General description of parameters:
	/// <pr/>
	/// Field Name, Length <br/>
	/// 1.  SymbolRows - (8 bits), <br/>
	/// 2.  SymbolColumns - (8 bits), <br/>
	/// 3.  DataRegionsHorz - (8 bits) - Number of horizontal alignment pattern 
	/// groups in the symbol.<br/> 
	/// 4.  DataRegionsVert - (8 bits) - The number of alignment patterns in each 
	/// vertical dimension.<br/>
	/// 5.  DataCodewords - (8 bits), <br/>
	/// 6.  ErrorCorrectionCodewords - (8 bits), <br/>
	/// 7.  InterleavedBlocks - (4 bires) <pr/>
	/// 8.  InterleavedDataBlock - (4 bires) <pr/>
	/// </remarks>
	internal class SymbolAttributes
	{
		/// <summary>
		/// Stored as int, although the remarks give most fields 8 bits and the last two 4 bits, so
		/// values are not range-checked.
		/// </summary>
		private int symbolRows;				//(8 bits)
		private int symbolColumns;			//(8 bits) 
		private int horizontalDataRegions;	//(8 bits) - Number of horizontal alignment pattern groups in the symbol. 
		private int verticalDataRegions;		//(8 bits) - The number of alignment patterns in each vertical dimension.
		private int dataCodewords;			//(8 bits)
		private int errorCorrectionCodewords;//(8 bits)
		private int interleavedBlocks;		//(4 bires)
		private int interleavedDataBlock;	//(4 bires)

		 
		// Constructor requires full initialization. 
		/// <summary>Creates a new instance of the SymbolAttributes structure.</summary>
		/// <param name="symbolRows">The symbol rows.</param>
		/// <param name="symbolColumns">The symbol columns.</param>
		/// <param name="horizontalDataRegions">The number of horizontal data regions.</param>
		/// <param name="verticalDataRegions">The number of vertical data regions.</param>
		/// <param name="dataCodewords">The number of data codewords.</param>
		/// <param name="errorCorrectionCodewords">The number of error correction codewords.</param>
		/// <param name="interleavedBlocks">The number of interleaved blocks.</param>
		/// <param name="interleavedDataBlock">The number of interleaved data blocks.</param>
		public SymbolAttributes(int symbolRows, int symbolColumns, int horizontalDataRegions, 
										int verticalDataRegions, int dataCodewords, 
										int errorCorrectionCodewords, int interleavedBlocks,
										int interleavedDataBlock) 
		{
			// The arguments are stored as given; no checks are made on counts, regions or block
			// sizes.
			this.symbolRows = symbolRows; 
			this.symbolColumns = symbolColumns; 
			this.horizontalDataRegions = horizontalDataRegions; 
			this.verticalDataRegions = verticalDataRegions;
			this.dataCodewords = dataCodewords; 
			this.errorCorrectionCodewords = errorCorrectionCodewords; 
			this.interleavedBlocks = interleavedBlocks;
			this.interleavedDataBlock = interleavedDataBlock;
		} 

		internal int SymbolRows { get { return symbolRows; } }
		internal int SymbolColumns { get { return symbolColumns; } }
		internal int HorizontalDataRegions { get { return horizontalDataRegions; } }
		internal int VerticalDataRegions { get { return verticalDataRegions; } }
		internal int DataCodewords { get { return dataCodewords; } }
		internal int ErrorCorrectionCodewords { get { return errorCorrectionCodewords; } }
		internal int InterleavedBlocks { get { return interleavedBlocks; } }
		internal int InterleavedDataBlock { get { return interleavedDataBlock; } }

		/// <summary>
		/// Rows and columns of one data region: the symbol less the finder and timing border of
		/// each region.
		/// </summary>
		internal int DataRegionRows { get { return (symbolRows - 2 * verticalDataRegions) / verticalDataRegions; } }
		internal int DataRegionColumns { get { return (symbolColumns - 2 * horizontalDataRegions) / horizontalDataRegions; } }

		/// <summary>
		/// The size of the module matrix into which the codewords are placed: all data regions
		/// without their borders.
		/// </summary>
		internal int MappingMatrixRows { get { return DataRegionRows * verticalDataRegions; } }
		internal int MappingMatrixColumns { get { return DataRegionColumns * horizontalDataRegions; } }
	}
}

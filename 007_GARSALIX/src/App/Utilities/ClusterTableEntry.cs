namespace App.Utilities
{
	/// <exclude/>
	/// <summary>Represents a structure that contains the parameters for a MaxiCode barcode.</summary>
	/// <remarks>
	/// General description of parameters:
	/// <br/>General fields in structure:
	/// <pr/>
	/// Field Name, Length <br/>
	/// 1.  Rows - (8 bits), <br/>
	/// 2.  Columns - (8 bits), <br/>
	/// 3.  ErrorCorrectionCodewords - (8 bits), <br/>
	/// 4.  LeftRAPStartIndex - (8 bits for decoding), <br/>
	/// 5.  CenterRAPStartIndex - (8 bits for decoding), <br/>
	/// 6.  RightRAPStartIndex - (8 bits for decoding), <br/>
	/// 7.  StartClusterIndex - (8 bits for decoding), <pr/>
	/// 8.  EccIndex - (8 bits) - used for requested ECC levels greater than 2.
	/// </remarks>
	internal class ClusterTableEntry
	{
		private byte rows; 
		private byte columns; 
		private byte errorCorrectionCodewords; 
		private byte leftRAPStartIndex;	//for decoding
		private byte centerRAPStartIndex;//for decoding
		private byte rightRAPStartIndex;	//for decoding
		private byte startClusterIndex;	//for decoding
		/// <summary>
		/// For level 2 the remarks say this index is calculated, so the stored value applies only
		/// to higher levels.
		/// </summary>
		private byte eccIndex;	//Used for requested ECC levels greater then 2, 
		// for level 2 it is calculated.

		// Constructor requires full initialization.
		/// <summary>Creates a new instance of the ClusterTableEntry.</summary>
		/// <param name="symbolColumns">The symbol columns</param>
		/// <param name="symbolRows">The symbol rows.</param>
		/// <param name="errorCorrectionCodewords">The error correction codewords.</param>
		/// <param name="leftRAPStartIndex">The left RAP start index</param>
		/// <param name="centerRAPStartIndex">The center RAP start index.</param>
		/// <param name="rightRAPStartIndex">The right RAP start index.</param>
		/// <param name="startClusterIndex">The start cluster index.</param>
		/// <param name="eccIndex">The ECC index.</param>
		public ClusterTableEntry(
			byte symbolColumns,
			byte symbolRows,
			byte errorCorrectionCodewords,
			byte leftRAPStartIndex,
			byte centerRAPStartIndex,
			byte rightRAPStartIndex,
			byte startClusterIndex,
			byte eccIndex
			)
		{
			// The constructor takes columns before rows, the reverse of the field order, so
			// arguments must be passed columns first.
			this.rows = symbolRows; 
			this.columns = symbolColumns;
			this.errorCorrectionCodewords = errorCorrectionCodewords;
			this.leftRAPStartIndex = leftRAPStartIndex; 
			this.centerRAPStartIndex = centerRAPStartIndex; 
			this.rightRAPStartIndex = rightRAPStartIndex;
			this.startClusterIndex = startClusterIndex; 
			this.eccIndex = eccIndex;

		}

		internal int SymbolRows { get { return rows; } }
		internal int SymbolColumns { get { return columns; } }
		internal int ErrorCorrectionCodewords { get { return errorCorrectionCodewords; } }
		internal int LeftRAPStartIndex { get { return leftRAPStartIndex; } }
		internal int CenterRAPStartIndex { get { return centerRAPStartIndex; } }
		internal int RightRAPStartIndex { get { return rightRAPStartIndex; } }
		internal int StartClusterIndex { get { return startClusterIndex; } }
		internal int EccIndex { get { return eccIndex; } }

		/// <summary>
		/// The codewords of the symbol that are left for data once the error correction
		/// codewords are taken.
		/// </summary>
		internal int DataCodewords { get { return rows * columns - errorCorrectionCodewords; } }
	}
}

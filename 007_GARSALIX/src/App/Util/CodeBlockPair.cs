using Images;
using Bookmarks;

namespace App.Util
{
	/// <summary>
	/// Pairs a block of data with its error correction block.
	/// </summary>
	internal sealed class CodeBlockPair
	{
		private DataBlock dataBytes;
		private DataBlock errorCorrectionBytes;

		/// <summary>
		/// Both blocks are kept as given, with no copy or null check.
		/// </summary>
		internal CodeBlockPair(DataBlock data, DataBlock errorCorrection)
		{
			dataBytes = data;
			errorCorrectionBytes = errorCorrection;
		}
	}
}

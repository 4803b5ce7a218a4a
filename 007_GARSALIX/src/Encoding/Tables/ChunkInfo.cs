/*
 * Pairs a length with a byte array; nothing here keeps Length equal to Data.Length.
 */
namespace Encoding.Tables
{
	internal class ChunkInfo
	{
		internal int Length;
		internal byte[] Data;
	}
}

/*
 * Reads from a byte source by position: length, seek, single bytes, integers and blocks.
 */
namespace Readers
{
	internal interface IByteSource
	{
		int Length();
		short ReadInt16();
		int ReadInt32();
		int ReadPosition();
		int ReadOffset();
		void Seek(int position);
		byte Read();
		void ReadBlock(byte[] buffer, int offset, int count);
	}
}

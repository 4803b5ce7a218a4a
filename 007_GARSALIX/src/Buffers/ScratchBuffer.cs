/*
 * Holds a byte array of 512 bytes allocated with each instance.
 */
namespace Buffers
{
	internal class ScratchBuffer
	{
		internal byte[] Bytes = new byte[512];
	}
}

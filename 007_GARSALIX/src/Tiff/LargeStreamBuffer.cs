/*
 * A StreamBuffer with a 65536-byte buffer in place of the default 4096.
 */
namespace Tiff
{
    internal class LargeStreamBuffer : CharacterSets.StreamBuffer
    {
        public LargeStreamBuffer() : base(65536)
        {
        }
    }
}

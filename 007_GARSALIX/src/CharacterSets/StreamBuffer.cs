/*
 * A byte buffer with window bounds and bit-buffer fields, sized at 4096 bytes unless a size is
 * given.
 */
namespace CharacterSets
{
    internal class StreamBuffer
    {
        public StreamBuffer() : this(4096)
        {
        }

        public StreamBuffer(int bufsize)
        {
            // A negative size throws OverflowException, and zero gives an empty buffer.
            this.buffer = new byte[bufsize];
        }

        protected byte[] buffer;

        private int windowStart;

        private int windowEnd;

        private uint bitBuffer;

        private int bitsInBuffer;
    }
}

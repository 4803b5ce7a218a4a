/*
 * Fields for reading bits from input between start and end, with pending bits held in bitBuffer.
 */
namespace CharacterSets
{
    internal class BitReader
    {
        public BitReader()
        {
        }

        private byte[] input;

        private int start;

        private int end;

        private uint bitBuffer;

        private int bitCount;
    }
}

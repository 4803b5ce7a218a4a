/*
 * Pairs a short bit value with a short length, both public fields.
 */
namespace Cloning
{
    class CodeEntry
    {
        public short Bits;
        public short Length;
        internal CodeEntry(short bits, short n)
        {
            this.Bits = bits;
            this.Length = n;
        }
    }
}

/*
 * Holds a mutable pair of 16-bit values, X and Y, set at construction.
 */
namespace BitGrids
{
    internal class ShortPair
    {
        public short X;
        public short Y;

        internal ShortPair(short newX, short newY)
        {
            X = newX;
            Y = newY;
        }
    }
}

/*
 * Holds the state for decoding a DEFLATE dynamic block header. The mode field steps through the
 * read-state constants while the counts and code lengths are collected.
 */
namespace Brushes
{
    internal class Inflater
    {
        public Inflater()
        {
        }

        /// <summary>
        /// Values for mode, running from reading the literal count to reading repeats.
        /// </summary>
        private const int ReadLiteralCount = 0;

        private const int ReadDistanceCount = 1;

        private const int ReadBitLengthCount = 2;

        private const int ReadBitLengths = 3;

        private const int ReadLengths = 4;

        private const int ReadRepeats = 5;

        private byte[] bitLengths;

        private byte[] literalDistanceLengths;

        private Code16KSymbols.HuffmanTree bitLengthTree;

        private int mode;

        private int literalCount;

        private int distanceCount;

        private int bitLengthCount;

        private int totalCount;

        private int repeatSymbol;

        private byte lastLength;

        private int position;

        /// <summary>
        /// Indexed by repeat symbol minus 16. For example, symbol 18 has a minimum of 11 and 7
        /// extra bits, so it repeats from 11 up to 11+127 = 138 times.
        /// </summary>
        private static readonly int[] repeatMinimums = new int[]
        {
            3,
            3,
            11
        };

        private static readonly int[] repeatBits = new int[]
        {
            2,
            3,
            7
        };

        /// <summary>
        /// The order, defined by DEFLATE, in which the lengths of the code-length codes appear in
        /// the stream.
        /// </summary>
        private static readonly int[] bitLengthOrder = new int[]
        {
            16,
            17,
            18,
            0,
            8,
            7,
            9,
            6,
            10,
            5,
            11,
            4,
            12,
            3,
            13,
            2,
            14,
            1,
            15
        };
    }
}

/*
 * Holds the state for packing codes of growing bit width into an output stream. Only fields are
 * declared here.
 */
using System.IO;

namespace App.Util
{
    internal class DeflateWriter
    {
        private byte[][] stringTable;

        private byte[] currentBytes;

        private Stream outputStream;

        private int tableIndex;

        private int codeBitLength = 9;

        private int bitBuffer;

        private int bitCount;

        private int nextCode;

        /// <summary>
        /// Each mask is 2^n - 1 for n from 9 to 12. The first one matches codeBitLength's starting
        /// width of 9.
        /// </summary>
        internal int[] windowMasks = new int[]
        {
            511,
            1023,
            2047,
            4095
        };
    }
}

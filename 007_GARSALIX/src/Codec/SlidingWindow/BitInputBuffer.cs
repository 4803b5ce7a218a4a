/*
 * Serves bits least significant first from a byte array supplied by the caller, keeping them in a
 * uint and refilling two bytes at a time. SetInput and ReadAlignedBytes keep the unread part of
 * the array at an even length by moving a stray byte into the bit buffer, so PeekBits can take a
 * byte pair without passing the end. Callers peek, then drop the bits they used; to read raw bytes
 * they call AlignToByte and then ReadAlignedBytes.
 */
using System;

namespace Codec.SlidingWindow
{
    /// <summary>
    /// Supplies input bits, least significant bit first, from a byte array.
    /// </summary>
    internal class BitInputBuffer
    {
        private byte[] window;
        private int windowStart;
        private int windowEnd;
        private uint buffer;
        private int bitsInBuffer;

        public BitInputBuffer()
        {
        }

        /// <summary>
        /// Refills at most once, so count can be no more than the buffered bits plus 16; it returns
        /// -1 when more bits are needed and the array is used up. Example: with 3 bits 0b101
        /// buffered, the bytes 0x34 and 0x12 make the buffer 0x91A5 with 19 bits, and PeekBits(5)
        /// returns 5.
        /// </summary>
        public int PeekBits(int count)
        {
            if (bitsInBuffer < count)
            {
                if (windowStart == windowEnd)
                    return -1;
                uint low = (uint)(window[windowStart++] & 0xff);
                uint high = (uint)(window[windowStart++] & 0xff);
                buffer |= (low | (high << 8)) << bitsInBuffer;
                bitsInBuffer += 16;
            }
            return (int)((long)buffer & ((1 << count) - 1));
        }

        /// <summary>
        /// Callers drop only bits that a PeekBits call has shown to be present.
        /// </summary>
        public void DropBits(int count)
        {
            buffer >>= count;
            bitsInBuffer -= count;
        }

        public int GetBitCount()
        {
            return bitsInBuffer;
        }

        public int GetAvailableBytes()
        {
            // Counts the unread bytes in the array plus the whole bytes held in the bit buffer.
            return windowEnd - windowStart + (bitsInBuffer >> 3);
        }

        /// <summary>
        /// Discards the bits left from a partly read byte, so for example 13 buffered bits become
        /// 8.
        /// </summary>
        public void AlignToByte()
        {
            buffer >>= bitsInBuffer & 7;
            bitsInBuffer &= ~7;
        }

        public bool IsEmpty()
        {
            return windowStart == windowEnd;
        }

        /// <summary>
        /// Returns the number of bytes copied, which is less than length when the input runs short.
        /// </summary>
        public int ReadAlignedBytes(byte[] output, int offset, int length)
        {
            if (length < 0)
                throw new ArgumentOutOfRangeException("length negative");
            if ((bitsInBuffer & 7) != 0)
                throw new InvalidOperationException("Bit buffer is not aligned!");

            int count = 0;
            // Bytes already in the bit buffer come first, since they precede the array's unread
            // bytes.
            while (bitsInBuffer > 0 && length > 0)
            {
                output[offset++] = (byte)buffer;
                buffer >>= 8;
                bitsInBuffer -= 8;
                length--;
                count++;
            }
            if (length == 0)
                return count;

            int available = windowEnd - windowStart;
            if (length > available)
                length = available;
            Array.Copy(window, windowStart, output, offset, length);
            windowStart += length;

            // If an odd number of bytes remain, one moves into the bit buffer so the rest stays
            // even for PeekBits.
            if (((windowStart - windowEnd) & 1) != 0)
            {
                buffer = (uint)(window[windowStart++] & 0xff);
                bitsInBuffer = 8;
            }
            return count + length;
        }

        /// <summary>
        /// The previous array must be used up first. An odd count puts the first byte straight into
        /// the bit buffer, above any bits already held.
        /// </summary>
        public void SetInput(byte[] data, int offset, int count)
        {
            if (windowStart < windowEnd)
                throw new InvalidOperationException("Old input was not completely processed");

            int end = offset + count;
            // Rejects a negative offset, a negative count (offset greater than end) and a range
            // that runs past data.
            if (0 > offset || offset > end || end > data.Length)
                throw new ArgumentOutOfRangeException();

            if ((count & 1) != 0)
            {
                buffer |= (uint)(data[offset++] & 0xff) << bitsInBuffer;
                bitsInBuffer += 8;
            }
            window = data;
            windowStart = offset;
            windowEnd = end;
        }
    }
}

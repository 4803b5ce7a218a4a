/*
 * A 32 KiB ring buffer that collects inflated output. Bytes and back-references enter through
 * Write, CopyMatch and ReadFrom, and ReadBytes hands the oldest unread bytes to the caller.
 * windowEnd is the next write slot and windowFilled counts bytes written but not yet read out.
 * Reading frees space, yet back-references can still reach bytes already handed out until they are
 * overwritten. Writes throw when the unread count would exceed the window size.
 */
using System;

namespace Codec.SlidingWindow
{
    /// <summary>
    /// Circular output window used while inflating data.
    /// </summary>
    internal class OutputWindow
    {
        /// <summary>
        /// Must stay a power of two, because WindowMask wraps positions with a bitwise and.
        /// </summary>
        private const int WindowSize = 32768;
        private const int WindowMask = WindowSize - 1;

        private byte[] window = new byte[WindowSize];
        private int windowEnd;
        private int windowFilled;

        public OutputWindow()
        {
        }

        public void Write(int value)
        {
            if (windowFilled++ == WindowSize)
                throw new InvalidOperationException("Window full");
            window[windowEnd++] = (byte)value;
            windowEnd &= WindowMask;
        }

        /// <summary>
        /// Copies byte by byte and wraps both positions, for matches that cross the end of the
        /// array.
        /// </summary>
        private void SlowRepeat(int repStart, int length, int distance)
        {
            while (length-- > 0)
            {
                window[windowEnd++] = window[repStart++];
                windowEnd &= WindowMask;
                repStart &= WindowMask;
            }
        }

        /// <summary>
        /// Copies length bytes starting distance bytes back from the write position. Example:
        /// distance 1 with length 4 repeats the last byte four times. The overlapping case is
        /// copied forward byte by byte so newly written bytes feed later ones, which a single
        /// Array.Copy would not reproduce.
        /// </summary>
        public void CopyMatch(int length, int distance)
        {
            if ((windowFilled += length) > WindowSize)
                throw new InvalidOperationException("Window full");

            int repStart = (windowEnd - distance) & WindowMask;
            int border = WindowSize - length;
            // Both ranges end before the end of the array, so this path needs no wrapping.
            if (repStart <= border && windowEnd < border)
            {
                if (length <= distance)
                {
                    Array.Copy(window, repStart, window, windowEnd, length);
                    windowEnd += length;
                }
                else
                {
                    while (length-- > 0)
                        window[windowEnd++] = window[repStart++];
                }
            }
            else
            {
                SlowRepeat(repStart, length, distance);
            }
        }

        /// <summary>
        /// Copies stored bytes from the input, limited by the request, the free space and the bytes
        /// the input has available. A copy that crosses the end of the array is split in two, and
        /// the second part is read only if the first came out whole. Returns the count copied.
        /// </summary>
        public int ReadFrom(BitInputBuffer input, int length)
        {
            length = Math.Min(Math.Min(length, WindowSize - windowFilled), input.GetAvailableBytes());
            int tailLength = WindowSize - windowEnd;
            int copied;
            if (length > tailLength)
            {
                copied = input.ReadAlignedBytes(window, windowEnd, tailLength);
                if (copied == tailLength)
                    copied += input.ReadAlignedBytes(window, 0, length - tailLength);
            }
            else
            {
                copied = input.ReadAlignedBytes(window, windowEnd, length);
            }
            windowEnd = (windowEnd + copied) & WindowMask;
            windowFilled += copied;
            return copied;
        }

        public int GetFreeSpace()
        {
            return WindowSize - windowFilled;
        }

        public int GetUsedCount()
        {
            return windowFilled;
        }

        /// <summary>
        /// Copies up to length of the oldest unread bytes, which start windowFilled bytes behind
        /// windowEnd. Example: with windowEnd 100, 300 bytes unread and length 250, copyEnd is 50,
        /// so 200 bytes come from the last 200 slots and 50 from slots 0 to 49, leaving 50 unread.
        /// </summary>
        public int ReadBytes(byte[] output, int offset, int length)
        {
            int copyEnd = windowEnd;
            if (length > windowFilled)
                length = windowFilled;
            else
                copyEnd = (windowEnd - windowFilled + length) & WindowMask;

            int copied = length;
            // A positive value means the range wraps, and that many bytes lie at the end of the
            // array.
            int tailLength = length - copyEnd;
            if (tailLength > 0)
            {
                Array.Copy(window, WindowSize - tailLength, output, offset, tailLength);
                offset += tailLength;
                length = copyEnd;
            }
            Array.Copy(window, copyEnd - length, output, offset, length);
            windowFilled -= copied;
            if (windowFilled < 0)
                throw new InvalidOperationException();
            return copied;
        }
    }
}

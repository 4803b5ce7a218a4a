/*
 * A 32768-byte circular window with end and fill markers.
 */
namespace PdfWriting
{
    internal class OutputWindow
    {
        public OutputWindow()
        {
        }

        private static int windowSize = 32768;

        /// <summary>
        /// Because the size is a power of two, masking with 32767 wraps an index. This field must
        /// stay after windowSize, or its initializer would read 0 and give -1.
        /// </summary>
        private static int windowMask = OutputWindow.windowSize - 1;

        private byte[] window = new byte[OutputWindow.windowSize];

        private int windowEnd;

        private int windowFilled;
    }
}

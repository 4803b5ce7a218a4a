namespace PdfWriting
{
    internal class SlidingWindow2
    {
        public SlidingWindow2()
        {
        }

        private static int windowSize = 32768;

        /// <summary>
        /// Static initializers run in textual order, so if this line were placed above windowSize,
        /// windowMask would become -1.
        /// </summary>
        private static int windowMask = SlidingWindow2.windowSize - 1;

        private byte[] window = new byte[SlidingWindow2.windowSize];

        private int windowEnd;

        private int windowFilled;
    }
}

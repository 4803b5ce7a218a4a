/*
 * Keeps doubles in an array allocated at construction. A lastIndex of -1 with a count of 0 marks
 * it empty, and the defaults are a size of 128 with trim off.
 */
namespace BitGrids
{
    class RingBuffer
    {
        bool trim;
        double[] values;
        int lastIndex;
        int count;

        public RingBuffer() : this(128, false) { }

        public RingBuffer(int initSize) : this(initSize, false) { }

        public RingBuffer(int initSize, bool trim)
        {
            this.values = new double[initSize];
            this.lastIndex = -1;
            this.count = 0;
            this.trim = trim;
        }
    }
}

namespace CanvasTextLayout
{
	/// <summary>
	/// A fixed array of doubles; m_top is -1 and m_count is 0 while it is empty.
	/// </summary>
	internal class RingBuffer
    {
        /// <summary>
        /// Specifies whether or not to ignore an underflow of the buffer.
        /// </summary>
        private bool m_ignoreUnderflow = false;

        /// <summary>
        /// Array to hold the buffer's contents.
        /// </summary>
        private double[] m_array;

        /// <summary>
        /// Holds the index of the last item stored. -1 if empty.
        /// </summary>
        private int m_top;

        /// <summary>
        /// Holds the number of items currently stored.
        /// </summary>
        private int m_count;

        /// <summary>
        /// Initializes a new instance of the <see cref="RingBuffer"/> class.
        /// </summary>
        public RingBuffer() : this(128)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RingBuffer"/> class
        ///   with a capacity equal to the capacity parameter.
        /// </summary>
        /// <param name="capacity">The initial number of elements that the buffer can contain.</param>
        public RingBuffer(int capacity)
            : this(capacity, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RingBuffer"/> class with
        ///   a capacity equal to the capacity parameter.
        /// </summary>
        /// <param name="capacity">The initial number of elements that the buffer can contain.</param>
        /// <param name="ignoreUnderflow">Specifies whether or not to ignore an underflow of the buffer.</param>
        public RingBuffer(int capacity, bool ignoreUnderflow)
        {
            // The capacity is fixed here, 128 by default; a negative capacity makes the array
            // allocation throw.
            this.m_array = new double[capacity];
            this.m_top = -1;
            this.m_count = 0;

            // define whether or not to ignore underflow
            this.m_ignoreUnderflow = ignoreUnderflow;
        }
	}
}

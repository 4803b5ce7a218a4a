namespace ErrorCorrection
{
    /// <summary>
    /// Holds one directory entry's tag, type, count and value offset.
    /// </summary>
    class TiffTagEntry
    {
        private int tag;
        private int type;
        private int count;
        private int valueOffset;
        internal TiffTagEntry()
        {
        }

        internal TiffTagEntry(int tag, int type, int count, int valueOffset)
        {
            this.tag = tag;
            this.type = type;
            this.count = count;
            this.valueOffset = valueOffset;
        }

        internal int Tag { get { return tag; } }
        /// <summary>The field type: 3 is SHORT, 4 is LONG.</summary>
        internal int Type { get { return type; } }
        internal int Count { get { return count; } }
        /// <summary>The value itself when it fits in 4 bytes, else the offset of the values.</summary>
        internal int ValueOffset { get { return valueOffset; } }
    }
}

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
    }
}

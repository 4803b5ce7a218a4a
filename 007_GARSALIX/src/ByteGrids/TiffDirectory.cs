using System.Collections.Generic;
using ErrorCorrection;

namespace ByteGrids
{
    class TiffDirectory
    {
        /// <summary>
        /// Keyed by tag number, so each tag maps to at most one entry.
        /// </summary>
        private Dictionary<int, TiffTagEntry> entries;
        private bool loaded = false;
        internal TiffDirectory()
        {
            this.entries = new Dictionary<int, TiffTagEntry>();
        }

        internal void AddEntry(TiffTagEntry entry)
        {
            this.entries[entry.Tag] = entry;
            this.loaded = true;
        }

        internal TiffTagEntry GetEntry(int tag)
        {
            TiffTagEntry entry;
            return this.entries.TryGetValue(tag, out entry) ? entry : null;
        }

        private int GetValue(int tag, int defaultValue)
        {
            TiffTagEntry entry = GetEntry(tag);
            return entry == null ? defaultValue : entry.ValueOffset;
        }

        internal int Width { get { return GetValue(256, 0); } }
        internal int Height { get { return GetValue(257, 0); } }

        /// <summary>
        /// The TIFF compression of a CCITT page (2 modified Huffman, 3 group 3, 4 group 4), and -2
        /// for every other compression.
        /// </summary>
        internal int Compression
        {
            get
            {
                int compression = GetValue(259, 1);
                return (this.loaded && compression >= 2 && compression <= 4) ? compression : -2;
            }
        }

        /// <summary>
        /// True for WhiteIsZero (photometric interpretation 0), where a 1 bit is black.
        /// </summary>
        internal bool BlackIs1 { get { return GetValue(262, 0) == 0; } }

        /// <summary>Without the tag, or with a larger value, a single strip holds all rows.</summary>
        internal int RowsPerStrip
        {
            get
            {
                int rows = GetValue(278, -1);
                return (rows <= 0 || rows > Height) ? Height : rows;
            }
        }
    }
}

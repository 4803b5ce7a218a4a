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
    }
}

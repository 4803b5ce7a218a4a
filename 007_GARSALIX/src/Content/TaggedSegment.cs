/*
 * Describes a segment by tag, flags, offset, length and raw bytes, and builds a one-line text
 * summary of it.
 */
using System;
using System.Globalization;

namespace Content
{
    internal partial class TaggedSegment
    {
        internal uint Tag;// Tag
        internal uint Flags;
        internal uint Offset;// Offset
        internal uint Length;// Length
        internal byte[] Data;
        public override string ToString()
        {
            CultureInfo culture = CultureInfo.InvariantCulture;

            // Flags and Data are left out, so Tag 5, Offset 16 and Length 4 give "...; Tag: 5;
            // Offset: 16; Length: 4".
            return string.Format(culture, "{0}; Tag: {1}; Offset: {2}; Length: {3}",
                TagName,
                Tag,
                Offset,
                Length
            );
        }
    }
}

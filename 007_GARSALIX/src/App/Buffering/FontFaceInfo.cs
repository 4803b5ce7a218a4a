/*
 * Plain public fields with no logic, describing a font face: minimum coordinates, version, glyph
 * count, checksum, flags, widths, style, weight and stretch.
 */
namespace App.Buffering
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class FontFaceInfo
    {
        #region Object Fields
        public double MinX;
        public double MinY;
        public ushort Version;

        public ushort GlyphCount;

        public uint Checksum;

        public uint Flags;

        public int[] Widths;

        public ushort Style;

        public int Weight;

        public int Stretch;
        #endregion
    }
    #endregion
}

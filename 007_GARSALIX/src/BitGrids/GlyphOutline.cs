/*
 * Plain holder for glyph metrics and outline data: sizes, ascent, descent, advance, index and
 * point arrays, command bytes and viewport bounds.
 */
namespace BitGrids
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class GlyphOutline
    {
        #region Object Fields
        public int Width;
        public int Height;
        public int Ascent;
        public int Descent;
        public int Advance;
        public ushort[] Indices;
        public ColorSpaces.Point[] Points;

        public byte[] Commands;
        public App.Forms.ViewportBounds[] Viewports;
        #endregion

        #region Object Methods
        public override string ToString()
        {
            // Returns the default object text, which is the type's full name.
            return base.ToString();
        }
        #endregion
    }
    #endregion
}

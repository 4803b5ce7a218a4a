/*
 * Plain holder for one array of 16-bit glyph indices; it has no logic.
 */
namespace App.Utilities
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class GlyphIndexMap
    {
        #region Object Fields
        public ushort[] GlyphIndices;
        #endregion
    }
    #endregion
}

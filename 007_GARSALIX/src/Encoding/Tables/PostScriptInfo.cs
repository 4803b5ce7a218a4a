/*
 * Plain holder for italic angle, underline position, first and last character codes, flags and an
 * array of glyph names.
 */
namespace Encoding.Tables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class PostScriptInfo
    {
        #region Object Fields
        public double ItalicAngle;
        public double UnderlinePosition;
        public int FirstChar;
        public int LastChar;
        public uint Flags;
        public string[] GlyphNames;
        #endregion
    }
    #endregion
}

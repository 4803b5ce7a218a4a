/*
 * Declares two internal classes with empty constructors: CryptoTables, whose static fields hold
 * arrays of character rows, single characters and name strings, and FontSpec, which holds a font
 * name, style, size and font object for each instance. Neither constructor assigns anything, so
 * every field keeps its default null or zero value until some other code sets it.
 */
namespace App.Utilities
{
    internal class CryptoTables
    {
        internal static char[][] rowTablesPrimary;
        internal static char[] separatorChars;
        internal static char[] delimiterChars;
        internal static string[] keywordNames;
        internal static char[] operatorChars;
        internal static string[] operatorNames;
        internal static char[] whitespaceChars;
        internal static char[] terminatorChars;
        internal static char[][] secondaryCharRows;
        internal static char[][] tertiaryCharRows;
        internal static char[][] quaternaryCharRows;
        internal static char[][] charRowsB;
        internal static char[][] charRowsC;
        internal static char[][] charRowsD;
        internal static char[][] charRowsE;
        internal static char[][] charRowsF;
        internal static char[][] charRowsG;
        internal static char[][] charRowsH;

        public CryptoTables()
        {
        }
    }
}

namespace App.Utilities
{
    internal class FontSpec
    {
        private string _fontName;
        private string _fontStyle;
        private double _fontSize;
        private GARSALIX.Components.PDF4NET.Graphics.Fonts.PDFFontBase _font;

        public FontSpec()
        {
        }
    }
}

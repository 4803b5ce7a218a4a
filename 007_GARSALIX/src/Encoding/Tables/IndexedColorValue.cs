/*
 * A colour value that points at an entry of an IndexedColorSpace by index. The one-argument form
 * leaves the index at 0.
 */
namespace Encoding.Tables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class IndexedColorValue : App.Utilities.ColorValue
    {
        #region Object Fields
        private ColorSpaces.IndexedColorSpace bCs;
        private int idx;
        #endregion

        #region Object Constructors
        public IndexedColorValue(ColorSpaces.IndexedColorSpace bCs)
        {
            this.bCs = bCs;
        }

        public IndexedColorValue(int idx, ColorSpaces.IndexedColorSpace bCs)
            : this(bCs)
        {
            this.idx = idx;
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            // An integer formats with no decimals under this pattern, so an index of 7 prints as
            // "7"; the colour space is not consulted.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######}", idx);
        }
        #endregion
    }
    #endregion
}

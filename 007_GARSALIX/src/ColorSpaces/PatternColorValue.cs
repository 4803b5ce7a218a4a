/*
 * A colour value that holds a tiling pattern byte array by reference. Unlike the numeric colour
 * values, its ToString returns fixed text instead of components.
 */
namespace ColorSpaces
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class PatternColorValue : App.Utilities.ColorValue
    {
        #region Object Fields
        private byte[] tilingPattern;
        #endregion

        #region Constructors
        public PatternColorValue(byte[] tilingPattern)
        {
            this.tilingPattern = tilingPattern;
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            return "Pattern color";
        }
        #endregion
    }
    #endregion
}

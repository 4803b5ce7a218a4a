/*
 * A four-component CMYK colour value that stores its components as given, without clamping.
 * ToString prints them space-separated in invariant culture, with up to six decimals.
 */
namespace App.Utilities
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class CmykColorValue : ColorValue
    {
        #region Object Fields
        private double cyan;
        private double magenta;
        private double yellow;
        private double black;
        #endregion

        #region Object Constructors
        public CmykColorValue()
        {
            // The parameterless form is full black: cyan, magenta and yellow are 0 and black is 1,
            // so ToString gives "0 0 0 1".
            this.cyan = this.magenta = this.yellow = 0;
            this.black = 1;
        }

        public CmykColorValue(double cyan, double magenta, double yellow, double black)
        {
            this.cyan = cyan;
            this.magenta = magenta;
            this.yellow = yellow;
            this.black = black;
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} {3:0.######}", cyan, magenta, yellow, black);
        }
        #endregion
    }
    #endregion
}

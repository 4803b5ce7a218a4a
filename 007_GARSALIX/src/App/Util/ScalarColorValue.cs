/*
 * A single-component colour value, stored as given without clamping, unlike RgbColorValue. The
 * parameterless form is 0.
 */
namespace App.Util
{
    #region Using Directives
    using System;
    #endregion

    #region forms

    internal class ScalarColorValue : App.Utilities.ColorValue
    {
        #region Object Fields
        private double c;
        #endregion

        #region Object Constructors

        public ScalarColorValue()
            : this(0)
        {
        }

        public ScalarColorValue(double d)
        {
            this.c = d;
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            // Invariant culture, up to six decimals: 0.25 prints as 0.25 and 1/3 as 0.333333.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######}", c);
        }
        #endregion

    }
    #endregion
}

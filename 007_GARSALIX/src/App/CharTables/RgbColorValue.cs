/*
 * An RGB colour value whose components are clamped into 0 to 1 by the setters. ToString prints the
 * three components space-separated in invariant culture, with up to six decimals.
 */
namespace App.CharTables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal partial class RgbColorValue : App.Utilities.ColorValue
    {
        #region Object Fields
        private double B;
        private double G;
        private double R;
        #endregion

        #region Object Constructors
        public RgbColorValue()
        {
            // Sets black directly, without going through the clamping setters.
            this.R = this.G = this.B = 0;
        }

        /// <summary>
        /// Goes through the setters, so out-of-range input is clamped; for example (1.5, -0.2, 0.4)
        /// stores 1, 0 and 0.4.
        /// </summary>
        public RgbColorValue(double R, double G, double B)
        {
            this.SetRed(R);
            this.SetGreen(G);
            this.SetBlue(B);
        }

        /// <summary>
        /// Components are kept in the range 0 to 1.
        /// </summary>
        internal void SetRed(double value)
        {
            // Min is applied first, then Max: 1.7 becomes 1 and -3 becomes 0. A NaN input stays
            // NaN, because Math.Min and Math.Max both return NaN for it.
            this.R = Math.Max(0, Math.Min(1, value));
        }

        internal void SetGreen(double value)
        {
            this.G = Math.Max(0, Math.Min(1, value));
        }

        internal void SetBlue(double value)
        {
            this.B = Math.Max(0, Math.Min(1, value));
        }
        #endregion

        #region Object Methods
        public override string ToString()
        {
            // Invariant culture keeps a dot as the decimal separator, and the 0.###### pattern
            // drops trailing zeros; for example 0.5, 1 and 0.1234567 print as "0.5 1 0.123457".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######}", R, G, B);
        }
        #endregion
    }
    #endregion
}

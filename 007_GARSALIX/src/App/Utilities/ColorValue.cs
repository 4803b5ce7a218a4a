namespace App.Utilities
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal abstract partial class ColorValue
    {
        #region Object Constructors
        protected ColorValue()
        {
        }

        /// <summary>
        /// A copy of the colour, so a saved graphics state keeps its own.
        /// </summary>
        internal virtual ColorValue Clone()
        {
            return (ColorValue)MemberwiseClone();
        }
        #endregion
    }
    #endregion
}

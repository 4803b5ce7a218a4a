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
        #endregion
    }
    #endregion
}

/*
 * Abstract base for function objects built from PDF function definitions. It holds decode low and
 * range arrays and leaves the rest of construction to subclasses.
 */
namespace Annotations
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal abstract partial class FunctionBase
    {
        #region Object Fields
        private double[] DecodeLow;
        private double[] DecodeRange;
        #endregion

        #region Object Constructors
        protected FunctionBase()
        {
        }
        #endregion
    }
    #endregion
}

/*
 * Plain data holder for a scale factor and four 16-bit unsigned size and offset values; it has no
 * behaviour.
 */
namespace App.Internals
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class FontHeader
    {
        #region Object Fields
        public double Scale;
        public ushort Width;
        public ushort Height;
        public ushort XOffset;
        public ushort YOffset;
        #endregion
    }
    #endregion
}

/*
 * Plain holder pairing a font size with an unsigned index; it has no logic of its own.
 */
namespace App.CharTables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class SimpleFontInfo
    {
        #region Object Fields
        public double Size;

        public uint Index;
        #endregion
    }
    #endregion
}

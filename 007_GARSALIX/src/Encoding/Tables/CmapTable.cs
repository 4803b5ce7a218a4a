/*
 * Plain holder of a cmap table's version, subtable count and array of CmapSubtable records.
 */
namespace Encoding.Tables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class CmapTable
    {
        #region Object Fields
        public double Version;

        public ushort TableCount;
        public Bits.CmapSubtable[] Subtables;
        #endregion
    }
    #endregion
}

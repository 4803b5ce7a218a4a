/*
 * Plain data record with four unsigned fields: tag, checksum, offset and length. It has no
 * behaviour.
 */
namespace App.CharTables
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class TableRecord
    {
        #region Object Fields
        public uint Tag;

        public uint Checksum;

        public uint Offset;

        public uint Length;
        #endregion
    }
    #endregion
}

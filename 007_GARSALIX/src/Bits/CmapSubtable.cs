/*
 * Plain record of a cmap subtable's platform and encoding ids, offset, format, length, and start
 * and end code arrays.
 */
namespace Bits
{
    #region Using Directives
    using System;
    #endregion

    #region forms
    internal class CmapSubtable
    {

        #region Object Fields
        public ushort PlatformId;

        public ushort EncodingId;

        public int Offset;

        public ushort Format;

        public ushort Length;

        public ushort[] StartCodes;

        public ushort[] EndCodes;
        #endregion

    }
    #endregion
}

/*
 * Builds a code table with one range spanning every two-byte code.
 */
using Images;

namespace ColorSpaceModels
{
    internal class CodeTable
    {
        #region Private Fields

        private CodeRange[] codeRanges;

        #endregion

        #region Constructors
        protected CodeTable()
        {
            CodeRange secondByteMapDefn = new CodeRange();
            secondByteMapDefn.CodeLength = 2;
            secondByteMapDefn.Start = new byte[]{0,0};
            secondByteMapDefn.End = new byte[]{255,255};
            // Packs the bytes first byte highest: start 0, end 255*256+255 = 65535; skipping it
            // leaves both at 0.
            secondByteMapDefn.UpdateBounds();
            codeRanges = new CodeRange[] { secondByteMapDefn };
        }
        #endregion
    }
}

using System;
using System.Globalization;

namespace CosInternal
{
    /// <summary>
    /// Definition of a subfield in a single-byte CMap.
    /// </summary>
    internal class CodeMap
    {
        #region Private Fields
        private byte[] startBytes;
        private int start;
        private byte[] endBytes;
        private int end;
        /// <summary>
        /// codes and values stay null until they are assigned.
        /// </summary>
        private int[] codes;
        private int[] values;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CodeMap"/> class.
        /// </summary>
        internal CodeMap()
        {
        }
        #endregion

        #region Class Methods
        public override string ToString()
        {
            // This reads codes[0], so it throws while codes is null or empty; the same value is
            // shown both as a number and as a char.
            return String.Format(CultureInfo.InvariantCulture, "Start: {0}; End: {1}; Code: {2}; Char: {3}", start, end, codes[0], (char)codes[0]);
        }
        #endregion
    }
}

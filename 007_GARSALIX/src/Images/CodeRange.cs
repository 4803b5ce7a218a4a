using System;
using System.Collections.Generic;
using System.Globalization;

namespace Images
{
    /// <summary>
    /// Definition of a subfield in a two-byte CMap.
    /// </summary>
    internal class CodeRange
    {
        #region Private Fields

        // Length of codes in bytes
        private int codeLength;
        private byte[] startBytes;
        /// <summary>
        /// start and end hold the integer forms of startBytes and endBytes, and ToString reports
        /// only these integer values.
        /// </summary>
        private int start;
        private byte[] endBytes;
        private int end;
        private List<object> entries;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CodeRange"/> class.
        /// </summary>
        internal CodeRange()
        {
            // Codes default to one byte, so two-byte ranges must set CodeLength explicitly.
            codeLength = 1;
            // The list is created here so ToString can read its Count before any entries are
            // added.
            entries = new List<object>();
        }
        #endregion

        #region Properties
        internal int CodeLength
        {
            get { return codeLength; }
            set { codeLength = value; }
        }

        internal byte[] Start
        {
            get { return startBytes; }
            set { startBytes = value; }
        }

        internal byte[] End
        {
            get { return endBytes; }
            set { endBytes = value; }
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Sets the integer forms of the start and end codes from their bytes, first byte highest.
        /// </summary>
        internal void UpdateBounds()
        {
            start = 0;
            end = 0;
            for (int i = 0; i < startBytes.Length; i++)
                start = (start << 8) | startBytes[i];
            for (int i = 0; i < endBytes.Length; i++)
                end = (end << 8) | endBytes[i];
        }

        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "Start: {0}; End: {1}; Code length: {2}; Entries: {3}", start, end, codeLength, entries.Count);
        }
        #endregion
    }
}

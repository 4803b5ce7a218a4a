using System;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    using GARSALIX.Components.PDF4NET.Security;

    using System.Collections.Generic;
    /// <summary>
    /// Class which represents PDF name
    /// </summary>
    public class PDFName : PDFObject
    {
        /// <summary>
        /// The value of PDF name
        /// </summary>
        string _value;
        #region Constructors ========================================

        /// <summary>
        /// This is a default constructor for the <see cref="PDFName"/> class.
        /// </summary>
        public PDFName()
        {
        }

        /// <summary>
        /// This is a constructor for the <see cref="PDFName"/> class.
        /// </summary>
        /// <param name="value">Name value.</param>
        public PDFName(string value)
        {
            Value = value;
        }
        #endregion

        #region Properties ==========================================
        /// <summary>
        /// This property returns the PDF operator name.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                // Every name must begin with "/"; a lone "/" is accepted here, although a
                // dictionary key would reject it.
                if (value == null || value.Length == 0)
                    throw new InvalidPDFValueException("Value property cannot be null or empty.");
                if (!value.StartsWith("/"))
                    throw new InvalidPDFValueException("Value property must start with /.");

                _value = value;
            }
        }
        #endregion

        #region PDFObject overrides ======================================
        /// <summary>
        /// This function returns the text representation of the PDF name.
        /// </summary>
        /// <returns>The string represenatation of name </returns>
        public override string ToString()
        {
            // The stored text already includes the slash, so it is written exactly as stored.
            return _value;
        }
        #endregion

        #region Internal functions =====================================

        /// <summary>
        /// The function returns the length of the buffer required to output the PDF name object.
        /// </summary>
        /// <param name="countedObjects">Collection of objects which were already counted.</param>
        /// <returns>The function returns the length of the buffer required to output the PDF name object.</returns>
        internal override long CountObjects(
            Dictionary<PDFObject, bool> countedObjects)
        {
            // The length in characters; names are written as this text, with no escaping.
            return _value.Length;
        }

        internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            WriteValueToStream(saveSession.DestinationStream, this.ToString());
        }
        #endregion

        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            PDFName clone = new PDFName();
            // Going through the property re-checks the name; a clone of an unset name throws here.
            clone.Value = this.Value;
            return clone;
        }

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFName name = objectToMatch as PDFName;
            if (name == null)
                return false;
            return name.Value == this.Value;
        }

        internal override PDFObject GetSelf()
        {
            return new PDFName(_value);
        }
    }
}

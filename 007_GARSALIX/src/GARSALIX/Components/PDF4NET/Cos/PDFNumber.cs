using System;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    using System.Collections.Generic;
    using System.Globalization;
    using GARSALIX.Components.PDF4NET.Security;
    /// <summary>
    /// This class represents PDF number.
    /// </summary>
    public class PDFNumber : PDFObject
    {
        double _value;
        /// <summary>
        /// The format gives at most nine decimals and drops trailing zeros, so 1.50 prints as "1.5"
        /// and 2.0 prints as "2".
        /// </summary>
        string _format = "0.#########";
        bool _forceFloat;

        /// <summary>
        /// This is a default constructor for the PDFNumber type.
        /// </summary>
        public PDFNumber()
        {
        }

        /// <summary>
        /// This is a constructor which takes the number as input.
        /// </summary>
        /// <param name="_value">The Number Value.</param>
        public PDFNumber(double _value)
        {
            this._value = _value;
        }

        /// <summary>
        /// This property gets and sets the value of the PDF number.
        /// </summary>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }
        internal bool ForceFloat
        {
            get { return _forceFloat; }
            set
            {
                _forceFloat = value;
                if (_forceFloat)
                    _format = "0.0########";
                else
                    _format = "0.#########";
            }
        }

        #region PDFObject overrides ======================================

        /// <summary>
        /// This function is used to get the string representation of the PDF 
        /// number object.
        /// </summary>
        /// <returns>This function returns the String representation of the PDF
        /// Number object.</returns>
        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal separator whatever the system locale
            // is.
            return _value.ToString(_format, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Internal functions =====================================

        /// <summary>
        /// The function returns the length of the buffer required to output the PDF number.
        /// </summary>
        /// <param name="countedObjects">Collection of objects which were already counted.</param>
        /// <returns>The function returns the length of the buffer required to output the PDF number.</returns>
        internal override long CountObjects(
            Dictionary<PDFObject, bool> countedObjects)
        {
            // The size comes from the same formatted text that WriteTo writes, so the two always
            // agree.
            return this.ToString().Length;
        }

        internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            WriteValueToStream(saveSession.DestinationStream, this.ToString());
        }
        #endregion

        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            // Clone copies only the value; the ForceFloat setting is not kept, so the clone prints
            // with the default format.
            PDFNumber clone = new PDFNumber();
            clone.Value = this.Value;
            return clone;
        }

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFNumber numObj = objectToMatch as PDFNumber;
            if (numObj == null)
                return false;
            return numObj.Value == this.Value;
        }

        internal override PDFObject GetSelf()
        {
            return new PDFNumber(_value);
        }
    }
}

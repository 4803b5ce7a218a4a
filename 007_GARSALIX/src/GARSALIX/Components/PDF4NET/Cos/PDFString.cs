using System;
using Annotations;
using ByteGrids;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
    using GARSALIX.Components.PDF4NET.Security;
using System.Collections.Generic;

    /// <summary>
    /// This class represents PDF string. PDF string is the logical representation of PDF strings.
    /// PDF string can be a plain ASCII string or it can be a binary string which is represented 
    /// in a form of a HEX string. Value property provides the text representation of PDF string
    /// is such text exists. If the PDF string is in HEX format BinaryValue proeperty of this clas
    /// exposes the content of this HEX string.
    /// </summary>
    public class PDFString : PDFObject
    {
        /// <summary>
        /// String element of PDF string.
        /// </summary>
        string _value;
        /// <summary>
        /// Binary element of PDF string if PDF string is non character string.
        /// </summary>
        byte[] _binaryValue;


        #region Constructors ============================================
        /// <summary>
        /// This is a default constructor for the <see cref="PDFString"/> class.
        /// </summary>
        public PDFString()
        {
        }

        /// <summary>
        /// This is a constructor for the <see cref="PDFString"/> class.
        /// </summary>
        /// <param name="value">String value.</param>
        public PDFString(string value)
        {
            _value = value;
        }

        /// <summary>
        /// This is a constructor for the <see cref="PDFString"/> class.
        /// </summary>
        /// <param name="binaryValue">Binary value.</param>
        internal PDFString(byte[] binaryValue)
        {
            _binaryValue = binaryValue;
        }

        #endregion

        #region Properties ==============================================
        /// <summary>
        /// This property exposes the text representation of the PDF string itself.
        /// If PDF string itself is a non charcater string this property should be checked
        /// for null. Property BinaryValue will have PDF string content in this case.
        /// If this property is not NULL then property BinaryValue is expected to be NULL.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Setting text clears the binary form, so the two representations never hold data
                // at the same time after this setter runs.
                _binaryValue = null;
            }
        }

        /// <summary>
        /// The property is used by internal parser and PDF framework to retrieve the
        /// raw content of PDF after reading it from the stream. This property should 
        /// not be used by user code, becuase it cannot be atuo detected. For constructing
        /// a HEX PDF string use Value property and pass a regular ASCII string.
        /// If this property is not NULL then property Value is expected to be NULL.
        /// </summary>
        internal byte[] BinaryValue
        {
            get
            {
                return _binaryValue;
            }
            set
            {
                this._binaryValue = value;
            }
        }
        #endregion

        #region PDFObject overrides ======================================
        /// <summary>
        /// This function returns the text representation of PDF string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _value;
        }
        #endregion

        #region Internal functions =====================================
        /// <summary>
        /// The function returns the length of the buffer required to output the PDF string.
        /// </summary>
        /// <param name="countedObjects">Collection of objects which were already counted.</param>
        /// <returns>The function returns the length of the buffer required to output the PDF string.</returns>
        internal override long CountObjects(
            Dictionary<PDFObject, bool> countedObjects)
        {
            // Binary data, when present, takes priority over the text. The count covers only the
            // content bytes, not the parentheses or any escape characters.
            byte[] data = global::StreamFilters.DateFormatter.EncodeText(_value);
            if (_binaryValue != null)
                data = _binaryValue;
            return data.Length ;
        }

        internal override void SaveObject(
            PdfSaveSession saveSession,
            PDFSecurityManager sm,
            long objectId)
        {
            byte[] data = global::StreamFilters.DateFormatter.EncodeText(_value);
            if (_binaryValue != null)
                data = _binaryValue;

            // The data is encrypted before escaping, so special bytes produced by encryption are
            // escaped as well and the string still parses.
            if (sm != null) data = sm.EncryptObject(data, (int)objectId, 0);

            saveSession.DestinationStream.WriteByte((byte)'(');
            for (int i = 0; i < data.Length; i++)
            {
                // Line breaks and other control bytes are written as backslash escapes so the
                // literal string stays on one line.
                if (data[i] == '\n')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'n');
                }
                else if (data[i] == '\r')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'r');
                }
                else if (data[i] == '\t')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'t');
                }
                else if (data[i] == '\b')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'b');
                }
                else if (data[i] == '\f')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'f');
                }
                else if (data[i] == '\\')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                }
                else if (data[i] == '(')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)'(');
                }
                else if (data[i] == ')')
                {
                    saveSession.DestinationStream.WriteByte((byte)'\\');
                    saveSession.DestinationStream.WriteByte((byte)')');
                }
                else
                {
                    saveSession.DestinationStream.WriteByte((byte)data[i]);
                }
            }
            saveSession.DestinationStream.WriteByte((byte)')');
        }
        #endregion
        internal override PDFObject Clone(ObjectDictionary cloningCache)
        {
            PDFString clone = new PDFString();
            // Value is set first, because setting it clears the binary form.
            clone.Value = this.Value;
            // The binary data is copied into a new array, so the clone does not share a buffer
            // with this string.
            if (this.BinaryValue != null)
            {
                byte[] binValue = new byte[this.BinaryValue.Length];
                Array.Copy(this.BinaryValue, binValue, binValue.Length);
                clone.BinaryValue = binValue;

            }

            return clone;
        }

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFString strObj = objectToMatch as PDFString;
            if (strObj == null)
                return false;
            // The bytes are compared as well as the text, so two binary-only strings, whose Value
            // is null, match only when their bytes are equal.
            return strObj.Value == this.Value && PDFCosObject.EqualBytes(strObj.BinaryValue, this.BinaryValue);
        }

        internal override PDFObject GetSelf()
        {
            PDFString copy = new PDFString(_value);
            // Unlike Clone, Duplicate shares the same binary array with the copy.
            copy.BinaryValue = _binaryValue;
            return copy;
        }
    }
}

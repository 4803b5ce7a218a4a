/*
 * Wraps a string as a PDF object whose text form is the stored string. It matches another object
 * only when both are text objects with equal values.
 */
using GARSALIX.Components.PDF4NET.Cos;
namespace PdfWriting
{
    internal partial class PDFTextObject : PDFObject
    {
        string _value;

        internal PDFTextObject()
            : base()
        { }

        internal PDFTextObject(string value)
        {
            Value = value;
        }

        #region PDFObject overrides ======================================
        public override string ToString()
        {
            // Returns null when no value has been set, as after the default constructor.
            return _value;
        }
        #endregion

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            PDFTextObject textDoc = objectToMatch as PDFTextObject;
            if (textDoc == null)
                return false;
            return textDoc.Value == this.Value;
        }
    }
}

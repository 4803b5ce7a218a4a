/*
 * A barcode field keeps its data as a string internal value, with a barcode type that starts as
 * Unknown and is set through the internal _Type setter. Writing Data goes through
 * SetInternalValue. That method ignores writes to read-only or protected fields, accepts only
 * strings or null, and then rewrites the template value node and syncs the AcroForm field.
 */
using System;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents a XFA barcode field.
    /// </summary>
    public class XFABarcodeField : XFAField
    {
        private XFABarcodeType barcodeType;

        #region Construction

        internal XFABarcodeField()
            : base()
        {
            barcodeType = XFABarcodeType.Unknown;
            this.valueType = XFAContentType.Text;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the data in this barcode field.
        /// </summary>
        public string Data
        {
            // A null internal value gives null Data rather than an empty string.
            get { return internalValue != null ? internalValue.ToString() : null; }
            set { SetInternalValue(value); }
        }

        /// <summary>
        /// Gets the XFA barcode type for this field.
        /// </summary>
        public XFABarcodeType Type
        {
            get { return barcodeType; }
        }

        internal XFABarcodeType _Type
        {
            set { barcodeType = value; }
        }
        #endregion

        #region Methods

        protected override void SetInternalValue(object internalValue)
        {
            if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                return;

            // Any non-string value, such as an int, throws ArgumentException instead of being
            // converted.
            if ((internalValue is string) || (internalValue == null))
            {
                this.internalValue = internalValue;
                // The XML is written before syncing, so the form sync sees the new value in the
                // template.
                UpdateXmlNode();
                SynchronizeAcroFormField();
            }
            else
                throw new ArgumentException("The field accepts only string values.", "Value");
        }
        #endregion
    }
}

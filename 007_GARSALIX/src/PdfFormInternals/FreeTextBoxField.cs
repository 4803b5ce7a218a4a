/*
 * A text box field tied to a free-text annotation: each value set through SetFieldValue is written
 * to the field and also copied into the annotation's Contents.
 */
using System;

using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Forms;

namespace PdfFormInternals
{
    internal class FreeTextBoxField : PDFTextBoxField
    {
        PDFFreeTextAnnotation annotation;

        internal FreeTextBoxField(string name, PDFFreeTextAnnotation annotation)
            : base(name)
        {
            this.Type = PDFFieldType.TextBox;
            this.annotation = annotation;
        }

        protected override void SetFieldValue(object value)
        {
            // Null is mapped to an empty string before both writes.
            if (value == null)
                value = "";

            base.SetFieldValue(value);

            this.annotation.Contents = value.ToString();
        }
    }
}

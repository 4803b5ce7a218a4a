/*
 * Underline text-markup annotation. The parameterless constructor writes /Subtype /Underline and a
 * red (255, 0, 0) color, while the dictionary constructor keeps the stored color. All three
 * constructors set annotationType to Underline.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    [Serializable()]
    public class PDFUnderlineAnnotation: PDFTextMarkupAnnotation, ISerializable
    {
        public PDFUnderlineAnnotation() : base()
        {
            GetDictionary().SetName("/Subtype", "/Underline");
            this.Color = new PDFRgbColor(255, 0, 0);
            base.annotationType = PDFAnnotationType.Underline;
        }

        internal PDFUnderlineAnnotation(PdfStreamObject dictionary) : base(dictionary) 
        {
            base.annotationType = PDFAnnotationType.Underline;
        }

        #region Serialization Support

        protected PDFUnderlineAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Underline;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// There are no fields beyond the base ones, so the base does all the serializing.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}

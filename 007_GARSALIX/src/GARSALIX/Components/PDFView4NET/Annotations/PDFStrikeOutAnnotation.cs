/*
 * Strike-out text-markup annotation. A new instance is written as /Subtype /StrikeOut with a red
 * (255, 0, 0) color; one built from an existing dictionary keeps the stored color. All three
 * constructors set annotationType to StrikeOut.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    [Serializable()]
    public class PDFStrikeOutAnnotation: PDFTextMarkupAnnotation, ISerializable
    {
        public PDFStrikeOutAnnotation() : base()
        {
            GetDictionary().SetName("/Subtype", "/StrikeOut");
            this.Color = new PDFRgbColor(255, 0, 0);
            base.annotationType = PDFAnnotationType.StrikeOut;
        }

        internal PDFStrikeOutAnnotation(PdfStreamObject dictionary) : base(dictionary) 
        {
            base.annotationType = PDFAnnotationType.StrikeOut;
        }

        #region Serialization Support

        protected PDFStrikeOutAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.StrikeOut;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// The class holds no state of its own, so only the base data is serialized.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}

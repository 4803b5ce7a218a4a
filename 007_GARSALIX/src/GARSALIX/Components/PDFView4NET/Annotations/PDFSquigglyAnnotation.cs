/*
 * Squiggly text-markup annotation. A new instance gets /Subtype /Squiggly and red (255, 0, 0) as
 * its color, while one built from an existing dictionary keeps whatever color is stored there. All
 * three constructors set annotationType to Squiggly.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    [Serializable()]
    public class PDFSquigglyAnnotation: PDFTextMarkupAnnotation, ISerializable
    {
        // Construction
        public PDFSquigglyAnnotation() : base()
        {
            GetDictionary().SetName("/Subtype", "/Squiggly");
            this.Color = new PDFRgbColor(255, 0, 0);
            base.annotationType = PDFAnnotationType.Squiggly;
        }

        internal PDFSquigglyAnnotation(PdfStreamObject dictionary) : base(dictionary) 
        {
            base.annotationType = PDFAnnotationType.Squiggly;
        }

        #region Serialization Support

        protected PDFSquigglyAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Squiggly;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// No extra state, so only the base data is serialized.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}

/*
 * Rectangle annotation stored with the /Square subtype. Only the parameterless constructor writes
 * /Subtype; the constructor that wraps an existing dictionary and the deserialization constructor
 * leave it as found. All three set annotationType to Rectangle.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Drawing;
using System.Runtime.Serialization;


namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a rectangular annotation.
    /// </summary>
    [Serializable()]
    public class PDFRectangleAnnotation : PDFSCAnnotation, ISerializable
    {
        public PDFRectangleAnnotation()
            : base()
        {
            // set default values
            GetDictionary().SetName("/Subtype", "/Square");
            base.annotationType = PDFAnnotationType.Rectangle;
        }

        internal PDFRectangleAnnotation(PdfStreamObject dictionary)
            : base(dictionary)
        {
            base.annotationType = PDFAnnotationType.Rectangle;
        }

        #region Serialization Support

        protected PDFRectangleAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Rectangle;
        }

        #endregion

        #region Serialization
        /// <summary>
        /// The class adds no fields of its own, so serialization is left entirely to the base.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}

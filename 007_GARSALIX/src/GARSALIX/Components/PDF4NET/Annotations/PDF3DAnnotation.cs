/*
 * Wraps an annotation dictionary whose subtype is 3D and exposes its artwork (/3DD) and activation
 * (/3DA) entries as typed objects. The public constructor marks a new dictionary as 3D. The
 * internal constructor loads an existing dictionary: when either key holds a plain dictionary, it
 * wraps that dictionary in a COS object and writes it back under the same key. The setters keep
 * each field and its dictionary key in step, storing the entity object on assignment and removing
 * the key on null. Unlike the base class, setting Appearance here leaves the standard-appearance
 * flag unchanged.
 */
#region Using directives

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

#endregion

namespace GARSALIX.Components.PDF4NET.Annotations
{
    ///<summary>
    /// Represents the 3-dimensional annotation.
    ///</summary>
    public class PDF3DAnnotation : PDFAnnotation
    {
        private PDF3DStream stream3D;
        private PDF3DActivation activation3D;

        ///<summary>
        /// Initializes a new instance of the PDF3DAnnotation class.
        ///</summary>
        public PDF3DAnnotation()
        {
            RawAnnotation.SetName("/Subtype", "/3D");
            this.annotationType = PDFAnnotationType._3D;
        }

        internal PDF3DAnnotation(PDFCosObject rawAnnotation) : base(rawAnnotation)
        {
            this.annotationType = PDFAnnotationType._3D;

            // The key is read as a COS object first. A plain dictionary is accepted only as a
            // fallback, and it is stored back wrapped so the key holds the same object the stream
            // wrapper is built from.
            PDFCosObject stream = RawAnnotation.GetCosObject("/3DD", null);
            if (stream == null)
            {
                PDFDictionary stremaDictionary = RawAnnotation.GetDictionary("/3DD", null);
                if (stremaDictionary != null)
                {
                    stream = new PDFCosObject(stremaDictionary);
                    RawAnnotation.SetCosObject("/3DD", stream);
                }
            }
            // If the key is absent in both forms, the field stays null and Stream returns null.
            if (stream != null) stream3D = new PDF3DStream(stream);

            PDFCosObject activation = RawAnnotation.GetCosObject("/3DA", null);
            if (activation == null)
            {
                PDFDictionary activationDictionary = RawAnnotation.GetDictionary("/3DA", null);
                if (activationDictionary != null)
                {
                    activation = new PDFCosObject(activationDictionary);
                    RawAnnotation.SetCosObject("/3DA", activation);
                }
            }
            // The same fallback as for /3DD; without either form, Activation returns null.
            if (activation != null) activation3D = new PDF3DActivation(activation);
        }

        ///<summary>
        /// Represents the appearance of the 3D annotation.
        ///</summary>
        public override PDFAnnotationAppearance Appearance
        {
            get { return appearance; }
            set
            {
                // This compares references, so assigning the same appearance object again leaves
                // /AP untouched.
                if (appearance != value)
                {
                    appearance = value;
                    if (appearance != null)
                    {
                        // The new /AP holds only a normal (/N) entry, so any other appearance
                        // entries already in the dictionary are dropped.
                        PDFDictionary apDic = new PDFDictionary();
                        apDic.SetCosObject("/N", appearance.GraphicsContainerObject);
                        RawAnnotation.SetDictionary("/AP", apDic);
                    }
                    else
                        RawAnnotation.RemoveItem("/AP");
                }
            }
        }

        /// <summary>
        /// Represents the 3D artwork of the annotation.
        /// </summary>
        public PDF3DStream Stream
        {
            get { return stream3D; }
            set
            {
                // There is no equality check, so every assignment rewrites or removes /3DD.
                stream3D = value;
                if (stream3D != null)
                {
                    RawAnnotation.SetCosObject("/3DD", stream3D.EntityObject);
                }
                else
                {
                    RawAnnotation.RemoveItem("/3DD");
                }
            }
        }

        /// <summary>
        /// Represents the conditions for activating and interacting with the annotation.
        /// </summary>
        public PDF3DActivation Activation
        {
            get { return activation3D; }
            set
            {
                // Like Stream, every assignment rewrites or removes /3DA.
                activation3D = value;
                if (activation3D != null)
                {
                    RawAnnotation.SetCosObject("/3DA", activation3D.EntityObject);
                }
                else
                {
                    RawAnnotation.RemoveItem("/3DA");
                }
            }
        }
    }
}

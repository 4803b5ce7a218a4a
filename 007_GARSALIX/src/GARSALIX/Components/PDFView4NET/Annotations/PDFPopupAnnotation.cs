using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents an annotation whose purpose is to display a pop-up window containing
    /// text. Pop-up annotations do not appear alone and are associated with a markup annotation.
    /// </summary>
    [Serializable()]
    public class PDFPopupAnnotation : PDFAnnotation, ISerializable

    {
        /// <summary>
        /// Set from outside through the internal setter; the dictionary carries no link to it here,
        /// so it is null until the owning markup annotation assigns it.
        /// </summary>
        private PDFMarkupAnnotation parent;


        public PDFPopupAnnotation()
            : base()
        {
            // set default values
            GetDictionary().SetName("/Subtype", "/Popup");
            // Every constructor path sets the type again, because the dictionary, loaded or
            // deserialized, is the only other place the subtype lives.
            base.annotationType = PDFAnnotationType.Popup;

        }

        internal PDFPopupAnnotation(PdfStreamObject dictionary)
            : base(dictionary)
        {
            base.annotationType = PDFAnnotationType.Popup;
        }

        #region Serialization Support

        protected PDFPopupAnnotation(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            base.annotationType = PDFAnnotationType.Popup;
        }

        #endregion

        /// <summary>
        /// Gets or sets the parent annotation object.
        /// </summary>
        public PDFMarkupAnnotation Parent
        {
            get
            {
                return parent;
            }
            internal set
            {
                parent = value;
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the annotation should
        /// initially be displayed open.
        /// </summary>
        public bool Open
        {
            get
            {
                return GetDictionary().GetBool("/Open", false);
            }
            set
            {
                // Equal values are skipped so that no change notification is raised.
                if (value != Open)
                {
                    GetDictionary().SetBool("/Open", value);
                    this.NotifyPropertyChanged("Open");
                }
            }
        }

        #region Serialization
        /// <summary>
        /// Adds nothing of its own; all state is in the dictionary written by the base class.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}

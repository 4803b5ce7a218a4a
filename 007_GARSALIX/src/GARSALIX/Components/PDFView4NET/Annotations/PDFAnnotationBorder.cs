using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents an annotation border.
    /// </summary>
    [Serializable]
    public class PDFAnnotationBorder : ISerializable, INotifyPropertyChanged
    {
        /// <summary>
        /// Stores internal dictionary.
        /// </summary>
        private PdfDictionary dictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAnnotationBorder"/> class.
        /// </summary>
        public PDFAnnotationBorder()
            : this(new PdfDictionary())
        {
            // The default border is 1 unit wide with style /S.
            this.dictionary.SetDouble("/W", 1);
            this.dictionary.SetName("/S", "/S");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAnnotationBorder"/> class.
        /// </summary>
        /// <param name="annotationBorder">The annotation border.</param>
        internal PDFAnnotationBorder(PdfDictionary annotationBorder)
        {
            this.dictionary = annotationBorder;
        }

        /// <summary>
        /// Deserialization constructor; the key "Dictionary" must match the one written in
        /// GetObjectData.
        /// </summary>
        protected PDFAnnotationBorder(SerializationInfo info, StreamingContext context)
        {
            this.dictionary = (PdfDictionary)info.GetValue("Dictionary", typeof(PdfDictionary));
        }

        /// <summary>
        /// Gets the border dictionary.
        /// </summary>
        /// <returns></returns>
        internal PdfDictionary GetDictionary()
        {
            return this.dictionary; 
        }

        /// <summary>
        /// Gets border width.
        /// </summary>
        /// <value>The width.</value>
        public double Width
        {
            // A dictionary without /W reads as width 1, the same as the default constructor
            // writes.
            get { return this.dictionary.GetSingle("/W", 1); }
            set
            {
                // Zero is allowed; only negative widths are rejected, before anything is stored.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Width", value, "Border width cannot be less than 0");

                // Setting the current width again neither writes the dictionary nor raises
                // PropertyChanged.
                if (value != this.Width)
                {
                    this.dictionary.SetDouble("/W", value);
                    this.NotifyPropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// Occurs when property value changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Populates a System.Runtime.Serialization.SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The System.Runtime.Serialization.SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see System.Runtime.Serialization.StreamingContext)for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Dictionary", this.dictionary);
        }
    }
}

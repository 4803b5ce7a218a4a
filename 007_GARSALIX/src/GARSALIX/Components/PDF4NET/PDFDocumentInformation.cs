using System;
using GARSALIX.Components.PDF4NET.Cos;
using Annotations;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents the document information for a PDF file.
    /// </summary>
    public class PDFDocumentInformation
    {
        private PDFCosObject docInfoObject;
        private PDFCustomProperties customProperties;

        /// <summary>
        /// Initializes a new instance of the PDFDocumentInformation class.
        /// </summary>
        public PDFDocumentInformation()
            : this(new PDFCosObject())
        {
            // New documents get fixed Creator and Producer values and both dates set to the
            // current time.
            this.Creator = "PDF4NET (http://www.pdf-vendor.example)";
            this.Producer = "PDF4NET (http://www.pdf-vendor.example)";
            this.CreationDate = DateTime.Now;
            this.ModDate = DateTime.Now;
        }

        /// <summary>
        /// Initializes the PDFDocumentInformation from the specified document information object.
        /// </summary>
        /// <param name="rawDocInfo">The document information object to initialize the PDFDocumentInformation</param>
        internal PDFDocumentInformation(PDFCosObject rawDocInfo)
        {
            this.docInfoObject = rawDocInfo;

            // A /SaveStreams entry on the info dictionary is cleared when it is wrapped.
            if (rawDocInfo.Dictionary["/SaveStreams"] != null)
            {
                rawDocInfo.Dictionary["/SaveStreams"] = null;
            }
            // These standard keys are passed to PDFCustomProperties so they are kept apart from
            // custom properties.
            string[] validKeys = new string[] { "Title", "Author", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate", "Trapped" };

            this.customProperties = new PDFCustomProperties(this.docInfoObject.Dictionary, validKeys);
        }

        /// <summary>
        /// Gets the document information object.
        /// </summary>
        internal PDFCosObject DocInfoObject
        {
            get
            {
                return this.docInfoObject;
            }
            set
            {
                this.docInfoObject = value;
            }
        }

        /// <summary>
        /// Gets the document's Document Information dictionary.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get
            {
                return this.docInfoObject.Dictionary;
            }
        }

        /// <summary>
        /// Gets or sets the document's title.
        /// </summary>
        public string Title
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Title", "");
            }
            set
            {
                this.SetEntry("/Title", value);
            }
        }

        /// <summary>
        /// Gets or sets the document's author.
        /// </summary>
        public string Author
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Author", "");
            }
            set
            {
                this.SetEntry("/Author", value);
            }
        }

        /// <summary>
        /// Gets or sets the document's subject.
        /// </summary>
        public string Subject
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Subject", "");
            }
            set
            {
                this.SetEntry("/Subject", value);
            }
        }

        /// <summary>
        /// Gets or sets the document's keywords.
        /// </summary>
        public string Keywords
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Keywords", "");
            }
            set
            {
                this.SetEntry("/Keywords", value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the PDF creator.
        /// </summary>
        public string Creator
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Creator", "");
            }
            set
            {
                this.SetEntry("/Creator", value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the PDF producer.
        /// </summary>
        public string Producer
        {
            get
            {
                return this.docInfoObject.Dictionary.GetText("/Producer", "");
            }
            set
            {
                this.SetEntry("/Producer", value);
            }
        }

        /// <summary>
        /// Gets or sets the creation date for a document.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // A missing date reads as DateTime.MinValue, and writing MinValue removes the
                // entry, so the two round-trip.
                string date = this.docInfoObject.Dictionary.GetText("/CreationDate", "");

                if (date.Length == 0)
                {
                    return DateTime.MinValue;
                }

                return global::StreamFilters.DateFormatter.ParseDate(date);
            }
            set
            {
                string textDate = value == DateTime.MinValue ? null : global::StreamFilters.DateFormatter.FormatDate(value);

                this.SetEntry("/CreationDate", textDate);
            }
        }

        /// <summary>
        /// Gets or sets the most recent date when document was modified.
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                string date = this.docInfoObject.Dictionary.GetText("/ModDate", "");

                if (date.Length == 0)
                {
                    return DateTime.MinValue;
                }

                return global::StreamFilters.DateFormatter.ParseDate(date);
            }
            set
            {
                string textDate = value == DateTime.MinValue ? null : global::StreamFilters.DateFormatter.FormatDate(value);

                this.SetEntry("/ModDate", textDate);
            }
        }

        /// <summary>
        /// Gets the object that contains the information about a custom document properties.
        /// </summary>
        public PDFCustomProperties CustomProperties
        {
            get
            {
                return this.customProperties;
            }
        }

        /// <summary>
        /// A null value removes the key instead of writing an empty entry.
        /// </summary>
        private void SetEntry(string key, string value)
        {
            if (value == null)
            {
                this.docInfoObject.Dictionary.RemoveItem(key);

                return;
            }

            this.docInfoObject.Dictionary.SetText(key, value);
        }
    }
}

using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET
{
    /// <summary>
    /// Summary description for PDFDocumentInformation.
    /// </summary>
    public class PDFDocumentInformation : IRawPDFData
    {
        #region Fields, Constructors
        PdfStreamObject pdfObject;

        /// <summary>
        /// Intializes a new instance of PDFDocumentInformation class
        /// </summary>
        public PDFDocumentInformation()
            : this(new PdfStreamObject())
        {
            Creator = "PDFView4NET (http://www.pdfview.example)";
            Producer = "PDFView4NET (http://www.pdfview.example)";
            CreationDate = DateTime.Now;
            ModDate = DateTime.Now;
        }

        internal PDFDocumentInformation(PdfStreamObject obj)
        {
            this.pdfObject = obj;
        }

        internal PdfStreamObject GetRawObject()
        {
            return this.pdfObject;
        }
        #endregion

        #region Properties

        #region Standard PDF keys - these keys are documented in the Acrobat SDK, Appendix H.9
        /// <summary>
        /// Gets or sets the title of the document
        /// </summary>
        public string Title
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Title", ""); }
            set { setValue("/Title", value); }
        }

        /// <summary>
        /// Gets or sets the name of the person who created the document
        /// </summary>
        public string Author
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Author", ""); }
            set { setValue("/Author", value); }
        }

        /// <summary>
        /// Gets or sets the subject of the document
        /// </summary>
        public string Subject
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Subject", ""); }
            set { setValue("/Subject", value); }
        }

        /// <summary>
        /// Gets or sets the keywords associated with the document
        /// </summary>
        public string Keywords
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Keywords", ""); }
            set { setValue("/Keywords", value); }
        }

        /// <summary>
        /// Gets or sets the name of the application that created the original document, if the 
        /// document was converted to PDF from another format
        /// </summary>
        public string Creator
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Creator", ""); }
            set { setValue("/Creator", value); }
        }

        /// <summary>
        /// Gets or sets the name of the application that converted the original document from its native format 
        /// to PDF (in our case, PDFView4NET)
        /// </summary>
        public string Producer
        {
            get { return this.pdfObject.GetDictionary().GetObjectText("/Producer", ""); }
            set { setValue("/Producer", value); }
        }

        /// <summary>
        /// Gets or sets the date and time when the document was created
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // A missing or empty date reads as DateTime.MinValue; setting MinValue removes the
                // key, so the two round-trip.
                string creationDate = this.pdfObject.GetDictionary().GetObjectText("/CreationDate", "");
                if (creationDate.Length == 0)
                    return DateTime.MinValue;
                return DateFormatter.ParseDate(creationDate);
            }
            set
            {
                string val;
                if (value == DateTime.MinValue)
                    val = null;
                else
                    val = DateFormatter.FormatDate(value);

                setValue("/CreationDate", val);
            }
        }

        /// <summary>
        /// Gets or sets the date and time when the document was last modified
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                string modDate = this.pdfObject.GetDictionary().GetObjectText("/ModDate", "");
                if (modDate.Length == 0)
                    return DateTime.MinValue;
                return DateFormatter.ParseDate(modDate);
            }
            set
            {
                string val;
                if (value == DateTime.MinValue)
                    val = null;
                else
                    val = DateFormatter.FormatDate(value);

                setValue("/ModDate", val);
            }
        }

        /// <summary>
        /// A null value removes the key instead of storing an empty string.
        /// </summary>
        private void setValue(string key, string value)
        {
            if (value == null)
            {
                this.pdfObject.GetDictionary().Remove(key);
                return;
            }

            this.pdfObject.GetDictionary().SetString(key, value);
        }
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the document information custom entries (such as /part1, /part2, ...). Those entries are defined in 
        /// Acrobat SDK, Appendix H.9.4 (Extensions to the Document Information Directory) as a non standard extension to the Document Information Directory
        /// </summary>
        /// <param name="key">PDF dictionary key for the custom entry</param>
        /// <param name="value">String representation of the object associated with the specified PDF dictionary key</param>
        public void SetCustomKey(string key, string value)
        {
            // A null value is stored as an empty string. The key is encoded with a leading slash
            // whether or not the caller supplied one, so "/a" and "a" map to the same entry.
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key", "key cannot be null or empty");
            if (value == null)
                value = "";

            if (key.StartsWith("/"))
                key = "/" + StreamDecoder.EncodeName(key.Substring(1));
            else
            {
                key = StreamDecoder.EncodeName(key);
                key = "/" + key;
            }

            this.pdfObject.GetDictionary().SetString(key, value);
        }

        /// <summary>
        /// Gets the document information raw value for the specified PDF dictionary key
        /// </summary>
        /// <param name="key">PDF dictionary key</param>
        /// <returns>string representation of the document information entry associated with the specified PDF dictionary key</returns>
        public string GetRawValue(string key)
        {
            if (key == null || key.Length == 0)
                throw new ArgumentNullException("key", "key cannot be null or empty");

            // Uses the same key encoding as SetCustomKey, so a key given to either method finds
            // the same entry. Returns null when the key is absent.
            if (key.StartsWith("/"))
                key = "/" + StreamDecoder.EncodeName(key.Substring(1));
            else
            {
                key = StreamDecoder.EncodeName(key);
                key = "/" + key;
            }

            return this.pdfObject.GetDictionary().GetObjectText(key, null);
        }
        #endregion
    }
}

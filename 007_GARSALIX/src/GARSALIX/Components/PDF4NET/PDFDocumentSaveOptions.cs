/*
 * Holds the settings for saving a PDF document (fast web view, incremental update, save format and
 * interactive signatures), each as a plain get/set property.
 */
namespace GARSALIX.Components.PDF4NET
{
    /// <exclude/>
    public class PDFDocumentSaveOptions
    {
        bool fastWebView;
        bool incrementalUpdate;
        PDFDocumentSaveFormat saveFormat;
        bool allowInteractiveSignatures;


        /// <exclude/>
        public PDFDocumentSaveOptions()
        {
            // allowInteractiveSignatures is not assigned here, so it starts false like the other
            // two switches, and the format starts as Regular.
            this.fastWebView = false;
            this.incrementalUpdate = false;
            this.saveFormat = PDFDocumentSaveFormat.Regular;
        }

        // Copy constructor.
        internal PDFDocumentSaveOptions (PDFDocumentSaveOptions dso)
        {
            // Copies all four settings through the source's properties, and a null source throws
            // NullReferenceException.
            this.fastWebView = dso.FastWebView;
            this.incrementalUpdate = dso.IncrementalUpdate;
            this.saveFormat = dso.SaveFormat;
            this.allowInteractiveSignatures = dso.AllowInteractiveSignatures;
        }

        /// <exclude/>
        public bool FastWebView
        {
            get
            {
                return this.fastWebView;
            }
            set
            {
                this.fastWebView = value;
            }
        }

        /// <exclude/>
        public bool IncrementalUpdate
        {
            // Nothing links this to FastWebView, so both can be true at once.
            get
            {
                return this.incrementalUpdate;
            }
            set
            {
                this.incrementalUpdate = value;
            }
        }


        /// <exclude/>
        public PDFDocumentSaveFormat SaveFormat
        {
            get
            {
                return this.saveFormat;
            }
            set
            {
                this.saveFormat = value;
            }
        }
        /// <summary>
        /// If this parameter is set to true and this PDF document was opened from a stream, then make sure this stream allows writing.
        /// </summary>
        public bool AllowInteractiveSignatures
        {
            get
            {
                return allowInteractiveSignatures;
            }

            // The setter only stores the value; it does not check the stream condition in the
            // summary above.
            set
            {
                allowInteractiveSignatures = value;
            }
        }
    }
}

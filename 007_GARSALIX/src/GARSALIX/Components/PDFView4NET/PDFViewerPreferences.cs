/*
 * Reads and writes viewer preference entries in a PDF dictionary: boolean window flags and the
 * page mode used outside full screen. The public constructor starts from an empty dictionary, and
 * the internal one wraps a dictionary taken from the document. GetNativePreferences returns
 * whichever dictionary backs the object.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using PDFPageMode = GARSALIX.Components.PDF4NET.PDFDisplayMode;

namespace GARSALIX.Components.PDFView4NET
{
    public class PDFViewerPreferences
    {
        private PdfDictionary baseArray;

        public PDFViewerPreferences() : this(new PdfDictionary()) { }

        internal PDFViewerPreferences(PdfDictionary baseArray)
        {
            this.baseArray = baseArray;
        }

        internal PdfDictionary GetNativePreferences()
        {
            return this.baseArray;
        }

        public bool HideToolbar
        {
            get
            {
                // Each boolean reads as false when its key is absent.
                return this.baseArray.GetBool("/HideToolbar", false);
            }
            set
            {
                this.baseArray.SetBool("/HideToolbar", value);
            }
        }


        public bool HideMenubar
        {
            get
            {
                return this.baseArray.GetBool("/HideMenubar", false);
            }
            set
            {
                this.baseArray.SetBool("/HideMenubar", value);
            }
        }

        public bool HideWindowUI
        {
            get
            {
                return this.baseArray.GetBool("/HideWindowUI", false);
            }
            set
            {
                this.baseArray.SetBool("/HideWindowUI", value);
            }
        }


        public bool FitWindow
        {
            get
            {
                return this.baseArray.GetBool("/FitWindow", false);
            }
            set
            {
                this.baseArray.SetBool("/FitWindow", value);
            }
        }

        public bool CenterWindow
        {
            get
            {
                return this.baseArray.GetBool("/CenterWindow", false);
            }
            set
            {
                this.baseArray.SetBool("/CenterWindow", value);
            }
        }


        public bool DisplayDocTitle
        {
            get
            {
                return this.baseArray.GetBool("/DisplayDocTitle", false);
            }
            set
            {
                this.baseArray.SetBool("/DisplayDocTitle", value);
            }
        }


        public PDFPageMode NonFullScreenPageMode
        {
            get
            {
                PDFPageMode pageMode = PDFPageMode.UseNone;
                try
                {
                    // Falls back to /UseNone when the key is missing, then drops the leading slash
                    // and parses the rest case-insensitively, so /UseNone becomes UseNone.
                    string keyValue = baseArray.GetObjectText("/NonFullScreenPageMode", "/UseNone").Substring(1);
                    pageMode = (PDFPageMode)System.Enum.Parse(typeof(PDFPageMode), keyValue, true);
                }
                catch { }
                return pageMode;
            }
            set
            {
                // Writes only when the value differs from what the getter reports, so setting
                // UseNone on a dictionary without the key adds nothing.
                if (this.NonFullScreenPageMode != value)
                    this.baseArray.SetName("/NonFullScreenPageMode", "/" + value.ToString());
            }
        }
    }
}

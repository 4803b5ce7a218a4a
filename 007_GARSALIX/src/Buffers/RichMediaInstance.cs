/*
 * Represents a rich media instance dictionary. The default constructor builds a Flash instance
 * with fresh default parameters. The other constructor reads /Params and /Asset from an existing
 * object, accepting each one as an indirect object or a direct dictionary, and leaves the matching
 * field null when neither form is present.
 */
using System;

namespace Buffers
{
    internal partial class RichMediaInstance
    {
        internal RichMediaInstance()
        {
            this.cosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject();
            this.cosObject.Dictionary.SetName("/Type", "/RichMediaInstance");
            this.cosObject.Dictionary.SetName("/Subtype", "/Flash");
            // Default parameters are created only here; the parsing constructor never makes them
            // up.
            this.Parameters = new App.Utilities.RichMediaParams();
        }

        internal RichMediaInstance(GARSALIX.Components.PDF4NET.Cos.PDFCosObject richMediaInstanceObject)
        {
            this.cosObject = richMediaInstanceObject;
            // The entry is tried as an object first. Only when that fails is it checked as a plain
            // dictionary and wrapped.
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject pdfcosObject = richMediaInstanceObject.Dictionary["/Params"] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
            if (pdfcosObject == null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary pdfdictionary = richMediaInstanceObject.Dictionary["/Params"] as GARSALIX.Components.PDF4NET.Cos.PDFDictionary;
                if (pdfdictionary != null)
                {
                    pdfcosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject(pdfdictionary);
                }
            }
            // If /Params is missing or of another type, parameters stays null instead of getting
            // defaults.
            if (pdfcosObject != null)
            {
                this.parameters = new App.Utilities.RichMediaParams(pdfcosObject);
            }
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject pdfcosObject2 = richMediaInstanceObject.Dictionary["/Asset"] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
            if (pdfcosObject2 == null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary pdfdictionary2 = richMediaInstanceObject.Dictionary["/Asset"] as GARSALIX.Components.PDF4NET.Cos.PDFDictionary;
                if (pdfdictionary2 != null)
                {
                    pdfcosObject2 = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject(pdfdictionary2);
                }
            }
            // The same rule applies to /Asset: it becomes a file specification only when found,
            // and asset stays null otherwise.
            if (pdfcosObject2 != null)
            {
                this.asset = new Cloning.FileSpecification(pdfcosObject2);
            }
        }

        private GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject;

        private App.Utilities.RichMediaParams parameters;

        private Cloning.FileSpecification asset;
    }
}

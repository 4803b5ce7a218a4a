/*
 * Represents rich media content. The default constructor builds a new content dictionary with a
 * fresh configuration and asset set. The other constructor reads an existing object, taking the
 * configuration from the first /Configurations entry and the assets from /Assets. Each may be an
 * indirect object or a direct dictionary that gets wrapped, and a missing or mistyped entry leaves
 * its field null.
 */
using System;

namespace PdfWriting
{
    internal partial class RichMediaContent
    {
        internal RichMediaContent()
        {
            this.cosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject();
            this.cosObject.Dictionary.SetName("/Type", "/RichMediaContent");
            // Defaults are created only in this constructor.
            this.Configuration = new App.Digest.RichMediaConfiguration();
            this.Assets = new App.Buffers.RichMediaAssetSet();
        }

        internal RichMediaContent(GARSALIX.Components.PDF4NET.Cos.PDFCosObject richMediaContentObject)
        {
            this.cosObject = richMediaContentObject;
            GARSALIX.Components.PDF4NET.Cos.PDFArray pdfarray = richMediaContentObject.Dictionary["/Configurations"] as GARSALIX.Components.PDF4NET.Cos.PDFArray;
            // A missing or empty array leaves configuration null. Only element 0 is read, so any
            // later configurations are ignored.
            if (pdfarray != null && pdfarray.Length > 0)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFCosObject pdfcosObject = pdfarray[0] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
                // If the element is a direct dictionary rather than an object, it is wrapped so
                // RichMediaConfiguration gets the type it takes.
                if (pdfcosObject == null)
                {
                    GARSALIX.Components.PDF4NET.Cos.PDFDictionary pdfdictionary = pdfarray[0] as GARSALIX.Components.PDF4NET.Cos.PDFDictionary;
                    if (pdfdictionary != null)
                    {
                        pdfcosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject(pdfdictionary);
                    }
                }
                if (pdfcosObject != null)
                {
                    this.configuration = new App.Digest.RichMediaConfiguration(pdfcosObject);
                }
            }
            // /Assets follows the same rule: object first, then a wrapped dictionary.
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject pdfcosObject2 = richMediaContentObject.Dictionary["/Assets"] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
            if (pdfcosObject2 == null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary pdfdictionary2 = richMediaContentObject.Dictionary["/Assets"] as GARSALIX.Components.PDF4NET.Cos.PDFDictionary;
                if (pdfdictionary2 != null)
                {
                    pdfcosObject2 = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject(pdfdictionary2);
                }
            }
            if (pdfcosObject2 != null)
            {
                this.assets = new App.Buffers.RichMediaAssetSet(pdfcosObject2);
            }
        }

        private GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject;

        private App.Digest.RichMediaConfiguration configuration;

        private App.Buffers.RichMediaAssetSet assets;
    }
}

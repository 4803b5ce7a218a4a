/*
 * Wraps a rich media parameters dictionary. The default constructor builds a new one with default
 * entries, while the other adopts an existing object as given.
 */
using System;

namespace App.Utilities
{
    internal class RichMediaParams
    {
        internal RichMediaParams()
        {
            // The /Settings entry is a dictionary holding only a /Length of 0.
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary pdfdictionary = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
            pdfdictionary.SetInteger("/Length", 0);
            this.cosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject();
            this.cosObject.Dictionary.SetName("/Type", "/RichMediaParams");
            this.cosObject.Dictionary.SetName("/Binding", "/Background");
            this.cosObject.Dictionary.SetDictionary("/Settings", pdfdictionary);
            // /FlashVars starts as an empty text value.
            this.cosObject.Dictionary.SetText("/FlashVars", "");
        }

        internal RichMediaParams(GARSALIX.Components.PDF4NET.Cos.PDFCosObject richMediaParametersObject)
        {
            // No checks are made: the object is stored even if it is null or has another /Type.
            this.cosObject = richMediaParametersObject;
        }

        private GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject;

        internal GARSALIX.Components.PDF4NET.Cos.PDFCosObject RichMediaParametersObject
        {
            get { return this.cosObject; }
        }
    }
}

/*
 * Represents a rich media settings dictionary. The default constructor makes Flash settings that
 * activate and deactivate only explicitly, while the other constructor wraps an existing object.
 */
using System;

namespace CharacterSets
{
    internal partial class RichMediaSettings
    {
        internal RichMediaSettings()
        {
            this.cosObject = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject();
            this.cosObject.Dictionary.SetName("/Type", "/RichMediaSettings");
            this.cosObject.Dictionary.SetName("/Subtype", "/Flash");
            this.ActivationCondition = GARSALIX.Components.PDF4NET.Annotations.RichMedia.PDFRichMediaActivationCondition.ExplicitActivation;
            this.DeactivationCondition = GARSALIX.Components.PDF4NET.Annotations.RichMedia.PDFRichMediaDeactivationCondition.ExplicitDeactivation;
        }

        internal RichMediaSettings(GARSALIX.Components.PDF4NET.Cos.PDFCosObject richMediaSettingsObject)
        {
            // Unlike the default constructor, this one sets no entries and checks nothing.
            this.cosObject = richMediaSettingsObject;
        }

        private GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject;
    }
}

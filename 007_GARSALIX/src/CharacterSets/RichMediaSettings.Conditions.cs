using GARSALIX.Components.PDF4NET.Annotations.RichMedia;
using GARSALIX.Components.PDF4NET.Cos;

namespace CharacterSets
{
    internal partial class RichMediaSettings
    {
        private static readonly string[] activationConditions = { "/XA", "/PO", "/PV" };
        private static readonly string[] deactivationConditions = { "/XD", "/PC", "/PI" };

        internal PDFCosObject RichMediaSettingsObject
        {
            get { return this.cosObject; }
        }

        /// <summary>
        /// The /Condition of the /Activation dictionary; a missing one reads as explicit activation.
        /// </summary>
        internal PDFRichMediaActivationCondition ActivationCondition
        {
            get { return (PDFRichMediaActivationCondition)GetCondition("/Activation", activationConditions); }
            set { SetCondition("/Activation", "/RichMediaActivation", activationConditions[(int)value]); }
        }

        /// <summary>
        /// The /Condition of the /Deactivation dictionary; a missing one reads as explicit
        /// deactivation.
        /// </summary>
        internal PDFRichMediaDeactivationCondition DeactivationCondition
        {
            get { return (PDFRichMediaDeactivationCondition)GetCondition("/Deactivation", deactivationConditions); }
            set { SetCondition("/Deactivation", "/RichMediaDeactivation", deactivationConditions[(int)value]); }
        }

        private int GetCondition(string key, string[] conditions)
        {
            PDFDictionary dictionary = this.cosObject.Dictionary.GetDictionary(key, null);
            int index = dictionary != null ? System.Array.IndexOf(conditions, dictionary.GetText("/Condition", "")) : -1;
            return index < 0 ? 0 : index;
        }

        private void SetCondition(string key, string type, string condition)
        {
            PDFDictionary dictionary = new PDFDictionary();
            dictionary.SetName("/Type", type);
            dictionary.SetName("/Condition", condition);
            this.cosObject.Dictionary.SetDictionary(key, dictionary);
        }
    }
}

using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents a XFA field that implements a check box. The check box field inherits from the
    /// radio button field. The only different is this field does not have a radio button list holder field.
    /// </summary>
    public class XFACheckButtonField : XFARadioButtonField
    {
        #region Construction

        internal XFACheckButtonField()
            : base()
        {
            radioButtonListField = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the checkbox is allowed to have 'Neutral' state.
        /// </summary>
        public bool AllowNeutral
        {
            get { return allowNeutral; }
        }

        internal bool _AllowNeutral
        {
            set { allowNeutral = value; }
        }

        internal XFARadioButtonField ToRadioButtonField()
        {
            XFARadioButtonField clone = new XFARadioButtonField();
            clone.CheckedValue = this.checkedValue;
            clone.UncheckedValue = this.uncheckedValue;
            // Copied after the values, because CheckedState maps through them; the clone has no
            // group and default access.
            clone.CheckedState = this.CheckedState;
            return clone;
        }

        #endregion
    }
}

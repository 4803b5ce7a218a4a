/*
 * A radio or check button stores its value as one of three strings: the checked, unchecked or
 * neutral value, with neutral allowed only when allowNeutral is set. CheckedState maps the stored
 * string to a state and back. SetInternalValue only accepts those strings: null, "" and "off" in
 * any case become the unchecked value, and anything else is stored as unchecked without touching
 * the XML or the AcroForm field. When the button belongs to a group, checking it selects it in the
 * group, and unchecking a checked button clears the group's selection.
 */
#region

using System;
using GARSALIX.Components.PDF4NET.Graphics;

#endregion

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents a XFA field that implements a radio button.
    /// </summary>
    public class XFARadioButtonField:XFAField
	{
		protected string checkedValue;
		protected string uncheckedValue;
		protected bool allowNeutral;
		protected string neutralValue;
		/// <summary>
		/// The owning radio button list, or null for a button without a group such as a check
		/// button.
		/// </summary>
		protected XFARadioButtonListField radioButtonListField;

		#region Construction

		internal XFARadioButtonField():base()
		{
			this.valueType = XFAContentType.Text;
        }

        #endregion

		#region Properties

		internal string CheckedValue
		{
			get {return checkedValue;}
			set {checkedValue = value;}
		}

		internal string UncheckedValue
		{
			get {return uncheckedValue;}
			set {uncheckedValue = value;}
		}

		internal string NeutralValue
		{
			get {return neutralValue;}
			set {neutralValue = value;}
		}

		internal XFARadioButtonListField Group
		{
			get {return radioButtonListField;}
			set {radioButtonListField = value;}
		}

        /// <summary>
        /// Stores the value directly, with no XML write, sync or group update; Neutral is ignored
        /// here.
        /// </summary>
        internal XFACheckButtonState InternalCheckedState
        {
            set
            {
                if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                    return;

                if ((value == XFACheckButtonState.Checked))
                    internalValue = checkedValue;

                if ((value == XFACheckButtonState.Unchecked))
                    internalValue = uncheckedValue;
            }
        }

		/// <summary>
		/// Gets or sets the containing field's check state in the current list box.
		/// <seealso>XFACheckButtonState</seealso>
		/// </summary>
        public XFACheckButtonState CheckedState
        {
            get
            {
                XFACheckButtonState state = XFACheckButtonState.Unchecked;
                // A null value reads as the unchecked value.
                string value = internalValue != null ? internalValue.ToString() : uncheckedValue;

                // Later tests win. If the checked and unchecked values are equal, the state is
                // Unchecked, and a neutral value counts only when allowed. For example, with
                // values "1", "0" and "2", value "2" and allowNeutral false give Unchecked.
                if (value == checkedValue)
                    state = XFACheckButtonState.Checked;
                if (value == uncheckedValue)
                    state = XFACheckButtonState.Unchecked;
                if (value == neutralValue && allowNeutral)
                    state = XFACheckButtonState.Neutral;

                return state;
            }
            set
            {
                if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                    return;

                if ((value == XFACheckButtonState.Checked))
                {
                    // The group is told first that this button is its selected item.
                    if (radioButtonListField != null)
                        radioButtonListField.SelectedItem = this;
                    SetInternalValue(checkedValue);
                }

                if ((value == XFACheckButtonState.Unchecked))
                {
                    // The state is read before the new value is stored, so only a button that is
                    // currently checked clears the group's selection.
                    if ((radioButtonListField != null) && (this.CheckedState == XFACheckButtonState.Checked))
                        radioButtonListField.SelectedIndex  = -1;
                    SetInternalValue(uncheckedValue);
                }

                if ((value == XFACheckButtonState.Neutral))
                {
                    if (allowNeutral)
                    {
                        SetInternalValue(neutralValue);
                    }
                    else
                    {
                        // Asking for Neutral throws only when the button does not allow it.
                        throw new ArgumentOutOfRangeException("CheckedState", "The field does not support Neutral state");
                    }
                }
            }
        }
        #endregion

		#region Methods

		protected override void SetInternalValue(object internalValue)
		{
            if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                return;

            if (internalValue != null)
            {
                string internalValueString = internalValue.ToString();
                if (internalValueString == checkedValue || 
					internalValueString == uncheckedValue || 
					internalValueString == "" || 
					internalValueString == null ||
					internalValueString.ToLower() == "off" ||
					(internalValueString == neutralValue && allowNeutral))
                {
                    // For example, "OFF" or "" with unchecked value "0" stores "0".
                    if ((internalValueString == null) || (internalValueString == "") || (internalValueString.ToLower() == "off"))
                        internalValue = uncheckedValue;

                    this.internalValue = internalValue;
                    UpdateXmlNode();
                    SynchronizeAcroFormField();
                }
                else
                {
                    // An unknown value such as "yes" (with checked value "1") falls back to
                    // unchecked, but the XML and the AcroForm field keep their old value.
                    this.internalValue = uncheckedValue;
                }
            }
            else
            {
                // Null is stored as the unchecked value in the same way, without an XML write or
                // sync.
                this.internalValue = uncheckedValue;
            }
		}
        #endregion
    }
}

using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a Reset Form Action.
    /// </summary>
    public class PDFResetFormAction : PDFAction
    {
        #region Private Variables

        protected List<string> fields;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new Reset Form Action.
        /// </summary>
        public PDFResetFormAction()
        {
			Dictionary.SetName("/S", "/ResetForm");
            fields = new List<string>();
        }

        /// <summary>
        /// Internal constructor for creating a PDFResetFormAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">Raw Reset Form Action</param>
		internal PDFResetFormAction(PDFDictionary rawAction)
            : base(rawAction)
        {
            // Only string entries are kept; indirect field references in /Fields are ignored.
            fields = new List<string>();
			PDFArray fieldsArray = rawAction.GetArray("/Fields", (PDFArray)null);
            if (fieldsArray != null)
            {
                for (int i = 0; i < fieldsArray.Length; i++)
                {
					PDFString str = fieldsArray.GetItem(i) as PDFString;
                    if (str != null)
                        fields.Add(str.Value);
                }
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the names of the fields to be reset. If field name list is null, reset all fields.
        /// </summary>
        public List<string> Fields
        {
            get
            {
                return fields;
            }
            set
            {
                // Setting null removes /Fields but keeps the previous list in fields, so the
                // getter still returns the old names.
                if (value == null)
                {
					Dictionary.RemoveItem("/Fields");
                    return;
                }

                fields = value;
				// The new names are written to the /Fields array, which is created when missing.
				PDFArray fieldsArray = Dictionary.GetArray("/Fields", (PDFArray)null);
                if (fieldsArray == null)
                {
                    fieldsArray = new PDFArray();
                    Dictionary.SetItem("/Fields", fieldsArray);
                }
                if (fieldsArray != null)
                {
                    fieldsArray.Clear();
                    for (int i = 0; i < fields.Count; i++)
                    {
                        PDFString str = new PDFString(fields[i]);
                        fieldsArray.Add(str);
                    }
                }
            }
        }
        /// <summary>
        /// A flag specifying whether to include or exclude the fields listed in the Fields entry for the action.
        /// If value === true, all of the fields in the document's interactive form shall be reset, except those listed in Field
        /// </summary>
        public bool ResetFields
        {
            get
            {
				int flags = Dictionary.GetInt("/Flags", 0);
                // Bit 1 of /Flags is the include/exclude flag: clear means reset the listed
                // fields, set means exclude them. This property returns true when the bit is
                // clear.
                return !((flags & 1) == 1);
            }
            set
            {
				// All other flag bits are overwritten with 0.
				int flags = value ? 0 : 1;
				Dictionary.SetInteger("/Flags", flags);
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a Hide Action. The action hides or shows one or more specified annotations
    /// </summary>
    public class PDFHideAction : PDFAction
    {
        #region Constructors

        /// <summary>
        /// Constructs a new Hide Action.
        /// </summary>
        public PDFHideAction()
        {
			Dictionary.SetName("/S", "/Hide");
        }

        /// <summary>
        /// Internal constructor for creating a PDFHideAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">Raw Hide Action</param>
		internal PDFHideAction(PDFDictionary rawAction) : base(rawAction)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// The fully qualified field name of an interactive form field. If this property is not set, the action shall be interpreted as referring to all annotations.
        /// </summary>
        public string FieldName
        {
			// An empty result means /T is absent, which the summary says refers to all
			// annotations.
			get { return Dictionary.GetText("/T", ""); }
			set { Dictionary.SetText("/T", value); }
        }
        /// <summary>
        /// A flag indicating whether to hide or show the annotation or annotations. If set, the annotation is hidden
        /// </summary>
        public bool Hide
        {
			// When /H is absent this returns true, so a raw action with no /H reads as hide.
			get { return Dictionary.GetBoolean("/H", true); }
			set { Dictionary.SetBoolean("/H", value); }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
	/// <summary>
	/// Represents a general PDF Action
	/// </summary>
	public abstract class PDFAction
    {
        /// <summary>
        /// Sets and gets the PDFDictionary object that represents this action.
        /// </summary>
        private PDFDictionary action;
        /// <summary>
        /// Gets the actions associated with this action (if any).
        /// </summary>
        private PDFActionCollection actions;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected PDFAction() : this(new PDFDictionary())
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawAction">The raw PDFDictionary action.</param>
        protected PDFAction(PDFDictionary rawAction)
        {
            // The same dictionary is kept, not copied, so every setter below edits the document's
            // own action object.
            action = rawAction;
            // /Next may hold either an array of follow-up actions or a single action; both are
            // normalized to an array here.
            PDFArray nextActions = rawAction.GetArray("/Next", (PDFArray)null);
            if (nextActions == null)
            {
                nextActions = new PDFArray();
                PDFCosObject nextAction = rawAction.GetCosObject("/Next", (PDFCosObject)null);
                if (nextAction != null)
                    nextActions.Add(nextAction);
                // Normalizing /Next into an array must not mark a freshly loaded document as
                // changed, so the modified flags are reset afterwards.
                rawAction.SetArray("/Next", nextActions);
                rawAction.Modified = false;
                nextActions.Modified = false;
            }

            // The collection is bound to the same array, so adding or removing actions through it
            // edits /Next directly.
            actions = new PDFActionCollection(nextActions);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the PDFDictionary object that represents this action.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get { return action; }
        }

        /// <summary>
        /// Gets the actions associated with this action (if any).
        /// </summary>
        public PDFActionCollection Actions
        {
            get { return actions; }
        }
        #endregion

        #region Internal Members

        /// <summary>
        /// Internal method for obtaining a PDFAction form a PDFDictionary
        /// </summary>
        /// <param name="rawAction">The raw PDFDictionary action.</param>
        internal static PDFAction FromDictionary(PDFDictionary rawAction)
        {
            // Returns null for a null dictionary and for any /S value not listed below, including
            // a missing /S.
            PDFAction action = null;
            if (rawAction != null)
            {
                // Each check compares the whole name with its leading slash; only one branch can
                // match, so the order does not matter.
                string actionType = rawAction.GetText("/S", "");
                if (actionType == "/GoTo")
                    action = new PDFGoToAction(rawAction);
                if (actionType == "/GoToR")
                    action = new PDFRemoteGoToAction(rawAction);
                if (actionType == "/Launch")
                    action = new PDFLaunchAction(rawAction);
                if (actionType == "/URI")
                    action = new PDFURIAction(rawAction);
                if (actionType == "/JavaScript")
                    action = new PDFJavaScriptAction(rawAction);
                if (actionType == "/SubmitForm")
                    action = new PDFSubmitFormAction(rawAction);
                if (actionType == "/ResetForm")
                    action = new PDFResetFormAction(rawAction);
                if (actionType == "/Hide")
                    action = new PDFHideAction(rawAction);
                if (actionType == "/Named")
                    action = new PDFNamedAction(rawAction);
            }

            return action;
        }
        #endregion
    }
}

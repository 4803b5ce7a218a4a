using System;
using System.Xml;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents a XFA field that implements a button.
    /// </summary>
    public class XFAButtonField : XFAField
    {
        protected string relevant;

        #region Construction

        internal XFAButtonField()
            : base()
        {
        }
        #endregion

        #region Properties

        internal string Relevant
        {
            get { return relevant; }
            set { relevant = value; }
        }

        #endregion

        #region Methods

        protected internal override void SaveToDataset(XmlTextWriter xtw, Boolean includeNamespace)
        {
        }

        /// <summary>
        /// Not needed for this type of field.
        /// </summary>
        protected internal override void UpdateTemplateDefinition()
        {
        }
        #endregion
    }
}

using System;
using System.Xml;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents the base class for the XFA model and contains structural objects that represents the
    /// template and the datasets of a XFA form.
    /// Samples: subform, subformSet, area, field, exclGroup, pageSet.
    /// </summary>
    public abstract class XFABasicContainer : XFAElement
    {
        protected string locale;
        protected string id;
        protected string name;

        #region Construction

        internal XFABasicContainer()
            : base()
        {
            // Id and name start empty rather than null, so callers can test Length without a null
            // check.
            id = "";
            name = "";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the xml:lang attribute of the template XML XFA element, specifying what
        /// the natural language for human-usage text is.
        /// </summary>
        internal string Locale
        {
            get { return locale; }
            set { locale = value; }
        }

        /// <summary>
        /// Gets the prevailing culture of container. If the locale attribute of the container is not
        /// set, then the locale attribute of the parent container is returned.
        /// </summary>
        internal string PrevailingLocale
        {
            get
            {
                // Falls back to the parent when locale is empty or was never set (the
                // constructor leaves it null).
                if (!string.IsNullOrEmpty(locale))
                    return locale;
                else
                    return ((XFABasicContainer)parent).Locale;
            }
        }

        /// <summary>
        /// Gets the XFA identification string. If it is present in the template the value was read in
        /// from the relative XFA element.
        /// </summary>
        public string ID
        {
            get { return id; }
        }

        internal string IdInternal
        {
            set { id = value; }
        }

        /// <summary>
        /// Gets the XFA name of the container, as read from the name attribute of the XFA element.
        /// The value is empty if the container has no name (the attribute is optional).
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        internal string _Name
        {
            set { name = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes this container's data as XML; the base type writes nothing.
        /// </summary>
        protected internal virtual void SaveToDataset(XmlTextWriter xtw, Boolean includeNamespace) { }

        /// <summary>
        /// Adds this container's data under the given node; the base type adds nothing.
        /// </summary>
        internal virtual void AddToDataset(CosInternal.DatasetNode parent)
        {
        }

        #endregion
    }
}

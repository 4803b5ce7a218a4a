/*
 * A choice list field keeps its items, a selected index (-1 for none) and, for editable lists, a
 * custom value that matches no item. SelectedIndex, SelectedItem, SelectedValue and Value all end
 * in InternalSelectedIndex. That setter drops any custom value, stores the index, rewrites the XML
 * value and syncs the AcroForm field. The canonical value is the selected item's Value or the
 * custom text, or "" when there is neither. UpdateTemplateDefinition rebuilds the template's item
 * lists from Items: item values go to the save="1" list and item names to the other list.
 */
using System;
using System.Xml;
using GARSALIX.Components.PDF4NET.Graphics;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents XFA choice list box field.
    /// </summary>
    public class XFAChoiceListField : XFAField
    {
        /// <summary>
        /// Set only by SelectedValue on an editable list with unmatched text; SelectedValue returns
        /// customValue ahead of the selected item.
        /// </summary>
        private bool hasCustomValue;
        private string customValue;
        /// <summary>
        /// Only when true can a value that matches no item be kept as custom text.
        /// </summary>
        private bool edit;
        private XFAChoiceListDisplayMode displayMode;

        protected XFAListItemCollection items;
        /// <summary>
        /// -1 means no item is selected.
        /// </summary>
        protected int selectedIndex = -1;

        #region Construction

        internal XFAChoiceListField()
            : base()
        {
            displayMode = XFAChoiceListDisplayMode.UserControl;
            items = new XFAListItemCollection(this);
            this.valueType = XFAContentType.Text;
            edit = false;
            hasCustomValue = false;
        }
        #endregion

        #region Properties

        internal bool Edit
        {
            get { return edit; }
            set { edit = value; }
        }

        public XFAChoiceListDisplayMode DisplayMode { get { return displayMode; } }
        internal XFAChoiceListDisplayMode _DisplayMode { set { displayMode = value; } }

        /// <summary>
        /// Gets the collection of items in this choice list box.
        /// </summary>
        public XFAListItemCollection Items { get { return items; } }

        /// <summary>
        /// Gets or sets the selected items from the choice list box.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The SelectedIndex can not be lower than -1 or greater than or equal to Items.Count</exception>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // With three items the valid range is -1 to 2; 3 or -2 throws even on a read-only
                // field, because this check comes before the access test.
                if ((value < -1) || (value >= items.Count))
                    throw new ArgumentOutOfRangeException("SelectedIndex", value, "SelectedIndex can not be lower than -1 or greater than or equal to Items.Count");
                InternalSelectedIndex = value;
            }
        }

        internal int InternalSelectedIndex
        {
            set
            {
                // Read-only and protected fields ignore the change silently.
                if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                    return;

                // Choosing by index discards any custom text, so SelectedValue then reads from the
                // item.
                hasCustomValue = false;
                customValue = null;
                selectedIndex = value;
                // State is stored first because UpdateXmlNode reads the canonical value, which
                // reads SelectedValue.
                UpdateXmlNode();
                this.SynchronizeAcroFormField();
            }
        }

        /// <summary>
        /// Gets or sets the selected item in this choice list box.
        /// </summary>
        public XFAListItem SelectedItem
        {
            get
            {
                if (selectedIndex == -1)
                    return null;
                else
                    return items[selectedIndex];
            }
            set
            {
                // When the item is not found, only null clears the selection; any other unknown
                // item leaves the selection as it was.
                int index = items.IndexOf(value);
                if (index == -1)
                {
                    if (value == null)
                        InternalSelectedIndex = -1;
                    return;
                }
                InternalSelectedIndex = index;
            }
        }

        /// <summary>
        /// Gets or sets the value of the currently selected item in this choice list box.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                if (hasCustomValue)
                    return customValue;

                if (selectedIndex == -1)
                    return null;
                else
                    return items[selectedIndex].Value;
            }
            set
            {
                // Null clears both the selection and the custom value.
                if (value == null)
                {
                    InternalSelectedIndex = -1;
                    hasCustomValue = false;
                    customValue = null;
                    return;
                }

                bool match = false;
                // The first item whose Value matches wins, so with duplicate values the later
                // items can't be selected this way.
                for (int i = 0; i < items.Count; i++)
                    if (items[i].Value == value)
                    {
                        this.InternalSelectedIndex = i;
                        match = true;
                        hasCustomValue = false;
                        customValue = null;
                        break;
                    }
                if (!match)
                {
                    // For example, with items "A" and "B", edit true and value "C", nothing is
                    // selected and SelectedValue returns "C". With edit false, or an empty string,
                    // the selection is simply cleared.
                    InternalSelectedIndex = -1;

                    if (edit && value != string.Empty)
                    {
                        hasCustomValue = true;
                        customValue = value;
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

            if ((internalValue is string) || (internalValue == null))
            {
                // SelectedValue may store custom text after InternalSelectedIndex already wrote
                // the XML, so the XML is written again here to carry that text.
                this.SelectedValue = (internalValue != null) ? internalValue.ToString() : null;
                UpdateXmlNode();
                this.SynchronizeAcroFormField();
            }
            else
                throw new ArgumentException("The field accepts only string values.", "Value");
        }

        /// <summary>
        /// The field's Value is the selected value string, not the item object or index.
        /// </summary>
        protected override object GetInternalValue()
        {
            return this.SelectedValue;
        }

        protected internal override string GetCanonicalValue()
        {
            // No selection gives "", the form written to XML and datasets.
            if (this.SelectedValue == null)
                return "";
            else
                return this.SelectedValue;
        }

        protected internal override void UpdateTemplateDefinition()
        {
            // The base call writes the access attribute first.
            base.UpdateTemplateDefinition();

            XmlNode itemsSaveNode = null;
            XmlNode itemsRefNode = null;

            // An <items> child with save="1" is the save list and any other is the display list;
            // if there are several of a kind, the last one is used.
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = xmlNode.ChildNodes[i];
                if (childNode.LocalName == "items")
                {
                    string saveAttr = XfaAttributeReader.GetAttributeValue(childNode, "save");
                    if (saveAttr == "1")
                        itemsSaveNode = childNode;
                    else
                        itemsRefNode = childNode;
                }

            }

            // Without items, existing <items> elements are left as they are.
            if (items.Count > 0)
            {
                // When neither list exists, both are created in the XFA template 2.2 namespace: a
                // hidden save list and a visible display list.
                if (itemsSaveNode == null && itemsRefNode == null)
                {
                    itemsSaveNode = xmlNode.OwnerDocument.CreateElement("items", "http://www.xfa.org/schema/xfa-template/2.2/");
                    xmlNode.AppendChild(itemsSaveNode);

                    XmlAttribute attr = xmlNode.OwnerDocument.CreateAttribute("save"); attr.Value = "1";
                    itemsSaveNode.Attributes.Append(attr);

                    XmlAttribute attr1 = xmlNode.OwnerDocument.CreateAttribute("presence"); attr1.Value = "hidden";
                    itemsSaveNode.Attributes.Append(attr1);

                    itemsRefNode = xmlNode.OwnerDocument.CreateElement("items", "http://www.xfa.org/schema/xfa-template/2.2/");
                    xmlNode.AppendChild(itemsRefNode);
                }

                if (itemsSaveNode != null)
                {
                    // Removing from the end keeps the indexes of the children still to be removed
                    // valid.
                    for (int i = itemsSaveNode.ChildNodes.Count - 1; i >= 0; i--)
                        itemsSaveNode.RemoveChild(itemsSaveNode.ChildNodes[i]);
                }
                if (itemsRefNode != null)
                {
                    for (int i = itemsRefNode.ChildNodes.Count - 1; i >= 0; i--)
                        itemsRefNode.RemoveChild(itemsRefNode.ChildNodes[i]);
                }

                // For an item with Name "Red" and Value "R", the save list gets <text>R</text> and
                // the display list gets <text>Red</text>.
                for (int i = 0; i < items.Count; i++)
                {
                    XFAListItem item = items[i];
                    if (itemsSaveNode != null)
                    {
                        // The new text element takes its list's own namespace, so an existing list
                        // keeps its namespace.
                        XmlNode tNode = xmlNode.OwnerDocument.CreateElement("text", itemsSaveNode.NamespaceURI);
                        tNode.InnerText = item.Value;
                        itemsSaveNode.AppendChild(tNode);
                    }
                    if (itemsRefNode != null)
                    {
                        XmlNode tNode = xmlNode.OwnerDocument.CreateElement("text", itemsRefNode.NamespaceURI);
                        tNode.InnerText = item.Name;
                        itemsRefNode.AppendChild(tNode);
                    }
                }
            }
        }
        #endregion
    }
}

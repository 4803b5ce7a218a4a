using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using GARSALIX.Components.PDF4NET.Graphics;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents an XFA form field.
    /// </summary>
    public class XFAField : XFABasicContainer
    {
        protected float minWidth;
        protected float maxWidth;
        protected float minHeight;
        protected float maxHeight;
        protected string picture;
        protected string bindRef;
        private string acroFieldName;

        protected XFAContentAccess access;
        protected XFAContentVisibility visibility;
        protected object internalValue;
        protected XFAContentType valueType;

        /// <summary>
        /// Set while the form is writing into the AcroForm field, so a change coming back from it
        /// does not trigger another sync.
        /// </summary>
        protected bool updateInProgress;
        /// <summary>
        /// Stays false during construction, so setting values while the field is loaded does not
        /// sync a half-built field.
        /// </summary>
        protected bool canSynchronize;

        #region Construction

        internal XFAField()
            : base()
        {
            access = XFAContentAccess.Open;
            visibility = XFAContentVisibility.Visible;
            internalValue = null;
            valueType = XFAContentType.Null;
            canSynchronize = false;
            minWidth = maxWidth = minHeight = maxHeight = 0;
            bindRef = "";
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the minWidth attribute of the XFA field template. This property does not apply to
        /// interactive form, although it applies to the calculated width of the control for XFA forms.
        /// It is the minimum width of the control.
        /// </summary>
        internal float MinWidth { get { return minWidth; } set { minWidth = value; } }


        internal float MaxWidth { get { return maxWidth; } set { maxWidth = value; } }
        internal float MinHeight { get { return minHeight; } set { minHeight = value; } }
        internal float MaxHeight { get { return maxHeight; } set { maxHeight = value; } }
        /// <summary>
        /// Gets the picture property.
        /// </summary>
        internal string Picture { get { return picture; } set { picture = value; } }

        /// <summary>
        /// Gets the bindRef property of the XFA field. The bindRef attribute specifies a reference
        /// relative to the dataset node for the container being bound. The ECMAScript [12] dataset
        /// reference syntax is used.
        /// </summary>
        public string BindRef { get { return bindRef; } }
        internal string _BindRef { set { bindRef = value; } }

        /// <summary>
        /// Gets the internalName property of the XFA field.
        /// </summary>
        internal string AcroFieldName { get { return acroFieldName; } set { acroFieldName = value; } }

        /// <summary>
        /// Gets the access property of the XFA field. The access property specifies which parties are
        /// allowed access to modify the container and associated content. Values are as follows:
        /// open = modify and read content; xfa and form can modify the content.
        /// readOnly = read-only content; the xfa and form cannot modify the content.
        /// protected = data element values; only xfa can modify the value.
        /// member = not used.
        /// </summary>
        public XFAContentAccess Access { get { return access; } set { if (access != value) { access = value; if (form != null) { PDFField pDFField = form.AcroForm.Fields[acroFieldName]; if (pDFField != null) pDFField.ReadOnly = access == XFAContentAccess.Protected || access == XFAContentAccess.ReadOnly; } } } }
        /// <summary>
        /// Gets the visibility property of the XFA field defining object visibility. 
        /// Values are as follows:
        /// visible =  Send content to the forms layout engine.
        /// hidden = Do not send the content to the forms layout engine.
        /// invisible = Display the content; do not print content.
        /// </summary>
        public XFAContentVisibility Visibility { get { return visibility; } }

        internal XFAContentVisibility _Visibility
        {
            set { visibility = value; }
        }

        /// <summary>
        /// Gets or sets the value of the field, which is the data contained by the XFA object.
        /// </summary>
        public object Value { get { return GetInternalValue(); } set { SetInternalValue(value); } }

        /// <summary>
        /// Gets the type of the value of the field. Because the XFA is type-agnostic the types are
        /// the same as those used for the database field definition, therefore this is informative only.
        /// </summary>
        public XFAContentType ValueType { get { return valueType; } }

        internal XFAContentType _ValueType { set { valueType = value; } }

        /// <summary>
        /// Returns whether the container is currently updating the contained AcroForm Field.
        /// </summary>
        internal bool UpdateInProgress { get { return updateInProgress; } set { updateInProgress = value; } }

        internal bool CanSynchronize { get { return canSynchronize; } set { canSynchronize = value; } }

        #endregion


        /// <summary>
        /// Returns the name of the XFA field.
        /// </summary>
        /// <returns>The name of the XFA field.</returns>
        public override string ToString()
        {
            return name + "::" + this.GetType().Name;
        }

        /// <summary>
        /// When overridden in a derived class sets the internal value of the field. This is the data
        /// member of the field that contain the value of the field.
        /// </summary>
        /// <param name="internalValue">The value that should be stored in the internal value member.</param>
        protected virtual void SetInternalValue(object internalValue)
        {
            // Read-only and protected fields silently ignore writes, including writes coming
            // through Value.
            if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
                return;

            // The value is stored first, then written into the template XML, then pushed to
            // AcroForm; the two later steps read it through GetCanonicalValue.
            this.internalValue = internalValue;
            UpdateXmlNode();
            SynchronizeAcroFormField();
        }

        /// <summary>
        /// When overridden in a derived class gets the internal value of the field.
        /// </summary>
        /// <returns>The internal vale of the field.</returns>
        protected virtual object GetInternalValue()
        {
            return internalValue;
        }

        /// <summary>
        /// Gets the value of the field after it was formatted based on the patter specified by the
        /// picture property of the field.
        /// The format is not yet implemented so the property returns the same thing as
        /// GetCanonicalValue()
        /// </summary>
        /// <returns>The internal vale of the field formatted based on the attached pictures.</returns>
        protected internal virtual string GetFormattedValue()
        {
            return this.GetCanonicalValue();
        }

        /// <summary>
        /// When overridden in a derived class gets the canonical string value of the internal field value.
        /// </summary>
        /// <returns>Returns the internal field value in canonical string format.</returns>
        protected internal virtual string GetCanonicalValue()
        {
            // Null becomes an empty string, so dataset and template output never hold null.
            if (Value == null)
                return "";
            return Value.ToString();
        }

        /// <summary>
        /// When overridden in a derived class sets the canonical string value of the internal field value.
        /// </summary>
        /// <param name="canonicalValue">The value specified in the canonical string format.</param>
        protected internal virtual void SetCanonicalValue(string canonicalValue)
        {
            SetInternalValue(canonicalValue);
        }



        /// <summary>
        /// Creates the field object that the template node describes, by the kind of its ui
        /// (textEdit, passwordEdit, numericEdit, dateTimeEdit, choiceList, checkButton, imageEdit,
        /// barcode, button; an exclGroup gives a radio button list of its check buttons), with
        /// the value type, access, presence and data binding of the node. Other nodes give null.
        /// </summary>
        private static XFAField CreateFieldObject(XmlNode node)
        {
            XFAField field;
            if (node.LocalName == "exclGroup")
            {
                XFARadioButtonListField group = new XFARadioButtonListField();
                foreach (XmlNode child in node.ChildNodes)
                    if (child.LocalName == "field")
                    {
                        XFARadioButtonField item = new XFARadioButtonField();
                        item._Name = XfaAttributeReader.GetAttributeValue(child, "name");
                        ReadCheckValues(child, item);
                        item.Group = group;
                        group.Items.Add(item);
                    }
                field = group;
            }
            else
            {
                XmlNode ui = FirstElement(ChildElement(node, "ui"));
                switch (ui != null ? ui.LocalName : "")
                {
                    case "textEdit":
                        XFATextEditField textField = new XFATextEditField();
                        textField._Multiline = XfaAttributeReader.GetAttributeValue(ui, "multiLine") == "1";
                        field = textField;
                        break;
                    case "passwordEdit":
                        XFAPasswordEditField passwordField = new XFAPasswordEditField();
                        string passwordChar = XfaAttributeReader.GetAttributeValue(ui, "passwordChar");
                        passwordField._PasswordChar = passwordChar.Length > 0 ? passwordChar[0] : '*';
                        field = passwordField;
                        break;
                    case "numericEdit":
                        field = new XFANumericEditField();
                        break;
                    case "dateTimeEdit":
                        field = new XFADateTimeEditField();
                        break;
                    case "choiceList":
                        XFAChoiceListField listField = new XFAChoiceListField();
                        string open = XfaAttributeReader.GetAttributeValue(ui, "open");
                        listField._DisplayMode = open == "always" ? XFAChoiceListDisplayMode.Always : open == "onEntry" ? XFAChoiceListDisplayMode.OnEntry : XFAChoiceListDisplayMode.UserControl;
                        // The shown texts stand in the first <items>, the saved values in the one
                        // marked save="1" (the texts themselves when there is none).
                        List<string> texts = new List<string>(), values = null;
                        foreach (XmlNode items in node.ChildNodes)
                            if (items.LocalName == "items")
                            {
                                List<string> entries = new List<string>();
                                foreach (XmlNode entry in items.ChildNodes)
                                    if (entry.NodeType == XmlNodeType.Element)
                                        entries.Add(entry.InnerText);
                                if (XfaAttributeReader.GetAttributeValue(items, "save") == "1")
                                    values = entries;
                                else if (texts.Count == 0)
                                    texts = entries;
                            }
                        for (int i = 0; i < texts.Count; i++)
                            listField.Items.Add(new XFAListItem(texts[i], values != null && i < values.Count ? values[i] : texts[i]));
                        field = listField;
                        break;
                    case "checkButton":
                        XFACheckButtonField checkField = new XFACheckButtonField();
                        checkField._AllowNeutral = XfaAttributeReader.GetAttributeValue(ui, "allowNeutral") == "1";
                        ReadCheckValues(node, checkField);
                        field = checkField;
                        break;
                    case "imageEdit":
                        XFAImageEditField imageField = new XFAImageEditField();
                        imageField._ImageStorageMode = XfaAttributeReader.GetAttributeValue(ui, "data") == "embed" ? XFAImageStorageMode.Embed : XFAImageStorageMode.Link;
                        XmlNode image = ChildElement(ChildElement(node, "value"), "image");
                        switch (image != null ? XfaAttributeReader.GetAttributeValue(image, "aspect") : "")
                        {
                            case "none": imageField._ImageAspect = XFAImageAspect.None; break;
                            case "actual": imageField._ImageAspect = XFAImageAspect.Actual; break;
                            case "width": imageField._ImageAspect = XFAImageAspect.Width; break;
                            case "height": imageField._ImageAspect = XFAImageAspect.Height; break;
                        }
                        field = imageField;
                        break;
                    case "barcode":
                        field = new XFABarcodeField();
                        break;
                    case "button":
                        bool submits = false;
                        foreach (XmlNode eventNode in node.ChildNodes)
                            submits |= eventNode.LocalName == "event" && ChildElement(eventNode, "submit") != null;
                        field = submits ? new XFAHttpSubmitButtonField() : new XFAButtonField();
                        break;
                    default:
                        return null;
                }
                XmlNode value = FirstElement(ChildElement(node, "value"));
                switch (value != null ? value.LocalName : "")
                {
                    case "text": field._ValueType = XFAContentType.Text; break;
                    case "integer": field._ValueType = XFAContentType.Integer; break;
                    case "decimal": field._ValueType = XFAContentType.Decimal; break;
                    case "float": field._ValueType = XFAContentType.Float; break;
                    case "date": field._ValueType = XFAContentType.Date; break;
                    case "time": field._ValueType = XFAContentType.Time; break;
                    case "dateTime": field._ValueType = XFAContentType.DateTime; break;
                }
            }
            switch (XfaAttributeReader.GetAttributeValue(node, "access"))
            {
                case "nonInteractive": field.access = XFAContentAccess.NonInteractive; break;
                case "protected": field.access = XFAContentAccess.Protected; break;
                case "readOnly": field.access = XFAContentAccess.ReadOnly; break;
            }
            field._Visibility = XfaAttributeReader.GetVisibility(node);
            XmlNode bind = ChildElement(node, "bind");
            if (bind != null)
                field._BindRef = XfaAttributeReader.GetAttributeValue(bind, "ref");
            return field;
        }

        /// <summary>
        /// The on, off and neutral values of a check button stand in its &lt;items&gt; in this order;
        /// without them they are 1, 0 and 2.
        /// </summary>
        private static void ReadCheckValues(XmlNode node, XFARadioButtonField field)
        {
            List<string> values = new List<string>();
            XmlNode items = ChildElement(node, "items");
            if (items != null)
                foreach (XmlNode entry in items.ChildNodes)
                    if (entry.NodeType == XmlNodeType.Element)
                        values.Add(entry.InnerText);
            field.CheckedValue = values.Count > 0 ? values[0] : "1";
            field.UncheckedValue = values.Count > 1 ? values[1] : "0";
            field.NeutralValue = values.Count > 2 ? values[2] : "2";
        }

        private static XmlNode ChildElement(XmlNode node, string localName)
        {
            if (node != null)
                foreach (XmlNode child in node.ChildNodes)
                    if (child.NodeType == XmlNodeType.Element && child.LocalName == localName)
                        return child;
            return null;
        }

        private static XmlNode FirstElement(XmlNode node)
        {
            if (node != null)
                foreach (XmlNode child in node.ChildNodes)
                    if (child.NodeType == XmlNodeType.Element)
                        return child;
            return null;
        }

        /// <summary>
        /// Creates a new XFAField object based on the &lt;field&gt; description from the XFA DOM.
        /// </summary>
        internal static XFAField CreateField(XmlNode xfaFieldNode, XFAForm form, XFAElement parent)
        {
            // Returns null for nodes the factory does not map to a field type; in that case
            // nothing is registered.
            XFAField field = CreateFieldObject(xfaFieldNode);
            if (field != null)
            {
                field.Form = form;
                field.Parent = parent;
                (parent as XFAExtendedContainer).Fields.Add(field);

                field.IdInternal = XfaAttributeReader.GetAttributeValue(xfaFieldNode, "id");
                field._Name = XfaAttributeReader.GetAttributeValue(xfaFieldNode, "name");
                field.Node = xfaFieldNode;
                field.Locale = XfaAttributeReader.GetAttributeValue(xfaFieldNode, "locale");
                // Normalises the locale to a dash separator, so "en_US" becomes "en-US".
                field.Locale = field.Locale.Replace("_", "-");

                field.X = XfaAttributeReader.GetAttributeDistance(xfaFieldNode, "x");
                field.Y = XfaAttributeReader.GetAttributeDistance(xfaFieldNode, "y");
                field.Width = XfaAttributeReader.GetAttributeDistance(xfaFieldNode, "w");
                field.Height = XfaAttributeReader.GetAttributeDistance(xfaFieldNode, "h");

                // This needs Parent and Node set and every ancestor already in its collection; the
                // field's own list position decides '#field[n]'.
                string acroFormName = field.BuildAcroFieldName();
                form.RegisterField(acroFormName, field);
                if (field is XFABarcodeField)
                {
                    PDFField acroField = form.AcroForm.Fields[field.AcroFieldName];
                    if (acroField != null)
                        acroField.Value = null;
                }
                if (field is XFATextEditField)
                {
                    PDFField acroField = form.AcroForm.Fields[field.AcroFieldName];
                    if (acroField != null)
                    {
                        PDFTextBoxField textBox = acroField as PDFTextBoxField;
                    }
                }

                // Only enabled once the field is fully built and registered; see canSynchronize.
                field.CanSynchronize = true;
            }
            return field;
        }

        /// <summary>
        /// Builds the AcroForm-side field name by walking from the field up to the root and
        /// prepending one segment per level. Named levels become "name[i]" with dots escaped as
        /// "\.", and unnamed ones become "#kind[position]". For example field "f" in subform "s"
        /// under the form gives "s[0].f[0]".
        /// </summary>
        private string BuildAcroFieldName()
        {
            XFAElement element = this;
            while (element != null)
            {
                if (element is XFAArea)
                {
                    XFAArea area = (XFAArea)element;
                    XFAAreaCollection collection = null;
                    if (((XFAElement)area).Parent is XFAExtendedContainer)
                    {
                        XFAExtendedContainer parent = (XFAExtendedContainer)((XFAElement)area).Parent;
                        collection = parent.Areas;
                    }
                    string index = "";
                    if (area.Name.Length > 0)
                    {
                        area.RelativeIndex = this.GetRelativeIndex(collection, area);
                        index = string.Format("{0}[{1}]", area.Name.Replace(".", "\\."), ((XFAElement)area).RelativeIndex);
                    }
                    else
                        index = string.Format("#area[{0}]", collection.IndexOf(area));
                    acroFieldName = index + "." + acroFieldName;
                }

                if (element is XFASubform)
                {
                    XFASubform subform = (XFASubform)element;
                    XFASubformCollection collection = null;
                    if (((XFAElement)subform).Parent is XFAExtendedContainer)
                    {
                        XFAExtendedContainer parent = (XFAExtendedContainer)((XFAElement)subform).Parent;
                        collection = parent.Subforms;
                    }
                    // A top-level subform takes its index from the form's own list.
                    if (((XFAElement)subform).Parent == form)
                        collection = form.Subforms;

                    string index = "";
                    if (subform.Name.Length > 0)
                    {
                        subform.RelativeIndex = this.GetRelativeIndex(collection, subform);
                        index = string.Format("{0}[{1}]", subform.Name.Replace(".", "\\."), ((XFAElement)subform).RelativeIndex);
                    }
                    else
                        index = string.Format("#subform[{0}]", collection.IndexOf(subform));
                    acroFieldName = index + "." + acroFieldName;
                }

                if (element is XFAPageSet)
                {
                    XFAPageSet ps = (XFAPageSet)element;
                    XFAPageSetCollection collection = null;
                    if (((XFAElement)ps).Parent is XFAPageSet)
                    {
                        XFAPageSet parent = (XFAPageSet)((XFAElement)ps).Parent;
                        collection = parent.PageSets;
                    }
                    if (((XFAElement)ps).Parent is XFASubform)
                    {
                        XFASubform parent = (XFASubform)((XFAElement)ps).Parent;
                        collection = parent.PageSets;
                    }
                    string index = "";
                    if (ps.Name.Length > 0)
                    {
                        ps.RelativeIndex = this.GetRelativeIndex(collection, ps);
                        index = string.Format("{0}[{1}]", ps.Name.Replace(".", "\\."), ((XFAElement)ps).RelativeIndex);
                    }
                    else
                        index = string.Format("#pageSet[{0}]", collection.IndexOfPageSet(ps));
                    acroFieldName = index + "." + acroFieldName;
                }

                if (element is XFAPageArea)
                {
                    XFAPageArea pageArea = (XFAPageArea)element;
                    XFAPageSet ps = (XFAPageSet)((XFAElement)pageArea).Parent;
                    string index = "";
                    if (pageArea.Name.Length > 0)
                    {
                        pageArea.RelativeIndex = this.GetRelativeIndex(ps.PageAreas, pageArea);
                        index = string.Format("{0}[{1}]", pageArea.Name.Replace(".", "\\."), ((XFAElement)pageArea).RelativeIndex);
                    }
                    else
                        index = string.Format("#pageArea[{0}]", ps.PageAreas.IndexOfPageArea(pageArea));
                    acroFieldName = index + "." + acroFieldName;
                }

                if (element is XFAField)
                {
                    // This runs first, for the element itself, and overwrites any earlier
                    // acroFieldName.
                    XFAField field = (XFAField)element;
                    XFAExtendedContainer parent = (XFAExtendedContainer)((XFAElement)field).Parent;
                    if (field.Name.Length > 0)
                    {
                        field.RelativeIndex = this.GetRelativeIndex(parent.Fields, field);
                        acroFieldName = string.Format("{0}[{1}]", field.Name.Replace(".", "\\."), ((XFAElement)field).RelativeIndex);
                    }
                    else
                        acroFieldName = string.Format("#field[{0}]", parent.Fields.IndexOf(field));
                }
                element = element.Parent;
            }
            return acroFieldName;
        }

        /// <summary>
        /// Counts same-named earlier siblings. Search starts at the nearest named XML ancestor,
        /// because unnamed wrappers are transparent for naming. If none is named, it falls back to
        /// the direct XML parent. The first match gives 0.
        /// </summary>
        int GetRelativeIndex(IEnumerator collection, XFABasicContainer item)
        {
            XmlNode childrenContainerNode = ((XFAElement)item).Node.ParentNode;
            string name = XfaAttributeReader.GetAttributeValue(childrenContainerNode, "name");
            while (name.Length == 0)
            {
                childrenContainerNode = childrenContainerNode.ParentNode;
                if (childrenContainerNode == null)
                {
                    break;
                }
                name = XfaAttributeReader.GetAttributeValue(childrenContainerNode, "name");
            }
            if (childrenContainerNode == null)
                childrenContainerNode = ((XFAElement)item).Node.ParentNode;
                
            XmlNodeList nl = childrenContainerNode.ChildNodes;

            int relativeIndex = -1;
            bool flag = false;
            FindRelativeIndex(nl, ((XFAElement)item).Node, item.Name, ref relativeIndex, out flag);
            return relativeIndex;
        }

        /// <summary>
        /// A depth-first walk in document order that counts the nodes named itemName up to and
        /// including itemNode. It descends only into unnamed nodes, because named ones start their
        /// own scope. stopSearch ends the recursion once itemNode is reached.
        /// </summary>
        void FindRelativeIndex(XmlNodeList nodesList, XmlNode itemNode, string itemName, ref int relativeIndex, out bool stopSearch)
        {
            stopSearch = false;
            for (int i = 0; i < nodesList.Count; i++)
            {
                string name = XfaAttributeReader.GetAttributeValue(nodesList[i], "name");
                // Counted before the identity test, so the item itself is included and the result
                // is zero-based.
                if (name == itemName)
                    relativeIndex++;
                if (nodesList[i] == itemNode)
                {
                    stopSearch = true;
                    return;
                }
                if (name.Length == 0)
                {
                    FindRelativeIndex(nodesList[i].ChildNodes, itemNode, itemName, ref relativeIndex, out stopSearch);
                    if (stopSearch) return;
                }
            }
        }

        /// <summary>
        /// Writes the access enum into the template attribute with a lowered first letter, so
        /// ReadOnly becomes "readOnly". The replace is applied to every occurrence of that letter
        /// in the name.
        /// </summary>
        void UpdateAccessAttribute()
        {
            string id = this.access.ToString();
            string v = id.Substring(0, 1);
            // Adding 32 lowers an ASCII capital letter.
            string v1 = string.Format("{0}", (char)(v[0] + 32));
            id = id.Replace(v, v1);
            if (xmlNode.Attributes["access"] == null)
            {
                XmlAttribute accessid = xmlNode.OwnerDocument.CreateAttribute("", "access", "");
                xmlNode.Attributes.Append(accessid);
            }
            xmlNode.Attributes["access"].Value = id;
        }

        protected internal override void UpdateTemplateDefinition()
        {
            this.UpdateAccessAttribute();
        }

        /// <summary>
        /// Unnamed fields have no data element.
        /// </summary>
        protected internal override void SaveToDataset(XmlTextWriter xtw, Boolean includeNamespace)
        {
            if (name.Length > 0)
                xtw.WriteElementString(name, GetCanonicalValue());
        }

        internal override void AddToDataset(CosInternal.DatasetNode parent)
        {
            if (name.Length > 0)
            {
                // Without a bindRef, the value goes as a child of the current data group.
                if (bindRef == "")
                {
                    CosInternal.DatasetNode node1 = new CosInternal.DatasetNode();
                    node1.Name = this.name;
                    node1.CanonicalValue = this.GetCanonicalValue();
                    node1.IsField = true;
                    node1.Parent = parent;
                    parent.Nodes.Add(node1);
                    return;
                }

                string tmpBinRef = bindRef;
                // The prefix plus its separating dot is stripped, so "$record.a.b" becomes "a.b".
                // A bare "$." is removed with no extra character.
                if (bindRef.StartsWith("$record")) tmpBinRef = bindRef.Substring("$record".Length + 1);
                if (bindRef.StartsWith("$data")) tmpBinRef = bindRef.Substring("$data".Length + 1);
                if (bindRef.StartsWith("$.")) tmpBinRef = bindRef.Substring("$.".Length);
                string[] items = tmpBinRef.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

                // Climbs to the node just below the root, because bindRef paths resolve from the
                // top data record and not from the field's group.
                CosInternal.DatasetNode node = (parent.Parent.Parent == null) ? parent : parent.Parent;
                while (node.Parent.Parent != null)
                    node = node.Parent;

                int itemIndex = 0;
                // Follows the existing path as far as it matches by name; a "[n]" suffix selects
                // the n-th node of that name.
                for (itemIndex = 0; itemIndex < items.Length ; itemIndex++)
                {
                    bool found = false;
                    string itemName = items[itemIndex];
                    int itemPos = 0;
                    Int32 br = itemName.IndexOf("[");
                    if (br > 0)
                    {
                        Int32.TryParse(itemName.Substring(br + 1).TrimEnd(']'), out itemPos);
                        itemName = itemName.Substring(0, br);
                    }
                    for (int i = 0; i < node.Nodes.Count; i++)
                        if (node.Nodes[i].Name == itemName && itemPos-- == 0)
                        {
                            node = node.Nodes[i];
                            found = true;
                            break;
                        }
                    if (!found) break;
                }

                // The missing path is created from the first segment that did not match. Any "[n]"
                // is stripped from new names, and the last segment holds the value.
                for (int i = itemIndex; i < items.Length; i++)
                {
                    CosInternal.DatasetNode node1 = new CosInternal.DatasetNode();
                    Int32 ind = items[i].IndexOf("[");
                    if (ind > 0)
                        node1.Name = items[i].Substring(0, ind);
                    else
                        node1.Name = items[i];
                    node1.Parent = node;
                    node.Nodes.Add(node1);

                    if (i == (items.Length - 1))
                    {
                        node1.IsField = true;
                        node1.CanonicalValue = this.GetCanonicalValue();
                    }
                    else
                        node = node1;
                }
            }
        }

        /// <summary>
        /// Updates the XML node for this field element.
        /// </summary>
        protected virtual void UpdateXmlNode()
        {
            // A field without template XML cannot be updated.
            if (xmlNode == null)
                return;

            bool found = false;
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = xmlNode.ChildNodes[i];
                // The existing content element under <value> receives the text whatever its type;
                // a new one is created as <text> only if <value> is empty.
                if (childNode.Name == "value")
                {
                    if (childNode.FirstChild == null)
                    {
                        XmlNode vNode = childNode.OwnerDocument.CreateElement("text", childNode.NamespaceURI);
                        childNode.AppendChild(vNode);
                    }
                    childNode.FirstChild.InnerText = GetCanonicalValue();
                    found = true;
                    break;
                }
            }

            if (!found)
                CreateValueNode();
        }

        /// <summary>
        /// Invokes the SyncField method of the parent XFAForm class for synchronizing
        /// the AcroForm Field with the changed XFA Field.
        /// </summary>
        protected void SynchronizeAcroFormField()
        {
            if (updateInProgress == false && form != null && canSynchronize)
                form.SyncField(this);
        }

        /// <summary>
        /// Creates a 'value' XML node for this field node in case this field node doesn't have one.
        /// </summary>
        protected virtual void CreateValueNode()
        {
            // The element is named after the value type: the Null type becomes "text", and
            // DateTime keeps its XFA casing "dateTime".
            string nodeName = this.valueType.ToString().ToLower();
            if (nodeName == "null")
                nodeName = "text";
            if (nodeName == "datetime")
                nodeName = "dateTime";

            XmlNode vNode = xmlNode.OwnerDocument.CreateElement("value", xmlNode.NamespaceURI);
            xmlNode.AppendChild(vNode);

            XmlNode tNode = xmlNode.OwnerDocument.CreateElement(nodeName, xmlNode.NamespaceURI);
            vNode.AppendChild(tNode);
            tNode.InnerText = GetCanonicalValue();
        }
    }
}

/*
 * Containers that own three child lists: subforms, areas and fields. Each recursive operation
 * (Clear, UpdateTemplateDefinition, SaveToDataset, AddToDataset) visits the children in that
 * order. A container with an empty name adds no level of its own when saving or building a
 * dataset, so its children land directly under the enclosing element or node.
 */
using System;
using System.Xml;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents the base class for the XFA structural objects subform, area, field and exclGroup.
    /// </summary>
    public abstract class XFAExtendedContainer : XFABasicContainer
    {
        /// <summary>
        /// The three collections are created in the constructor and set to null by Clear, so a
        /// cleared container must not be used again.
        /// </summary>
        protected XFASubformCollection subforms;
        protected XFAAreaCollection areas;
        protected XFAFieldCollection fields;

        #region Construction

        internal XFAExtendedContainer()
            : base()
        {
            subforms = new XFASubformCollection();
            areas = new XFAAreaCollection();
            fields = new XFAFieldCollection();
        }

        #endregion

        #region Properties

        public XFASubformCollection Subforms
        {
            get { return subforms; }
        }

        public XFAAreaCollection Areas
        {
            get { return areas; }
        }

        public XFAFieldCollection Fields
        {
            get { return fields; }
        }

        #endregion

        #region Methods

        protected internal override void Clear()
        {
            // Each child is cleared before its list is emptied, and base.Clear runs last to drop
            // this container's own links.
            for (int i = 0; i < subforms.Count; i++)
                subforms[i].Clear();
            subforms.Clear();
            subforms = null;

            for (int i = 0; i < areas.Count; i++)
                areas[i].Clear();
            areas.Clear();
            areas = null;

            for (int i = 0; i < fields.Count; i++)
                fields[i].Clear();
            fields.Clear();
            fields = null;

            base.Clear();
        }

        /// <summary>
        /// Updates the XML that represents subforms, areas or fields elements.
        /// </summary>
        protected internal override void UpdateTemplateDefinition()
        {
            // This covers the whole subtree, since each child container repeats the same walk.
            for (int i = 0; i < this.Subforms.Count; i++)
                this.Subforms[i].UpdateTemplateDefinition();
            for (int i = 0; i < this.Areas.Count; i++)
                this.Areas[i].UpdateTemplateDefinition();
            for (int i = 0; i < this.Fields.Count; i++)
                this.Fields[i].UpdateTemplateDefinition();
        }

        protected internal override void SaveToDataset(XmlTextWriter xtw, Boolean includeNamespace)
        {
            // An unnamed container writes no element. For example, an unnamed subform holding
            // field "a" inside "root" saves as <root><a>…</a></root>.
            if (name.Length > 0)
                xtw.WriteStartElement(name);

            for (int i = 0; i < this.Subforms.Count; i++)
                this.Subforms[i].SaveToDataset(xtw, includeNamespace);
            for (int i = 0; i < this.Areas.Count; i++)
                this.Areas[i].SaveToDataset(xtw, includeNamespace);
            for (int i = 0; i < this.Fields.Count; i++)
                this.Fields[i].SaveToDataset(xtw, includeNamespace);

            if (name.Length > 0)
                xtw.WriteEndElement();
        }

        /// <summary>
        /// For a named container, the local parent is replaced by the new node so its children
        /// attach under it. With an empty name, the children attach to the node passed in.
        /// </summary>
        internal override void AddToDataset(CosInternal.DatasetNode parent)
        {
            if (name.Length > 0)
            {
                CosInternal.DatasetNode node = new CosInternal.DatasetNode();
                node.Name = name;
                node.Parent = parent;
                parent.Nodes.Add(node);
                parent = node;
            }

            for (int i = 0; i < this.Subforms.Count; i++)
                this.Subforms[i].AddToDataset(parent);
            for (int i = 0; i < this.Areas.Count; i++)
                this.Areas[i].AddToDataset(parent);
            for (int i = 0; i < this.Fields.Count; i++)
                this.Fields[i].AddToDataset(parent);
        }
        #endregion
    }
}

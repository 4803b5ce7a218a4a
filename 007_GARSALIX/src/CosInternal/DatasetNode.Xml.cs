using System.Collections.Generic;
using System.Xml;

namespace CosInternal
{
    /// <summary>
    /// A node of the XFA data tree: a data group (its Nodes) or a field value (IsField).
    /// </summary>
    partial class DatasetNode
    {
        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        internal string CanonicalValue
        {
            get { return canonicalValue; }
            set { canonicalValue = value; }
        }

        /// <summary>
        /// Gets or sets the index among the siblings of the same name.
        /// </summary>
        internal int RelativeIndex
        {
            get { return index; }
            set { index = value; }
        }

        internal bool IsField
        {
            get { return isField; }
            set { isField = value; }
        }

        internal DatasetNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        internal List<DatasetNode> Nodes
        {
            get { return nodes; }
        }

        /// <summary>
        /// Writes the node as an element: a field with its value, a group with its nodes.
        /// </summary>
        internal void Write(XmlWriter writer)
        {
            if (isField)
            {
                writer.WriteElementString(name, canonicalValue ?? "");
                return;
            }
            writer.WriteStartElement(name);
            foreach (DatasetNode node in nodes)
                node.Write(writer);
            writer.WriteEndElement();
        }
    }
}

/*
 * Holds one node of a dataset tree: name, canonical value, field flag, parent link and child list.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using GARSALIX.Components.PDF4NET.Graphics;

namespace CosInternal
{
    partial class DatasetNode
    {
        private string name;
        private string canonicalValue;
        private int index;
        private bool isField;
        private DatasetNode parent;
        private System.Collections.Generic.List<DatasetNode> nodes;

        internal DatasetNode()
        {
            // Children start as an empty list, so callers can add to Nodes straight away.
            nodes = new List<DatasetNode>();
        }
    }

}

/*
 * Builds a page set tree from XFA template XML. CreatePageSet recurses into nested pageSet
 * elements and hands pageArea elements to XFAPageArea.CreatePageArea, which adds each area to this
 * set's PageAreas. Each new set registers itself with a parent that is a page set or a subform.
 * Template updates, dataset XML writing and dataset node building all walk nested sets first and
 * areas second. Clear empties both collections and nulls them, so it must be the last call on an
 * instance.
 */
using System.Xml;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public class XFAPageSet : XFABasicContainer
	{
		/// <summary>
		/// Nested page sets and page areas, in document order; both are null after Clear.
		/// </summary>
		protected XFAPageSetCollection pageSets;
		protected XFAPageAreaCollection pageAreas;

		internal XFAPageSet()
		{
			pageSets = new XFAPageSetCollection();
			pageAreas = new XFAPageAreaCollection();
		}

		//GETSET PROPERTIES

		/// <summary>Gets the page area collection.</summary>
		public XFAPageAreaCollection PageAreas
		{
			get
			{
				return pageAreas;
			}
		}

		/// <summary>Gets the page set collection.</summary>
		public XFAPageSetCollection PageSets
		{
			get
			{
				return pageSets;
			}
		}

		//EXTENDED METHODS

		protected internal override void Clear()
		{
			for (int i = 0; i < pageSets.Count; i++)
				pageSets[i].Clear();
			pageSets.ClearPageSets();
			// After this, PageSets returns null, so any later walk of this set throws.
			pageSets = null;

			for (int i = 0; i < pageAreas.Count; i++)
				pageAreas[i].Clear();
			pageAreas.ClearPageAreas();
			pageAreas = null;

			base.Clear();
		}

		//NON GETSET METHODS

		internal static XFAPageSet CreatePageSet(XmlNode xfaPageSetNode, XFAForm form, XFAElement parent)
		{
			// The new set is linked to its form, its parent and its source XML node before
			// children are read, so recursive calls can see their parent.
			XFAPageSet pageSet = new XFAPageSet();
			pageSet.Form = form;
			pageSet.Parent = parent;
			pageSet.Node = xfaPageSetNode;

			// A set under any other kind of parent is built but not added to any collection.
			if (parent is XFAPageSet)
				((XFAPageSet)parent).PageSets.Add(pageSet);
			if (parent is XFASubform)
				((XFASubform)parent).PageSets.Add(pageSet);

			//LOAD ATTRIBUTES

			if (xfaPageSetNode.Attributes["id"] != null)
				pageSet.IdInternal = xfaPageSetNode.Attributes["id"].Value;
			if (xfaPageSetNode.Attributes["name"] != null)
				pageSet._Name = xfaPageSetNode.Attributes["name"].Value;

			//LOAD PAGESETS, PAGEAREAS

			for (int i = 0; i < xfaPageSetNode.ChildNodes.Count; i++)
			{
				XmlNode childNode = xfaPageSetNode.ChildNodes[i];
				// Children are matched by exact element name; any other element is ignored.
				if (childNode.Name == "pageSet")
					CreatePageSet(childNode, form, pageSet);
				if (childNode.Name == "pageArea")
					XFAPageArea.CreatePageArea(childNode, form, pageSet);
			}

			return pageSet;
		}

		protected internal override void UpdateTemplateDefinition()
		{
			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].UpdateTemplateDefinition();

			for(int i=0; i<PageAreas.Count; i++)
				PageAreas[i].UpdateTemplateDefinition();
		}

		protected internal override void SaveToDataset(XmlTextWriter xtw, bool includeNamespace)
		{
			// An unnamed set adds no element of its own, and its children are written straight
			// into the enclosing element.
			if (name.Length > 0)
				xtw.WriteStartElement(name);

			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].SaveToDataset(xtw, includeNamespace);
			for (int i = 0; i < PageAreas.Count; i++)
				PageAreas[i].SaveToDataset(xtw, includeNamespace);

			if (name.Length > 0)
				xtw.WriteEndElement();
		}

		internal override void AddToDataset(CosInternal.DatasetNode parent)
		{
			if (name.Length > 0)
			{
				CosInternal.DatasetNode t = new CosInternal.DatasetNode();
				t.Name = name;
				t.Parent = parent;
				parent.Nodes.Add(t);
				// From here on, children attach to the new named node instead of the caller's
				// node.
				parent = t;
			}

			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].AddToDataset(parent);
			for (int i = 0; i < PageAreas.Count; i++)
				PageAreas[i].AddToDataset(parent);
		}
		
		
	}
}

/*
 * Builds a subform from XFA template XML and writes it out to datasets. CreateSubform registers
 * the new subform with its parent and reads id, name, visibility, position, size and locale. It
 * then walks the children in document order, creating page sets, nested subforms, areas and
 * fields, and recording the break and bind settings. When a nested page set has page areas, the
 * first area fills any position or size still at 0. The bind setting decides whether the subform
 * wraps its children in its own dataset element.
 */
using System;
using System.Xml;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public class XFASubform: XFAExtendedContainer
	{
		private XFAPageSetCollection pageSets;

		//NON GETSET

		protected XFAContentVisibility visibility;
		/// <summary>
		/// Set from a child break element whose startNew is "1".
		/// </summary>
		private bool newPage;
		/// <summary>
		/// This is the bind match value, "once" by default. A value of "none" keeps the subform's
		/// own element out of the dataset.
		/// </summary>
		private string bind;

		internal XFASubform()
		{
			pageSets = new XFAPageSetCollection();
			// This default is replaced by the locale attribute read in CreateSubform.
			locale = "en-US";
			bind = "once";
		}

		#region "Getset Properties"
		//GETSET PROPERTIES
		
		/// <summary>Gets the page set collection.</summary>
		public XFAPageSetCollection PageSets
		{
			get
			{
				return pageSets;
			}
		}
		
		/// <summary>Gets the content visibility, visible, hidden.</summary>
		public XFAContentVisibility Visibility
		{
			get
			{
				return visibility;
			}
		}

		internal XFAContentVisibility _Visibility
		{
			set
			{
				visibility = value;
			}
		}

		internal bool IsNewPage
		{
			get
			{
				return newPage;
			}

			set
			{
				newPage = value;
			}
		}

		internal string Bind
		{
			get
			{
				return bind;
			}
			set
			{
				bind = value;
			}
		}
		#endregion
		#region "Extended Methods"
		//EXTENDED METHODS

		protected internal override void Clear()
		{
			for (int i = 0; i < pageSets.Count; i++)
				pageSets[i].Clear();
			pageSets.ClearPageSets();
			// Page sets are emptied and nulled before the base clear, so this subform must not be
			// walked again afterwards.
			pageSets = null;

			base.Clear();
		}

		#endregion
		#region Non GETSET

		//NON GETSET METHODS
		
		
		internal static XFASubform CreateSubform(XmlNode xfaSubformNode, XFAForm form, XFAElement parent)
		{
			//CREATE THE XFA SUBFROM OBJECT
			
			XFASubform subform = new XFASubform();
			subform.Form = form;
			subform.Parent = parent;
			subform.Node = xfaSubformNode;
			
			//ADD THE CURRENT XFA SUBFROM OBJECT TO THE SUBFORM COLLECTION OF THE PARENT ELEMENT.
			
			if (parent is XFAExtendedContainer)
				((XFAExtendedContainer)parent).Subforms.Add(subform);
			
			// A parent that is the form itself gets the subform in the form's own Subforms list.
			if (parent is XFAForm)
				((XFAForm)parent).Subforms.Add(subform);
			
			//LOAD ATTRIBUTES
			
			subform.IdInternal = XfaAttributeReader.GetAttributeValue(xfaSubformNode, "id");
			// Own attributes are read before the children, so a nonzero x, y, w or h is never
			// overwritten by a page area.
			subform._Name = XfaAttributeReader.GetAttributeValue(xfaSubformNode, "name");
			subform._Visibility = XfaAttributeReader.GetVisibility(xfaSubformNode);
			subform.X = XfaAttributeReader.GetAttributeDistance(xfaSubformNode, "x");
			subform.Y = XfaAttributeReader.GetAttributeDistance(xfaSubformNode, "y");
			// The subform reads "w" and "h", while the content area reads "width" and "height".
			subform.Width = XfaAttributeReader.GetAttributeDistance(xfaSubformNode, "w");
			subform.Height = XfaAttributeReader.GetAttributeDistance(xfaSubformNode, "h");
			
			subform.Locale = XfaAttributeReader.GetAttributeValue(xfaSubformNode, "locale");
			// Underscores become hyphens so the value works as a .NET culture name, for example
			// "de_DE" becomes "de-DE".
			subform.Locale = subform.Locale.Replace("_", "-");
			// Only a subform directly under the form gets "en-US" when its locale is empty; a
			// nested subform keeps the empty value.
			if (parent is XFAForm && subform.Locale.Length == 0)
				subform.Locale = "en-US";
			
			//LOAD FIELDS, SUBFORMS, PAGESETS, AREAS
			
			for (int i = 0; i < xfaSubformNode.ChildNodes.Count; i++)
			{
				XmlNode childNode = xfaSubformNode.ChildNodes[i];
				
				if (childNode.Name == "break")
				{
					string bAttr = XfaAttributeReader.GetAttributeValue(childNode, "startNew");
					// Only the exact string "1" turns on a new page; a later break element
					// overrides an earlier one.
					subform.IsNewPage = bAttr == "1";
				}

				if (childNode.Name == "bind")
					subform.Bind = XfaAttributeReader.GetAttributeValue(childNode, "match");

				if (childNode.Name == "pageSet")
				{
					XFAPageSet pageSet = XFAPageSet.CreatePageSet(childNode, form, subform);
					// Only the first page area is used, and it fills only the values that are
					// still 0, so an explicit nonzero value is kept.
					if (pageSet.PageAreas.Count > 0)
					{
						XFAPageArea p = pageSet.PageAreas[0];
						if (subform.X == 0)
							subform.X = p.X;
						if (subform.Y == 0)
							subform.Y = p.Y;
						if (subform.Width == 0)
							subform.Width = p.Width;
						if (subform.Height == 0)
							subform.Height = p.Height;
					}
				}
					
					if (childNode.Name == "subform")
						CreateSubform(childNode, form, subform);
					
					if (childNode.Name == "area")
						XFAArea.CreateArea(childNode, form, subform);
					
					if (childNode.Name == "field")
					{
						XFAField field = XFAField.CreateField(childNode, form, subform);
					}
					
					if (childNode.Name == "exclGroup")
						XFAField.CreateField(childNode, form, subform);
				}
			
			return subform;
		}
		#endregion	

		#region "Methods"
		//NON GETSET METHODS
		
		protected internal override void UpdateTemplateDefinition()
		{
			base.UpdateTemplateDefinition();
			
			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].UpdateTemplateDefinition();

		}
		
		protected internal override void SaveToDataset(XmlTextWriter xtw, bool includeNamespace)
		{
			// A nameless subform, or one with bind "none", writes no element of its own, so its
			// children go straight into the enclosing element.
			if (name.Length > 0 && bind != "none")
				xtw.WriteStartElement(name);
			
			// Children are written grouped by kind, not in template order: subforms, then page
			// sets, then areas, then fields.
			for (int i = 0; i < Subforms.Count; i++)
				Subforms[i].SaveToDataset(xtw, includeNamespace);
			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].SaveToDataset(xtw, includeNamespace);
			for (int i = 0; i < Areas.Count; i++)
				Areas[i].SaveToDataset(xtw, includeNamespace);
			for (int i = 0; i < Fields.Count; i++)
				Fields[i].SaveToDataset(xtw, includeNamespace);
			
			if (name.Length > 0 && bind != "none")
				xtw.WriteEndElement();
		}

		internal override void AddToDataset(CosInternal.DatasetNode parent)
		{
			// Dataset node building follows the same rules as SaveToDataset, so the two outputs
			// keep the same shape.
			if (name.Length > 0 && bind != "none")
			{
				CosInternal.DatasetNode t = new CosInternal.DatasetNode();
				t.Name = name;
				t.Parent = parent;
				parent.Nodes.Add(t);
				parent = t;
			}
			
			for (int i = 0; i < Subforms.Count; i++)
				Subforms[i].AddToDataset(parent);
			for (int i = 0; i < PageSets.Count; i++)
				PageSets[i].AddToDataset(parent);
			for (int i = 0; i < Areas.Count; i++)
				Areas[i].AddToDataset(parent);
			for (int i = 0; i < Fields.Count; i++)
				Fields[i].AddToDataset(parent);
		}
		#endregion
	}
}

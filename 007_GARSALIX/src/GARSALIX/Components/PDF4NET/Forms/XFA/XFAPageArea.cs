using System.Xml;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA Page Area class.</summary>
	public class XFAPageArea : XFAExtendedContainer
	{
		internal XFAPageArea()
		{
		}

		/// <summary>
		/// The parent must be an XFAPageSet, because the page area is added to its PageAreas.
		/// </summary>
		internal static XFAPageArea CreatePageArea(XmlNode xfaPageAreaNode, XFAForm form, XFAElement parent)
		{
			//CREATE THE XFA PAGE AREA OBJECT

			XFAPageArea pageArea = new XFAPageArea();
			pageArea.Form = form;
			pageArea.Parent = parent;
			pageArea.Node = xfaPageAreaNode;

			//ADD THE CURRENT XFA PAGE AREA OBJECT TO THE PAGE AREA COLLECTION OF THE PARENT ELEMENT.

			(parent as XFAPageSet).PageAreas.Add(pageArea);

			//LOAD ATTRIBUTES

			if (xfaPageAreaNode.Attributes["id"] != null)
				pageArea.IdInternal = xfaPageAreaNode.Attributes["id"].Value;
			if (xfaPageAreaNode.Attributes["name"] != null)
				pageArea._Name = xfaPageAreaNode.Attributes["name"].Value;

			//LOAD SUBFORMS, AREAS, FIELDS, CONTENT AREA

			for (int i = 0; i < xfaPageAreaNode.ChildNodes.Count; i++)
			{
				XmlNode childNode = xfaPageAreaNode.ChildNodes[i];

				// Child names are matched exactly and in document order; unrecognized children are
				// ignored.
				if (childNode.Name == "subform")
					XFASubform.CreateSubform(childNode, form, pageArea);

				if (childNode.Name == "area")
					XFAArea.CreateArea(childNode, form, pageArea);

				if (childNode.Name == "field")
				{
					XFAField field = XFAField.CreateField(childNode, form, pageArea);
				}

				if (childNode.Name == "exclGroup")
					XFAField.CreateField(childNode, form, pageArea);

				// The content area supplies the page area bounds; if there are several content
				// areas, the last one wins.
				if (childNode.Name == "contentArea")
				{
					pageArea.X = XfaAttributeReader.GetAttributeDistance(childNode, "x");
					pageArea.Y = XfaAttributeReader.GetAttributeDistance(childNode, "y");
					pageArea.Width = XfaAttributeReader.GetAttributeDistance(childNode, "width");
					pageArea.Height = XfaAttributeReader.GetAttributeDistance(childNode, "height");
				}
			}

			return pageArea;
		}
	}
}

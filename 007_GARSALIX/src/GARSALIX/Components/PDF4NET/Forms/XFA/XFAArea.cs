/*
 * Builds an area object from its template XML node. The new area is linked to its form and parent
 * and added to the parent's Areas list. It then reads id, name, position and size, and walks the
 * node's children to build nested subforms, areas and fields under it, recursing for nested areas.
 * The parent must be an XFAExtendedContainer, because the area is registered through that type's
 * Areas collection.
 */
using System;
using System.Xml;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
    /// <summary>
    /// Represents an area in an XFA form, which contains child XFA elements that are located in
    /// specified positions on the page.
    /// </summary>
    public class XFAArea : XFAExtendedContainer
    {
        internal XFAArea()
            : base()
        {
        }

        internal static XFAArea CreateArea(XmlNode xfaAreaNode, XFAForm form, XFAElement parent)
        {
            XFAArea area = new XFAArea();
            area.Form = form;
            area.Parent = parent;
            area.Node = xfaAreaNode;
            ((parent as XFAExtendedContainer)).Areas.Add(area);

            // A missing id or name attribute leaves the empty string set by the base constructor.
            if (xfaAreaNode.Attributes["id"] != null)
                area.IdInternal = xfaAreaNode.Attributes["id"].Value;

            if (xfaAreaNode.Attributes["name"] != null)
                area._Name = xfaAreaNode.Attributes["name"].Value;

            area.X = XfaAttributeReader.GetAttributeDistance(xfaAreaNode, "x");
            area.Y = XfaAttributeReader.GetAttributeDistance(xfaAreaNode, "y");
            area.Width = XfaAttributeReader.GetAttributeDistance(xfaAreaNode, "w");
            area.Height = XfaAttributeReader.GetAttributeDistance(xfaAreaNode, "h");

            for (Int32 i = 0; i < xfaAreaNode.ChildNodes.Count; i++)
            {
                XmlNode childNode = xfaAreaNode.ChildNodes[i];
                if (childNode.Name == "subform")
                    XFASubform.CreateSubform(childNode, form, area);
                // Nested areas recurse, so the whole subtree is registered before this area is
                // returned.
                if (childNode.Name == "area")
                    CreateArea(childNode, form, area);
                if (childNode.Name == "field")
                {
                    XFAField field = XFAField.CreateField(childNode, form, area);
                }
                // An exclGroup also goes through CreateField, which turns it into a radio button
                // list holding its check buttons.
                if (childNode.Name == "exclGroup")
                    XFAField.CreateField(childNode, form, area);
            }

            return area;
        }
    }
}

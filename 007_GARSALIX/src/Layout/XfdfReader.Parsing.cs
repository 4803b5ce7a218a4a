using System.Collections;
using System.Xml;
using GARSALIX.Components.PDF4NET.Forms;

namespace Layout
{
	/// <summary>
	/// Reads an XFDF document: the PDF file it refers to (f href), the field values (nested
	/// field elements give dotted names) and the annotation elements.
	/// </summary>
	internal partial class XfdfReader
	{
		internal XFDFFieldCollection Fields
		{
			get { return fields; }
		}

		/// <summary>
		/// Gets the elements inside annots, or null when there are none.
		/// </summary>
		internal ArrayList Annotations
		{
			get { return annotations; }
		}

		internal string PDFFileName
		{
			get { return pdfFileName; }
		}

		internal void ParseXFDFDocument()
		{
			fields = new XFDFFieldCollection(null);
			foreach (XmlNode node in xdoc.DocumentElement.ChildNodes)
			{
				switch (node.LocalName)
				{
					case "f":
						XmlAttribute href = node.Attributes["href"];
						pdfFileName = href != null ? href.Value : null;
						break;
					case "fields":
						ReadFields(node, "");
						break;
					case "annots":
						annotations = new ArrayList();
						foreach (XmlNode annotation in node.ChildNodes)
							if (annotation.NodeType == XmlNodeType.Element)
								annotations.Add(annotation);
						break;
				}
			}
		}

		/// <summary>
		/// Adds the fields below the node that hold a value, named by the names of the field
		/// elements from the top joined with dots (empty names are left out).
		/// </summary>
		private void ReadFields(XmlNode parent, string parentName)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.LocalName != "field")
					continue;
				XmlAttribute nameAttribute = node.Attributes["name"];
				string name = nameAttribute != null ? nameAttribute.Value : "";
				string fullName = parentName.Length == 0 ? name : name.Length == 0 ? parentName : parentName + "." + name;
				foreach (XmlNode child in node.ChildNodes)
					if (child.LocalName == "value")
					{
						fields.Add(new XFDFField(fullName, child.InnerText));
						break;
					}
				ReadFields(node, fullName);
			}
		}
	}
}

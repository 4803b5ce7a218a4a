using System;
using System.Xml;
using System.Collections;
using GARSALIX.Components.PDFView4NET.Forms;
using StreamFilters;

namespace PdfFormInternals
{
	/// <summary>
	/// Parses XFDF and populates the fields collection.
	/// </summary>
	internal class XfdfParser
	{
		//xml document
		private XmlDocument _doc;
		//fields
		private XFDFFieldCollection _fields;
		//annotations
		private ArrayList _annots;

		//pdf path
		private string filename;

		//create parser
		internal XfdfParser(XmlDocument doc)
		{
			_doc = doc;
		}

		internal XFDFFieldCollection Fields
		{
			get { return _fields; }
		}

		internal ArrayList Annotations
		{
			get { return _annots; }
		}

		internal string PDFFileName
		{
			get { return filename; }
		}

		//parse xfdf document
		internal void ReadDocument()
		{
			// Child field elements are matched only in the XFDF namespace through this prefix.
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(_doc.NameTable);
			nsmgr.AddNamespace("xfdf", "http://ns.adobe.com/xfdf/");

			//get root node
			XmlElement root = _doc.DocumentElement;

			XmlNode fileNode = StreamDecoder.SelectSingleNode(root, "f");
			// The href attribute is trimmed; PDFFileName stays null when there is no f element or
			// it has no href.
			if (fileNode != null && fileNode.Attributes["href"] != null)
				filename = fileNode.Attributes["href"].Value.Trim();

			//get all form fields
			XmlNode fieldsNode = StreamDecoder.SelectSingleNode(root, "fields");

			// Without a fields element, Fields stays null rather than becoming an empty
			// collection.
			if (fieldsNode != null)	_fields = LoadFormFields(fieldsNode.ChildNodes,nsmgr);
		}	
		
		//process each and every form data
		private XFDFFieldCollection LoadFormFields(XmlNodeList fieldNodesXFDF, XmlNamespaceManager nsmgr)
		{
			// Fields are first read as a tree and then flattened, so only leaf fields reach the
			// result.
			XFDFFieldCollection f = LoadFields(fieldNodesXFDF, nsmgr);
			f = AssembleFields(f);
			return f;
		}

		private XFDFFieldCollection LoadFields(XmlNodeList fieldNodesXFDF, XmlNamespaceManager nsmgr)
		{
			XFDFFieldCollection fields = new XFDFFieldCollection(null);
			for (int i = 0; i < fieldNodesXFDF.Count; ++i)
			{
				string fullyQualifiedName = "";
				string sFieldValue = "";
				XmlNode n = fieldNodesXFDF[i];	//get the field node
				
				if (n.NodeType == XmlNodeType.Element)	//check if node is of element type
				{																				

					// Elements with no name, or a name that is only whitespace, are skipped along
					// with all their children.
					if (n.Attributes["name"] != null)
						fullyQualifiedName = n.Attributes["name"].Value.Trim();

					if (fullyQualifiedName.Length > 0)	//if name of the field is valid
					{

						XFDFField field = new XFDFField(fullyQualifiedName, sFieldValue);
						fields.Add(field);

						XmlNodeList subFields = n.SelectNodes("xfdf:field", nsmgr);
						// A field that has child fields never reads its own value element; its
						// value stays empty.
						if (subFields.Count > 0)
							field.SetChildFields(LoadFields(subFields,nsmgr));
						else
						{
							XmlNode valueNode = StreamDecoder.SelectSingleNode(n, "value");
							if (valueNode != null)
								field.Value = valueNode.InnerText;
						}

					}
				}
			}
			return fields;
		}

		//flattens the fields
		private XFDFFieldCollection AssembleFields(XFDFFieldCollection fields)
		{
			XFDFFieldCollection assembledFields = new XFDFFieldCollection(null);
			//loop through all the fields
			for (int i=0;i<fields.Count;++i) {
				AssembleField(assembledFields, fields[i].Name, fields[i]);
			}

			return assembledFields;
		}

		//assembles a field
		private void AssembleField(XFDFFieldCollection assembledFields, string fieldName, 
			XFDFField field)
		{
			//loop through hierarchicall nodes and assemble fully qualified name
			if (field.GetChildFields() != null && field.GetChildFields().Count > 0) {
				for (int i=0;i<field.GetChildFields().Count;++i) {
					// Names are joined with dots down the tree, e.g. "a" holding "b" holding "c"
					// gives "a.b.c".
					AssembleField(assembledFields, fieldName + "." + field.GetChildFields()[i].Name, field.GetChildFields()[i]);
				}
			}
			else {
				// A field with no children becomes one entry; duplicate full names are all kept.
				XFDFField f = new XFDFField(fieldName, field.Value);
				assembledFields.Add(f);
			}
		}
	}


}

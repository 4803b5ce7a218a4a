/*
 * Wraps the catalog's /AcroForm dictionary and keeps its /Fields tree in step with a
 * PDFFieldCollection. The constructor makes sure /AcroForm exists as an object holding /Fields
 * before the collection is built on it. LoadFields fills the collection from /Fields and attaches
 * each field to the Fields collection of every page holding one of its widgets. RegisterField and
 * UnlinkField are called from the field collections when fields are added or removed; they graft a
 * field's ancestor chain into the tree, merge it into a same-named field, or prune emptied
 * branches. Data import reads FDF, XFDF or a plain XML layout and matches entries to fields by
 * full name. Export walks the /Fields tree recursively and writes each format from the /T and /V
 * entries.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Collections.Generic;

	using GARSALIX.Components.PDFView4NET.Graphics;
	using GARSALIX.Components.PDFView4NET;
	using GARSALIX.Components.PDFView4NET.Annotations;

	using GARSALIX.Components.PDFEngine.PDFObjects;

	/// <summary>
	/// Represents an AcroForm collection for the PDF document.
	/// </summary>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.PDFDocument"/>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFFieldCollection"/>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFFormDataFormat"/>
	/// <example>
	/// The following example demostrates how to export data of the PDF form to the XFDF file.
	/// <code>
	/// PDFView4NET.PDFDocument pdfDoc = new PDFView4NET.PDFDocument("test.pdf");
	/// pdfDoc.Form.Fields["Text2"].Value = "New Value";
	/// pdfDoc.Form.Fields["Check"].Value = "On";
	/// 
	/// FileStream stream = new FileStream("out.xfdf", FileMode.CreateNew, FileAccess.ReadWrite);
	/// pdfDoc.Form.ExportData(stream, PDFFormDataFormat.XFDF, PDFExportDataOptions.FormData, "out.pdf");
	/// stream.Close();
	/// 
	/// pdfDoc.Close();
	/// </code>
	/// </example>
	public class PDFForm
	{
		#region Private Members

		/// <summary>
		/// The /AcroForm dictionary as an object, shared with PDFFieldCollection, which reads and
		/// creates its /Fields array.
		/// </summary>
		private PdfStreamObject acroFormIndirectObject;
		PDFDocument documentRef;
		PDFFieldCollection fields;

		#endregion

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFForm"/> class.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <param name="root">The root.</param>
		internal PDFForm(PDFDocument doc, PdfStreamObject root)
		{
			this.documentRef = doc;
			// /AcroForm may be stored as an object or as an inline dictionary; an inline or
			// missing one is wrapped in a PdfStreamObject and written back, so later code can
			// always use the object form.
			this.acroFormIndirectObject = root.GetDictionary().GetStreamObject("/AcroForm", null);

			if (acroFormIndirectObject == null)
			{
				PdfDictionary acroFormDictionary = root.GetDictionary().GetSubDictionary("/AcroForm", null);

				if (acroFormDictionary == null)
				{
					acroFormDictionary = new PdfDictionary();
					acroFormDictionary.SetArray("/Fields", new PdfArray());
				}

				this.acroFormIndirectObject = new PdfStreamObject(acroFormDictionary);
				root.GetDictionary().SetStreamObject("/AcroForm", this.acroFormIndirectObject);
			}

			// The collection is created last because its constructor reads AcroForm's /Fields,
			// which must exist by then.
			fields = new PDFFieldCollection(this);
		}
		#endregion

		#region PDFForm Interface

		/// <summary>
		/// Gets the acro form object.
		/// </summary>
		/// <value>The acro form object.</value>
		internal PdfStreamObject AcroForm
		{
			get { return acroFormIndirectObject; }
		}

		/// <summary>
		/// Gets the parent document.
		/// </summary>
		/// <value>The PDFDocument.</value>
		public PDFDocument Document
		{
			get { return documentRef; }
		}

		/// <summary>
		/// Returns the collection of PDF fields.
		/// </summary>
		/// <value>Collection of PDF fields.</value>
		public PDFFieldCollection Fields
		{
			get
			{
				return fields;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [need appearances].
		/// </summary>
		/// <value>
		/// <c>true</c> if [need appearances]; otherwise, <c>false</c>.
		/// </value>
		public bool NeedAppearances
		{
			get
			{
				// A missing /NeedAppearances entry reads as false.
				return acroFormIndirectObject.GetDictionary().GetBool("/NeedAppearances", false);
			}
			set
			{
				acroFormIndirectObject.GetDictionary().SetBool("/NeedAppearances", value);
			}
		}

		/// <summary>
		/// Adds the AcroForm field.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <param name="name">The name.</param>
		internal void RegisterField(PDFField field, string name)
		{
			PDFField originalField;

			// When a field of this name is already registered, both sides rebuild their widget
			// annotations and the new field's widgets move over to the existing field; /Fields is
			// not changed in this case.
			if (fields[name] != null)
			{
				originalField = fields[name];
				originalField.RebuildWidgetAnnotations();
				field.RebuildWidgetAnnotations();

				for (int i = 0; i < field.Widgets.Count; i++)
				{
					field.Widgets[i].Field = null;
					originalField.Widgets.Add(field.Widgets[i]);
				}

				return;
			}

			PdfStreamObject acroField = null;

			PdfArray root = acroFormIndirectObject.GetDictionary().GetArray("/Fields", null);

			// The ancestor list is compared from index 0 against the top-level /Fields array, so
			// it runs from the outermost ancestor down to the field itself.
			List<PdfStreamObject> parents = field.GetFieldAncestors();

			// At each level the ancestor's /T is searched in the current array. A match descends
			// into that node's /Kids; the first level without a match attaches that ancestor, with
			// its whole subtree, to the current array. For example, with ancestors [A, A.b] and
			// /Fields already holding A, level 0 matches A, and level 1 finds no "b" among A's
			// kids, so b gets /Parent A and is appended to A's /Kids.
			if (root.IndexOf(parents[0]) == -1)
			{
				for (int i = 0; i < parents.Count; i++)
				{
					bool continueLoop = false;

					string parentName = parents[i].GetDictionary().GetObjectText("/T", "");

					for (int j = 0; j < root.Length; j++)
					{
						PdfStreamObject parsedField = root.GetReference(j);

						string parsedName = parsedField.GetDictionary().GetObjectText("/T", "");

						if (parsedName == parentName)
						{
							continueLoop = true;
							acroField = parsedField;
							root = acroField.GetDictionary().GetArray("/Kids", null);
							break;
						}
					}

					if (continueLoop)
					{
						// When every level matched, the existing node and the new terminal node
						// share a full name, so the new node's kids are moved under the existing
						// node and re-parented to it.
						if (i + 1 == parents.Count)
						{
							// The helper is called on both nodes before their /Kids arrays are
							// read and merged.
							PdfFormInternals.FormFieldHelper.GetOrCreateWidget(acroField);
							PdfFormInternals.FormFieldHelper.GetOrCreateWidget(parents[i]);

							PdfArray kids = acroField.GetDictionary().GetArray("/Kids", null);
							PdfArray kids2 = parents[i].GetDictionary().GetArray("/Kids", null);

							for (int z = 0; z < kids2.Length; z++)
							{
								PdfStreamObject obj = kids2.GetReference(z);

								kids.Add(obj);
								obj.GetDictionary().SetStreamObject("/Parent", acroField);
							}
						}
					}
					else
					{
						// A node attached at the top level has /Parent removed; a nested one
						// points to the node matched one level up.
						if (acroField != null)
							parents[i].GetDictionary().SetStreamObject("/Parent", acroField);
						else
							parents[i].GetDictionary().Remove("/Parent");

						root.Add(parents[i]);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Removes the AcroForm field.
		/// </summary>
		/// <param name="field">The field.</param>
		internal void UnlinkField(PDFField field)
		{
			// The walk goes upward. The node is removed from its parent's /Kids and its /Parent is
			// cleared. If the parent still has kids, the walk stops and /Fields is untouched.
			// Otherwise the emptied parent becomes the node to remove. For example, with A → b →
			// field, where b's only kid is the field and A has another kid, b is removed from A
			// and the walk stops.
			PdfStreamObject fieldIndirectObj = field.GetPdfObject();

			// Remove all parents objects
			PdfStreamObject parentObj = fieldIndirectObj.GetDictionary().GetStreamObject("/Parent", null);

			while (parentObj != null)
			{
				PdfArray children = parentObj.GetDictionary().GetArray("/Kids", null);
				// A parent without a /Kids array ends the walk, and the current node is then
				// removed from /Fields instead.
				if (children == null)
				{
					break;
				}

				fieldIndirectObj.GetDictionary().Remove("/Parent");
				children.Remove(fieldIndirectObj);

				if (children.Length > 0)
				{
					fieldIndirectObj = null;
					break;
				}

				fieldIndirectObj = parentObj;
				parentObj = fieldIndirectObj.GetDictionary().GetStreamObject("/Parent", null);
			}

			// A non-null node here is the topmost node emptied by the walk, so it is removed from
			// the top-level /Fields.
			if (fieldIndirectObj != null)
			{
				PdfArray rootFields = AcroForm.GetDictionary().GetArray("/Fields", null);
				rootFields.Remove(fieldIndirectObj);
			}
		}

		/// <summary>
		/// Refreshes the collection of the AcroForm fields within page dictionaries.
		/// </summary>
		internal void LoadFields()
		{
			if (acroFormIndirectObject == null)
				return;

			// The collection here is the document-level one, whose ClearItems also clears every
			// page's Fields collection before the reload.
			fields.Clear();
			PdfArray fieldsRoot = acroFormIndirectObject.GetDictionary().GetArray("/Fields", null);

			for (int i = 0; i < fieldsRoot.Length; i++)
			{
				PdfStreamObject indObj = fieldsRoot.GetReference(i);
				if (indObj != null)
				{
					PdfStreamObject parentValue = indObj.GetDictionary().GetStreamObject("/Parent", null);
					if (parentValue == null)
					{
						// Top-level fields without /Parent get the AcroForm object as /Parent.
						indObj.GetDictionary().SetStreamObject("/Parent", acroFormIndirectObject);
					}
				}
			}

			if (fieldsRoot != null)
				PdfFormInternals.FormFieldHelper.CollectFields(fieldsRoot, fields);

			// Page indexes come from the root /Pages /Kids array, which is assumed to line up with
			// documentRef.Pages.
			PdfDictionary parentPages = documentRef.GetCatalog().Root.GetDictionary().GetSubDictionary("/Pages", null);

			PdfArray pages = parentPages.GetArray("/Kids", null);

			for (int i = 0; i < fields.Count; i++)
			{
				PDFField field = fields[i];
				field.Form = this;

				for (int j = 0; j < field.Widgets.Count; j++)
				{
					// A widget without /P is located by scanning each page's /Annots for the
					// widget object; a widget found on no page attaches the field nowhere.
					PdfStreamObject pageObj = field.Widgets[j].GetDictionary().GetStreamObject("/P", null);
					if (pageObj == null)
					{
						for (int k = 0; k < pages.Length; k++)
						{
							PdfStreamObject parentPageInd = pages.GetReference(k);
							PdfArray annotsArr = parentPageInd.GetDictionary().GetArray("/Annots", null);
							if (annotsArr != null)
							{
								if (annotsArr.IndexOf(field.Widgets[j].GetPdfObject()) != -1)
								{
									pageObj = parentPageInd;
									break;
								}
							}
						}
					}

					// AttachField inserts without the page-level widget handling and skips fields
					// already present, so a field with several widgets on one page is attached
					// once.
					if (pageObj != null)
					{
						int pageIndex = pages.IndexOf(pageObj);
						if (pageIndex >= 0)
							documentRef.Pages[pageIndex].Fields.AttachField(field);
					}
				}
			}
		}


		#endregion

		#region Data Import and Export

		public void ImportData(string fileName, PDFFormDataFormat dataFormat)
		{
			// This overload discards the result and passes false, so the first failing field
			// throws.
			ImportData(fileName, dataFormat, false);
		}

		/// <summary>
		/// Imports data to the PDF form.
		/// </summary>
		/// <param name="fileName">Data file name. See <see cref="PDFFormDataFormat"/> for supported formats.</param>
		/// <param name="dataFormat">The data file format.</param>
		/// <param name="continueImportOnError">Keeps value imports going on errors.</param>
		public PDFFieldImportError[] ImportData(string fileName, PDFFormDataFormat dataFormat, bool continueImportOnError)
		{
			FileStream stream = null;
			PDFFieldImportError[] result = null;
			try
			{
				// The file is opened read-only with FileShare.Read, and the finally block closes
				// it even when the import throws; the catch rethrows unchanged.
				stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				result = ImportData(stream, dataFormat, continueImportOnError);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}

			return result;
		}

		public void ImportData(Stream stream, PDFFormDataFormat dataFormat)
		{
			ImportData(stream, dataFormat, false);
		}

		/// <summary>
		/// Imports data to the PDF form.
		/// </summary>
		/// <param name="stream">Data file stream. See <see cref="PDFFormDataFormat"/> for supported formats.</param>
		/// <param name="dataFormat">The data file format.</param>
		/// <param name="continueImportOnError">Keeps value imports going on errors.</param>
		public PDFFieldImportError[] ImportData(Stream stream, PDFFormDataFormat dataFormat, bool continueImportOnError)
		{
			// An unrecognised format returns null without reading the stream.
			if (dataFormat == PDFFormDataFormat.FDF)
			{
				FDFFile fdfFile = FDFFile.FromStream(stream);
				return ImportData(fdfFile, continueImportOnError);
			}
			else if (dataFormat == PDFFormDataFormat.XFDF)
			{
				XFDFFile xfdfFile = XFDFFile.FromStream(stream);
				return ImportData(xfdfFile, continueImportOnError);
			}
			else if (dataFormat == PDFFormDataFormat.XML)
			{
				return importXMLData(stream, continueImportOnError);
			}

			return null;
		}

		public void ImportData(FDFFile fdfFile)
		{
			ImportData(fdfFile, false);
		}

		/// <summary>
		/// Imports data to the PDF form.
		/// </summary>
		/// <param name="fdfFile">FDF object to get data from.</param>
		/// <param name="continueImportOnError">Keeps value imports going on errors.</param>
		public PDFFieldImportError[] ImportData(FDFFile fdfFile, bool continueImportOnError)
		{
			List<PDFFieldImportError> importErrors = new List<PDFFieldImportError>();

			// Each FDF entry is matched by full name through the collection's name indexer; names
			// with no matching field are skipped without an error.
			for (int i = 0; i < fdfFile.Fields.Count; i++)
			{
				FDFField field = fdfFile.Fields[i];
				PDFField pdfField = fields[field.Name];
				if (pdfField != null)
				{
					try
					{
						pdfField.ImportFromFdf(field);
					}
					catch (Exception ex)
					{
						if (continueImportOnError)
						{
							PDFFieldImportError importEr = new PDFFieldImportError(pdfField, ex);
							importErrors.Add(importEr);
						}
						else
						{
							throw;
						}
					}
				}
			}

			// No errors gives null rather than an empty array, so callers must test for null.
			if (importErrors.Count == 0)
				return null;
			else
				return importErrors.ToArray();
		}

		public void ImportData(XFDFFile xfdfFile)
		{
			ImportData(xfdfFile, false);
		}

		/// <summary>
		/// Imports data to the PDF form.
		/// </summary>
		/// <param name="xfdfFile">XFDF object to get data from.</param>
		/// <param name="continueImportOnError">Keeps value imports going on errors.</param>
		public PDFFieldImportError[] ImportData(XFDFFile xfdfFile, bool continueImportOnError)
		{
			List<PDFFieldImportError> importErrors = new List<PDFFieldImportError>();

			// A null field collection in the XFDF file imports nothing and returns null.
			XFDFFieldCollection fields = xfdfFile.Fields;
			if (fields != null)
			{
				for (int i = 0; i < fields.Count; i++)
				{
					PDFField pdfField = this.fields[fields[i].Name];
					if (pdfField != null)
					{
						try
						{
							pdfField.ImportFromXfdf(fields[i]);
						}
						catch (Exception ex)
						{
							if (continueImportOnError)
							{
								PDFFieldImportError importEr = new PDFFieldImportError(pdfField, ex);
								importErrors.Add(importEr);
							}
							else
							{
								throw;
							}
						}
					}
				}
			}

			if (importErrors.Count == 0)
				return null;
			else
				return importErrors.ToArray();
		}

		/// <summary>
		/// Imports the XML data.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="continueImportOnError">if set to <c>true</c> [continue import on error].</param>
		/// <returns></returns>
		private PDFFieldImportError[] importXMLData(Stream stream, bool continueImportOnError)
		{
			XmlDocument xml = new XmlDocument();
			// With no resolver, external DTDs and entities in the input are not fetched.
			xml.XmlResolver = null;
			xml.Load(stream);

			// The root element must be <fields>, the root that exportXMLData writes.
			if (xml.DocumentElement.LocalName != "fields")
				throw new ArgumentException("The XML form data stream is not valid");

			List<PDFFieldImportError> importErrors = new List<PDFFieldImportError>();

			this.parseXMLImport(xml.DocumentElement.ChildNodes, continueImportOnError, importErrors);

			if (importErrors.Count == 0)
				return null;
			else
				return importErrors.ToArray();
		}

		/// <summary>
		/// Parses the XML import.
		/// </summary>
		/// <param name="nodes">The nodes.</param>
		/// <param name="continueImportOnError">if set to <c>true</c> [continue import on error].</param>
		/// <param name="importErrors">The import errors.</param>
		private void parseXMLImport(XmlNodeList nodes, bool continueImportOnError, List<PDFFieldImportError> importErrors)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				// Only text nodes carry values. The field name is built from the text's ancestors
				// up to <fields>, joined with dots, and each level uses its xfdf:original
				// attribute when that is non-empty. For example, <fields><a><field
				// xfdf:original="1x">v</field></a></fields> imports "v" into field "a.1x".
				XmlText text = nodes[i] as XmlText;
				if (text != null)
				{
					string value = text.Data;
					XmlNode node = text.ParentNode;
					string name = "";

					// discover field name
					while (node.LocalName != "fields")
					{
						if (name.Length > 0)
							name = "." + name;

						if (node.Attributes["xfdf:original"] != null && node.Attributes["xfdf:original"].Value != "")
							name = node.Attributes["xfdf:original"].Value + name;
						else
							name = node.LocalName + name;

						node = node.ParentNode;
					}

					PDFField pdfField = this.fields[name];
					if (pdfField != null)
					{
						try
						{
							pdfField.ImportStringValue(value);
						}
						catch (Exception ex)
						{
							if (continueImportOnError)
							{
								PDFFieldImportError importEr = new PDFFieldImportError(pdfField, ex);
								importErrors.Add(importEr);
							}
							else
							{
								throw;
							}
						}
					}
				}

				// Every child list is recursed into, so values nested at any depth are reached, as
				// are text nodes of elements that also have child elements.
				if (nodes[i].ChildNodes != null)
					this.parseXMLImport(nodes[i].ChildNodes, continueImportOnError, importErrors);
			}
		}

		public void ExportData(string fileName, PDFFormDataFormat format, PDFExportDataOptions options, string pdfFileName)
		{
			FileStream stream = null;
			try
			{
				// FileMode.Create truncates an existing file; the finally block closes it on
				// success or failure.
				stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
				ExportData(stream, format, options, pdfFileName);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

		/// <summary>
		/// The formats are tested independently; a value matching none of them writes nothing.
		/// </summary>
		public void ExportData(Stream stream, PDFFormDataFormat format, PDFExportDataOptions options, string pdfFilename)
		{
			if (format == PDFFormDataFormat.FDF)
				exportFDFFormData(stream, options, pdfFilename);

			if (format == PDFFormDataFormat.XFDF)
				exportXFDFData(stream, options, pdfFilename);

			if (format == PDFFormDataFormat.XML)
				exportXMLData(stream, options);
		}

		private void exportFDFFormData(Stream st, PDFExportDataOptions options, string pdfFilename)
		{
			// Field entries are written through this wrapper around st, using its object number
			// when serialising /T and /V values.
			PdfCore.StreamEntry test = new PdfCore.StreamEntry(0, st, false);
			byte[] buffer = Encoding.ASCII.GetBytes("%FDF-1.2\n");
			st.Write(buffer, 0, buffer.Length);

			StringBuilder mainDict = new StringBuilder();

			// /F holds the PDF file name as hex bytes, and /ID uses the document ID for both array
			// entries.
			mainDict.AppendFormat("1 0 obj<</FDF <</F <{0}> /ID [<{1}><{1}>] /Fields [",
				StreamFilters.DateFormatter.ToHex(StreamFilters.DateFormatter.StringToBytes(pdfFilename)), documentRef.ID);

			buffer = Encoding.ASCII.GetBytes(mainDict.ToString());
			st.Write(buffer, 0, buffer.Length);

			// Without the FormData flag the /Fields array is written empty; the closing bracket
			// and trailer follow either way.
			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				PdfArray array = AcroForm.GetDictionary().GetArray("/Fields", null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PdfStreamObject value = array.GetReference(i);
						FDFGetAllFields(test, value);
					}
				}
			}

			buffer = Encoding.ASCII.GetBytes("]>>>>endobj\ntrailer\n<</Root 1 0 R>>\n");
			st.Write(buffer, 0, buffer.Length);

			st.Flush();
		}

		private void FDFGetAllFields(PdfCore.StreamEntry test, PdfStreamObject fieldObj)
		{
			// A node without /T is skipped together with all its kids. Kids are written as nested
			// dictionaries inside /Kids before the node's own /V.
			string name = fieldObj.GetDictionary().GetObjectText("/T", "");
			if (name != "")
			{
				byte[] buffer = Encoding.UTF8.GetBytes("<<\n");
				test.DataStream().Write(buffer, 0, buffer.Length);

				buffer = Encoding.UTF8.GetBytes("/T ");
				test.DataStream().Write(buffer, 0, buffer.Length);

				fieldObj.GetDictionary()["/T"].Write(test.ObjectNumber(), null, test.DataStream(), 0L);
				test.DataStream().WriteByte(10);

				PdfArray kids = fieldObj.GetDictionary().GetArray("/Kids", null);
				if (kids != null && kids.Length > 0)
				{
					buffer = Encoding.UTF8.GetBytes("/Kids [");
					test.DataStream().Write(buffer, 0, buffer.Length);

					for (int i = 0; i < kids.Length; i++)
					{
						PdfStreamObject value = kids.GetReference(i);

						FDFGetAllFields(test, value);
					}

					buffer = Encoding.UTF8.GetBytes("]");
					test.DataStream().Write(buffer, 0, buffer.Length);
				}

				if (fieldObj.GetDictionary()["/V"] != null)
				{
					buffer = Encoding.UTF8.GetBytes("/V ");
					test.DataStream().Write(buffer, 0, buffer.Length);

					fieldObj.GetDictionary()["/V"].Write(test.ObjectNumber(), null, test.DataStream(), 0L);
					test.DataStream().WriteByte(10);
				}

				buffer = Encoding.UTF8.GetBytes(">>\n");
				test.DataStream().Write(buffer, 0, buffer.Length);
			}
		}

		private void exportXFDFData(Stream stream, PDFExportDataOptions options, string pdfFilename)
		{
			// UTF8Encoding's default constructor emits no byte order mark.
			XmlTextWriter textWriter = new XmlTextWriter(stream, new UTF8Encoding());
			textWriter.WriteStartDocument();

			textWriter.WriteStartElement("xfdf");
			textWriter.WriteAttributeString("xmlns", "http://ns.adobe.com/xfdf/");

			textWriter.WriteStartElement("f");
			textWriter.WriteAttributeString("href", pdfFilename);
			textWriter.WriteEndElement();

			textWriter.WriteStartElement("ids");
			// Both original and modified ids are set to the current document ID.
			textWriter.WriteAttributeString("original", documentRef.ID);
			textWriter.WriteAttributeString("modified", documentRef.ID);
			textWriter.WriteEndElement();

			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				textWriter.WriteStartElement("fields");

				PdfArray array = AcroForm.GetDictionary().GetArray("/Fields", null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PdfStreamObject value = array.GetReference(i);

						XFDFGetAllFields(textWriter, value);
					}
				}

				textWriter.WriteEndElement();
			}

			// The writer is only flushed, not closed, so the caller's stream stays open.
			textWriter.WriteEndElement();
			textWriter.Flush();
		}

		private void XFDFGetAllFields(XmlTextWriter writer, PdfStreamObject fieldObj)
		{
			string fieldName = fieldObj.GetDictionary().GetObjectText("/T", "");
			string fieldValue = fieldObj.GetDictionary().GetObjectText("/V", "");
			PdfArray kids = fieldObj.GetDictionary().GetArray("/Kids", null);

			// A node with /Kids but no /T is still written, with an empty name attribute, so its
			// children keep their place in the tree.
			if (fieldName != "" || kids != null)
			{
				writer.WriteStartElement("field");
				writer.WriteAttributeString("name", fieldName);

				if (kids != null)
				{
					for (int i = 0; i < kids.Length; i++)
					{
						PdfStreamObject value = kids.GetReference(i);

						XFDFGetAllFields(writer, value);
					}
				}

				if (fieldValue != "")
				{
					writer.WriteStartElement("value");

					// A /V that is a PDF name has its leading slash removed and its name escapes
					// decoded, e.g. "/Yes" is written as "Yes".
					if (fieldValue.StartsWith("/"))
					{
						fieldValue = fieldValue.Substring(1);
						fieldValue = StreamFilters.StreamDecoder.DecodeName(fieldValue);
					}

					writer.WriteString(fieldValue);
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}
		}

		private void exportXMLData(Stream stream, PDFExportDataOptions options)
		{
			XmlTextWriter textWriter = new XmlTextWriter(stream, new UTF8Encoding());
			textWriter.WriteStartDocument();

			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				textWriter.WriteStartElement("fields");
				// The xfdf prefix is declared on the root so that xfdf:original attributes written
				// below are bound and readable on import.
				textWriter.WriteAttributeString("xmlns:xfdf", "http://ns.adobe.com/xfdf/");

				PdfArray array = AcroForm.GetDictionary().GetArray("/Fields", null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PdfStreamObject value = array.GetReference(i);
						XMLGetAllFields(textWriter, value);
					}
				}

				textWriter.WriteEndElement();
			}
			textWriter.Flush();
		}

		private void XMLGetAllFields(XmlTextWriter writer, PdfStreamObject fieldObj)
		{
			string fieldName = fieldObj.GetDictionary().GetObjectText("/T", "");
			string fieldValue = fieldObj.GetDictionary().GetObjectText("/V", "");
			PdfArray kids = fieldObj.GetDictionary().GetArray("/Kids", null);

			// Nodes without /T are skipped together with their kids.
			if (fieldName != "")
			{
				// A name that starts with a digit or '#', or that has brackets, a space or any other
				// character not allowed in an XML element name, goes into a field element with
				// xfdf:original, and import reads that attribute back.
				if (Char.IsDigit(fieldName[0]))
				{
					writer.WriteStartElement("field");
					writer.WriteAttributeString("xfdf:original", fieldName);
				}
				else if (fieldName[0] == '#')
				{
					writer.WriteStartElement("field");
					writer.WriteAttributeString("xfdf:original", fieldName);
				}
				else if (XmlConvert.EncodeLocalName(fieldName) != fieldName)
				{
					writer.WriteStartElement("field");
					writer.WriteAttributeString("xfdf:original", fieldName);
				}
				else
					writer.WriteStartElement(fieldName);

				// Child elements are written before the node's own value, so a node with both
				// produces mixed content; import handles this by reading each text node and naming
				// it from its parent chain.
				if (kids != null)
				{
					for (int i = 0; i < kids.Length; i++)
					{
						PdfStreamObject value = kids.GetReference(i);
						XMLGetAllFields(writer, value);
					}
				}

				// For example, field "a" with kid "b" whose value is "x" is written as
				// <a><b>x</b></a>, and import rebuilds the name "a.b" from the text's parents.
				if (fieldValue != "")
				{
					if (fieldValue.StartsWith("/"))
					{
						fieldValue = fieldValue.Substring(1);
						fieldValue = StreamFilters.StreamDecoder.DecodeName(fieldValue);
					}

					writer.WriteString(fieldValue);
				}

				writer.WriteEndElement();
			}
		}
		#endregion
	}
}

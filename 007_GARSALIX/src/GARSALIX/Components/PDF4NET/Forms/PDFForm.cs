/*
 * Wraps the /AcroForm dictionary of a document catalog, creating one when it is absent, and keeps
 * the field collections built from its /Fields tree. LoadFields walks that tree into the field
 * collection, links each widget to its page through /P or by searching the pages' /Annots, and
 * then clears the modified flags so that loading leaves no pending edits. MergeField and
 * RemoveField edit the /Fields and /Kids hierarchy by /T names and /Parent links. The import
 * methods read FDF, XFDF or XML data and apply values to fields found by full name, optionally
 * collecting errors for each field. The export methods walk the same tree to write those formats,
 * and flattening turns widgets into page content before replacing the form with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms.XFA;
using System.Xml;
using GARSALIX.Components.PDF4NET.Annotations;
using Annotations;
using ByteGrids;
using Content;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Forms
{
	public class PDFForm
	{
		/// <summary>
		/// Read and written only through IsFormLoading; no method in this class changes it.
		/// </summary>
		bool isLoading = false;
		PDFCosObject formObject;
		XFAForm xfaForm;
		PDFDocument document;
		PDFFieldCollection fields;
		PDFCalculatedFieldCollection calculatedFields;
		/// <summary>
		/// Reads /AcroForm as an indirect object first. If it is a direct dictionary, it is wrapped
		/// in a new PDFCosObject; if it is missing, an empty dictionary with an empty /Fields array
		/// is made. Either way the result is written back to the catalog, so formObject is non-null
		/// before the collections, which receive this form, are built.
		/// </summary>
		internal PDFForm(PDFDocument document, PDFCosObject catalogObject)
		{
			this.document = document;
			this.formObject = catalogObject.Dictionary.GetCosObject("/AcroForm", (PDFCosObject)null);
			if (this.formObject == null)
			{
				PDFDictionary d = catalogObject.Dictionary.GetDictionary("/AcroForm", (PDFDictionary)null);
				if (d == null)
				{
					d = new PDFDictionary();
					d.SetArray("/Fields", new PDFArray());
				}
				this.formObject = new PDFCosObject(d);
				catalogObject.Dictionary.SetCosObject("/AcroForm", this.formObject);
			}
			this.fields = new PDFFieldCollection(this);
			this.calculatedFields = new PDFCalculatedFieldCollection(this);
			this.xfaForm = new XFAForm(this);
		}
		internal bool IsFormLoading
		{
			get { return isLoading; }
			set { isLoading = value; }
		}

		public PDFDocument Document
		{
			get { return document; }
		}

		public PDFFieldCollection Fields
		{
			get { return fields; }
		}

		public PDFCalculatedFieldCollection CalculatedFields
		{
			get { return calculatedFields; }
		}

		public bool NeedAppearances
		{
			// A missing /NeedAppearances key reads as false.
			get { return formObject.Dictionary.GetBoolean("/NeedAppearances", false); }
			set { formObject.Dictionary.SetBoolean("/NeedAppearances", value); }
		}

		internal PDFCosObject FormObject
		{
			get { return formObject; }
			set { formObject = value; }
		}

		internal XFAForm XFAForm
		{
			get { return xfaForm; }
		}

		/// <summary>
		/// When a field named newFieldName already exists, both fields bind their widget
		/// annotations, and each widget of the incoming field is detached (Field set to null) and
		/// added to the existing field's widgets. Otherwise the incoming field's chain of objects
		/// is matched level by level, by /T, against the form's tree, starting from /Fields.
		/// </summary>
		internal void MergeField(PDFField field, string newFieldName)
		{
			if (Fields[newFieldName] != null)
			{
				PDFField ef = Fields[newFieldName];
				ef.BindWidgetAnnotation();
				field.BindWidgetAnnotation();
				ef.FieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
				field.FieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
				for (int i = 0; i < field.Widgets.Count; i++)
				{
					field.Widgets[i].Field=null;
					ef.Widgets.Add(field.Widgets[i]);
				}
			}
			else
			{
				PDFCosObject parentForm = null;
				PDFArray formFieldsList = formObject.Dictionary.GetArray("/Fields", (PDFArray)null);
				List<PDFCosObject> targetFields = field.FieldChain;
				// Merging by chain happens only when the chain's root object is not already listed
				// in /Fields.
				if (formFieldsList.IndexOf(targetFields[0]) == -1)
				{
					// Example: for chain [a, b], if /Fields holds a node named "a", the search
					// moves into its /Kids. If "b" is also found there, the source b's kids move
					// under the existing b; if it is not, the source b is given /Parent a,
					// appended to a's /Kids, and the method returns.
					for (int i = 0; i < targetFields.Count; i++)
					{
						bool isHaveParent = false;
						string sourceName = targetFields[i].Dictionary.GetText("/T", "");

						if (formFieldsList != null)
						{
							for (int j = 0; j < formFieldsList.Length; j++)
							{
								PDFCosObject fieldObject = formFieldsList.GetCosObject(j);
								if (fieldObject != null)
								{
									string targetName = fieldObject.Dictionary.GetText("/T", "");
									if (targetName == sourceName)
									{
										isHaveParent = true;
										parentForm = fieldObject;
										// Descends one level, so the next chain element is matched
										// only among the matched node's kids.
										formFieldsList = parentForm.Dictionary.GetArray("/Kids", (PDFArray)null);
										break;
									}
								}
							}
							if (isHaveParent)
							{
								// Every level matched, so the source node's kids are appended to
								// the matched node's /Kids and their /Parent is pointed at it.
								if (i + 1 == targetFields.Count)
								{
									ActionHandler.Process(parentForm);
									ActionHandler.Process(targetFields[i]);
									PDFArray parentArray = parentForm.Dictionary.GetArray("/Kids", (PDFArray)null);
									PDFArray sourceArray = targetFields[i].Dictionary.GetArray("/Kids", (PDFArray)null);
									for (int j = 0; j < sourceArray.Length; j++)
									{
										PDFCosObject sourceKid = sourceArray.GetCosObject(j);
										parentArray.Add(sourceKid);
										sourceKid.Dictionary.SetCosObject("/Parent", parentForm);
									}
								}
							}
							else
							{
								// At the first unmatched level, the node is parented to the last
								// matched node, or has /Parent removed when nothing matched at the
								// top. Its own descendants come along with it, so the loop ends
								// here.
								if (parentForm != null)
									targetFields[i].Dictionary.SetCosObject("/Parent", parentForm);
								else
									targetFields[i].Dictionary.RemoveItem("/Parent");
								formFieldsList.Add(targetFields[i]);
								return;
							}
						}
					}
				}
			}
		}
		  
		/// <summary>
		/// Walks upward from the field. Each step removes the current node from its parent's /Kids
		/// and clears its /Parent, then stops if the parent still has other kids. An emptied parent
		/// becomes the next node to remove. Example: with a holding only b, removing b empties a,
		/// so a itself is then removed.
		/// </summary>
		internal void RemoveField(PDFField field)
		{
			PDFCosObject newField = field.FieldObject;
			PDFCosObject parentField = newField.Dictionary.GetCosObject("/Parent", (PDFCosObject)null);
			while (parentField != null)
			{
				PDFArray fieldKids = parentField.Dictionary.GetArray("/Kids", (PDFArray)null);
				if (fieldKids == null)
				{
					// Top-level fields get the form object as /Parent in LoadFields, and its
					// dictionary has /Fields but no /Kids. The walk stops here, leaving newField
					// set to the top-level node that must leave /Fields.
					break;
				}
				
				// note: un-parent this field
				newField.Dictionary.RemoveItem("/Parent");
			
				// note: remove field from parent kid list
				fieldKids.Remove(newField);

				if (fieldKids.Length > 0)
				{
					// The parent still has kids, so nothing further up is removed and the /Fields
					// step below is skipped.
					newField = null;
					break;
				}
				
				// note: parent field is orphan and candidate to be removed
				newField = parentField;
				parentField = newField.Dictionary.GetCosObject("/Parent", (PDFCosObject) null);
			}
			if (newField != null)
			{
				//note: orphan field, remove from form Fields
				PDFArray fieldsArray = FormObject.Dictionary.GetArray("/Fields", (PDFArray)null);
				fieldsArray.Remove(newField);
			}
		}

		/// <summary>
		/// The order matters. Parent links are fixed first, ActionHandler.Process then fills the
		/// field collection, widgets are bound to pages, and finally every modified flag is
		/// cleared.
		/// </summary>
		internal void LoadFields()
		{
			if (formObject == null)
				return;

			fields.Clear();

			// The form counts as XFA when its dictionary has any /XFA entry.
			bool isXfaForm = !(formObject.Dictionary["/XFA"] == null);

			PDFArray fieldsArray = formObject.Dictionary.GetArray("/Fields", (PDFArray) null);
			int i;
			PDFCosObject fieldObject;

			// note: fields without a parent get the form as parent. This is mainly for broken forms,
			// which are like /Fields [ 1 0 R ] /Kids 1 0 R
			for (i = 0; i < fieldsArray.Length; i++)
			{
				fieldObject = fieldsArray.GetCosObject(i);
				if (fieldObject != null)
				{
					if(fieldObject.Dictionary.GetCosObject("/Parent",(PDFCosObject)null)==null)
					{
						fieldObject.Dictionary.SetCosObject("/Parent", formObject);
						// Clears the flag so this load-time /Parent link is not treated as a user
						// edit.
						fieldObject.Dictionary.Modified = false;
					}
				}
			}

			// note: process indirect fields
			if (fieldsArray != null)
				ActionHandler.Process(fieldsArray, fields);

			// A widget's page is located by its index in the root /Pages /Kids array, and that
			// index is used directly with document.Pages.
			PDFDictionary pagesDictionary = document.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", (PDFDictionary)null);
			PDFArray kidsArray = pagesDictionary.GetArray("/Kids", (PDFArray)null);
			for (int j = 0; j < fields.Count; j++)
			{
				PDFField field = fields[j];

				//NOTE: this was added to keep track of a special type of XFormFields in dynamic XFA forms that have(use) a key called /XFld in the field dictionary
				if (isXfaForm)
					field.FieldObject.Dictionary["/XFld"] = new PDFBoolean(true);

				field.Form = this;

				for(int k=0;k<field.Widgets.Count;k++)
				{
					PDFCosObject pageObject = field.Widgets[k].RawAnnotation.GetCosObject("/P", (PDFCosObject)null);

					// note: sometimes a form has broken widgets and they do NOT have a value for key /P
					if (pageObject == null)
					{
						// Fallback for widgets without /P: each page in the root /Kids is checked
						// for the widget's annotation object in its /Annots array.
						for (int l = 0; l < kidsArray.Length; l++)
						{
							PDFCosObject testObject = kidsArray.GetCosObject(l);
							PDFArray annotsArray = testObject.Dictionary.GetArray("/Annots", (PDFArray)null);
							if (annotsArray != null && annotsArray.IndexOf(field.Widgets[k].AnnotationObject) != -1)
							{
								pageObject = testObject;
								break;
							}
						}
					}

                    if (pageObject != null)
                    {
                        int index = kidsArray.IndexOf(pageObject);
                        if (index >= 0)
                        {
                            // AddFieldIfAbsent keeps a field listed once on a page even when
                            // several of its widgets sit on that page.
                            this.document.Pages[index].Fields.AddFieldIfAbsent(field);
                            field.Widgets[k].Page = this.document.Pages[index];
                        }
                    }
				}
			}

			fieldsArray = this.formObject.Dictionary.GetArray("/Fields", (PDFArray)null);
			// Clears the flags across the whole tree, including appearance streams, so a freshly
			// loaded form does not count as changed.
			MarkFieldsModified(fieldsArray, false, new Dictionary<object, object>());
		}

		/// <summary>
		/// Installs a new /AcroForm with an empty /Fields array in the catalog. Only the field
		/// collection is cleared here.
		/// </summary>
		internal void ResetForm()
		{
			fields.Clear();
			formObject = new PDFCosObject();
			formObject.Dictionary["/Fields"]=new PDFArray();
			this.document.File.Parser.DocumentCatalog.Dictionary.SetCosObject("/AcroForm", formObject);
		}

		/// <summary>
		/// Recurses through /Kids. The cache records visited objects, so a node reachable twice, or
		/// a reference loop, is handled once and recursion ends.
		/// </summary>
		internal void MarkFieldsModified(PDFArray fieldsArray, bool modified,Dictionary<Object,Object> cache)
		{
			for (int i = 0; i < fieldsArray.Length; i++)
			{
				PDFCosObject fieldObject = fieldsArray.GetCosObject(i);
				if (fieldObject != null && cache.ContainsKey(fieldObject))
					continue;
 				if (fieldObject != null)
				{
					cache[fieldObject] = fieldObject;
					fieldObject.Dictionary.SetModifiedRecursive(modified);

					PDFArray kidsArray = fieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
					if (kidsArray != null)
						MarkFieldsModified(kidsArray, modified,cache);

					PDFDictionary fieldValueAP = fieldObject.Dictionary.GetDictionary("/AP", (PDFDictionary)null);
					if (fieldValueAP != null)
					{
						fieldValueAP.SetModifiedRecursive(modified);
                        PDFCosObject newAP = fieldValueAP.GetCosObject("/N", (PDFCosObject)null);
                        if (newAP != null)
                        {
                            // The normal appearance /N is an object in its own right, so its own
                            // Modified flag is set as well as its dictionary's.
                            newAP.Modified = modified;
                            newAP.Dictionary.SetModifiedRecursive(modified);
                        }
					}
				}
			}
		}

		#region Import Data Methods

		public void ImportData(string fileName, PDFFormDataFormat dataFormat)
		{
			ImportData(fileName, dataFormat, false);
		}

		/// <summary>
		/// Opens the file read-only with shared read access and closes it in finally, including
		/// when the import throws. The catch only rethrows.
		/// </summary>
		public PDFFieldImportError[] ImportData(string fileName, PDFFormDataFormat dataFormat, bool continueImportOnError)
		{
			FileStream fileStream = null;
			PDFFieldImportError[] errors = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				errors=ImportData(fileStream, dataFormat, continueImportOnError);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
			return errors;
		}

		public void ImportData(Stream stream, PDFFormDataFormat dataFormat)
		{
			ImportData(stream, dataFormat, false);
		}

		/// <summary>
		/// Chooses the parser by format. Any other format returns null, the same result as an
		/// import with no errors.
		/// </summary>
		public PDFFieldImportError[] ImportData(Stream stream, PDFFormDataFormat dataFormat, bool continueImportOnError)
		{
			if (dataFormat == PDFFormDataFormat.FDF)
			{
				FDFFile fdfFile = FDFFile.FromStream(stream);
				return ImportData(fdfFile, continueImportOnError);
			}
			if (dataFormat == PDFFormDataFormat.XFDF)
			{
				XFDFFile xfdfFile = XFDFFile.FromStream(stream);
				return ImportData(xfdfFile, continueImportOnError);
			}
			if (dataFormat == PDFFormDataFormat.XML)
				return ImportXMLData(stream, continueImportOnError);
			return null;
		}

		public void ImportData(FDFFile fdfFile)
		{
			ImportData(fdfFile, false);
		}

		/// <summary>
		/// Fields are looked up by FDF name, and names with no match are skipped silently. When
		/// continueImportOnError is false, the first exception propagates and fields applied before
		/// it keep their new values. Returns null, not an empty array, when there are no errors.
		/// </summary>
		public PDFFieldImportError[] ImportData(FDFFile fdfFile, bool continueImportOnError)
		{
			List<PDFFieldImportError> errors = new List<PDFFieldImportError>();
			for (int i = 0; i < fdfFile.Fields.Count; i++)
			{
				FDFField fdfField = fdfFile.Fields[i];
				PDFField field = fields[fdfField.Name];

				if (field != null)
				{
					try
					{
						field.ApplyFdfField(fdfField);
					}
					catch (Exception exception)
					{
						if (continueImportOnError)
						{
							PDFFieldImportError error = new PDFFieldImportError(field, exception);
							errors.Add(error);
						}
						else
							throw;
					}
				}
			}
			if (errors.Count == 0)
				return null;
			return errors.ToArray();
		}

		public void ImportData(XFDFFile xfdfFile)
		{
			ImportData(xfdfFile, false);
		}

		public PDFFieldImportError[] ImportData(XFDFFile xfdfFile, bool continueImportOnError)
		{
			List<PDFFieldImportError> errors = new List<PDFFieldImportError>();
			// This local shadows the member field, so the form's collection is reached through
			// this.fields below.
			XFDFFieldCollection fields = xfdfFile.Fields;
			if (fields != null)
			{
				for (int i = 0; i < fields.Count; i++)
				{
					PDFField field = this.fields[fields[i].Name];
					if (field != null)
					{
						try
						{
							field.ApplyXfdfField(fields[i]);
						}
						catch (Exception exception)
						{
							if (continueImportOnError)
							{
								PDFFieldImportError error = new PDFFieldImportError(field, exception);
								errors.Add(error);
							}
							else
								throw;
						}
					}
				}
			}
			if (errors.Count == 0)
				return null;
			return errors.ToArray();
		}

		private PDFFieldImportError[] ImportXMLData(Stream xmlStream, bool continueImportOnError)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched while
			// loading.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(xmlStream);
			// The root element must be named "fields"; any other root throws ArgumentException.
			if (xmlDocument.DocumentElement.LocalName != "fields")
				throw new ArgumentException("The XML form data stream is not valid");
			List<PDFFieldImportError> errors = new List<PDFFieldImportError>();
			ImportXMLData(xmlDocument.DocumentElement.ChildNodes, continueImportOnError, errors);
			if (errors.Count == 0)
				return null;
			return errors.ToArray();
		}

		/// <summary>
		/// Recursive walk. Each text node sets the value of the field whose full name is built from
		/// its ancestor elements up to &lt;fields&gt;, joined by dots, using a non-empty
		/// xfdf:original attribute instead of the element name. Example:
		/// &lt;fields&gt;&lt;a&gt;&lt;b&gt;7&lt;/b&gt;&lt;/a&gt;&lt;/fields&gt; sets "a.b" to "7".
		/// </summary>
		private void ImportXMLData(XmlNodeList fieldNodes, bool continueImportOnError, List<PDFFieldImportError> errors)
		{
			for (int i = 0; i < fieldNodes.Count; i++)
			{
				XmlText textNode = fieldNodes[i] as XmlText;
				if (textNode != null)
				{
					string value = textNode.Data;
					XmlNode pnode = textNode.ParentNode;

					string path = "";
					while (pnode.LocalName != "fields")
					{
						// The path is built from the inside out, so the dot goes in front of what
						// exists before the next outer name is prepended.
						if (path.Length > 0) path = "." + path;
						
						if (pnode.Attributes["xfdf:original"] != null && pnode.Attributes["xfdf:original"].Value != "")
							path = pnode.Attributes["xfdf:original"].Value + path;
						else
							path = pnode.LocalName + path;
						pnode = pnode.ParentNode;
					}

					PDFField field = this.fields[path];
					if (field != null)
					{
						try
						{
							field.SetXmlValue(value);
						}
						catch (Exception exception)
						{
							if (continueImportOnError)
							{
								PDFFieldImportError error = new PDFFieldImportError(field, exception);
								errors.Add(error);
							}
							else
								throw;
						}
					}
				}
				// Recursion covers every node, so text at any depth is found.
				if (fieldNodes[i].ChildNodes != null)
					ImportXMLData(fieldNodes[i].ChildNodes, continueImportOnError, errors);
			}
		}

		#endregion

		#region Export Data Methods

		public void ExportData(string fileName, PDFFormDataFormat format, PDFExportDataOptions options, string pdfFileName)
		{
			FileStream fileStream = null;
			try
			{
				// FileMode.Create truncates an existing file.
				fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
				ExportData(fileStream, format, options, pdfFileName);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (fileStream != null)
					fileStream.Close();
			}
		}

		/// <summary>
		/// Independent checks. Any other format writes nothing to the stream.
		/// </summary>
		public void ExportData(Stream stream, PDFFormDataFormat format, PDFExportDataOptions options, string pdfFilename)
		{
			if (format == PDFFormDataFormat.FDF)
				ExportFDFData(stream, options, pdfFilename);
			if (format == PDFFormDataFormat.XFDF)
				ExportXFDFData(stream, options, pdfFilename);
			if (format == PDFFormDataFormat.XML)
				ExportXMLData(stream, options);
		}

		/// <summary>
		/// Writes the header, then object 1 with /F set to the hex-encoded PDF file name and /ID
		/// holding document.ID twice, then the top-level fields, then the closing brackets and a
		/// trailer whose /Root is 1 0 R. Without the FormData option the /Fields array is left
		/// empty.
		/// </summary>
		private void ExportFDFData(Stream stream, PDFExportDataOptions options, string pdfFileName)
		{
			// The session wraps the stream so that SaveObject can write the /T and /V values in
			// PDF syntax.
			PdfSaveSession sessionData = new PdfSaveSession(0, stream, false);
			byte[] tmpBuffer = CharacterMap.TextEncoding.GetBytes("%FDF-1.2\n");
			stream.Write(tmpBuffer, 0, tmpBuffer.Length);
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("1 0 obj<</FDF <</F <{0}> /ID [<{1}><{1}>] /Fields [", global::StreamFilters.DateFormatter.ToHex(global::StreamFilters.DateFormatter.StringToBytes(pdfFileName)), document.ID);
			tmpBuffer = CharacterMap.TextEncoding.GetBytes(builder.ToString());
			stream.Write(tmpBuffer, 0, tmpBuffer.Length);

			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				PDFArray array = FormObject.Dictionary.GetArray("/Fields", (PDFArray)null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PDFCosObject fieldObject = array.GetCosObject(i);
						ExportFDFField(sessionData, fieldObject);
					}
				}
			}
			tmpBuffer = CharacterMap.TextEncoding.GetBytes("]>>>>endobj\ntrailer\n<</Root 1 0 R>>\n");
			stream.Write(tmpBuffer, 0, tmpBuffer.Length);
			stream.Flush();
		}

		private void ExportFDFField(PdfSaveSession fdfSaveSession, PDFCosObject fieldObject)
		{
			string fieldName = fieldObject.Dictionary.GetText("/T", "");
			// Nodes without /T are skipped together with their whole subtree.
			if (fieldName != "")
			{
				byte[] tmpBuffer = CharacterMap.TextEncoding.GetBytes("<<\n");
				fdfSaveSession.DestinationStream.Write(tmpBuffer, 0, tmpBuffer.Length);

				tmpBuffer = CharacterMap.TextEncoding.GetBytes("/T ");
				fdfSaveSession.DestinationStream.Write(tmpBuffer, 0, tmpBuffer.Length);
				fieldObject.Dictionary["/T"].SaveObject(fdfSaveSession, null, 0);
				fdfSaveSession.DestinationStream.WriteByte(0x0A);
				
				PDFArray kidsArray = fieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
				if (kidsArray != null)
				{
					// The byte counts 7 and 2 match the lengths of "/Kids [" and "]\n"; changing
					// either text needs the count changed too.
					fdfSaveSession.DestinationStream.Write(CharacterMap.TextEncoding.GetBytes("/Kids ["), 0, 7);
					for (int j = 0; j < kidsArray.Length; j++)
					{
						PDFCosObject kidFieldObject = kidsArray.GetCosObject(j);
						ExportFDFField(fdfSaveSession, kidFieldObject);
					}
					fdfSaveSession.DestinationStream.Write(CharacterMap.TextEncoding.GetBytes("]\n"), 0, 2);
				}
				// The value comes after the kids, inside the same dictionary.
				if (fieldObject.Dictionary["/V"] != null)
				{
					tmpBuffer = CharacterMap.TextEncoding.GetBytes("/V ");
					fdfSaveSession.DestinationStream.Write(tmpBuffer, 0, tmpBuffer.Length);
					fieldObject.Dictionary["/V"].SaveObject(fdfSaveSession, null, 0);
					fdfSaveSession.DestinationStream.WriteByte(0x0A);
				}
				tmpBuffer = CharacterMap.TextEncoding.GetBytes(">>\n");
				fdfSaveSession.DestinationStream.Write(tmpBuffer, 0, tmpBuffer.Length);
			}
		}

		private void ExportXFDFData(Stream stream, PDFExportDataOptions options, string pdfFileName)
		{
			// Writes the xfdf root, an f element carrying the PDF file name, and ids whose
			// original and modified attributes are both document.ID. A fields element follows only
			// with the FormData option.
			XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding());
			writer.WriteStartDocument();
			writer.WriteStartElement("xfdf");
			writer.WriteAttributeString("xmlns", "http://ns.adobe.com/xfdf/");
			writer.WriteStartElement("f");
			writer.WriteAttributeString("href", pdfFileName);
			writer.WriteEndElement();
			writer.WriteStartElement("ids");
			writer.WriteAttributeString("original", document.ID);
			writer.WriteAttributeString("modified", document.ID);
			writer.WriteEndElement();
			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				writer.WriteStartElement("fields");
				PDFArray array = FormObject.Dictionary.GetArray("/Fields", (PDFArray)null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PDFCosObject fieldObject = array.GetCosObject(i);
						ExportXFDFField(writer, fieldObject);
					}
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Flush();
		}

		private void ExportXFDFField(XmlTextWriter xtw, PDFCosObject fieldObject)
		{
			string fieldName = fieldObject.Dictionary.GetText("/T", "");
			string fieldValue = fieldObject.Dictionary.GetText("/V", "");
			PDFArray kidsArray = fieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
			// Unlike FDF export, an unnamed node that has kids is still written, with an empty
			// name attribute, so its children keep their nesting.
			if (fieldName != "" || kidsArray != null)
			{
				xtw.WriteStartElement("field");
				xtw.WriteAttributeString("name", fieldName);
				if (kidsArray != null)
				{
					for (int j = 0; j < kidsArray.Length; j++)
					{
						PDFCosObject kidFieldObject = kidsArray.GetCosObject(j);
						ExportXFDFField(xtw, kidFieldObject);
					}
				}
				if (fieldValue != "")
				{
					xtw.WriteStartElement("value");
					// Values starting with "/" are PDF names. The slash is removed and the rest
					// goes through StreamDecoder.DecodeName, so "/On" is written as On.
					if (fieldValue.StartsWith("/"))
					{
						fieldValue = fieldValue.Substring(1);
						fieldValue = StreamFilters.StreamDecoder.DecodeName(fieldValue);
					}
					xtw.WriteString(fieldValue);
					xtw.WriteEndElement();
				}
				xtw.WriteEndElement();
			}
		}

		/// <summary>
		/// Nests one element per named field under a fields root that declares the xfdf prefix.
		/// Without the FormData option only the XML declaration is written.
		/// </summary>
		private void ExportXMLData(Stream stream, PDFExportDataOptions options)
		{
			XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding());
			writer.WriteStartDocument();
			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				writer.WriteStartElement("fields");
				writer.WriteAttributeString("xmlns:xfdf", "http://ns.adobe.com/xfdf/");
				PDFArray array = FormObject.Dictionary.GetArray("/Fields", (PDFArray)null);
				if (array != null)
				{
					for (int i = 0; i < array.Length; i++)
					{
						PDFCosObject fieldObject = array.GetCosObject(i);
						ExportXMLField(writer, fieldObject);
					}
				}
				writer.WriteEndElement();
			}
			writer.Flush();
		}

		private void ExportXMLField(XmlTextWriter xtw, PDFCosObject fieldObject)
		{
			string fieldName = fieldObject.Dictionary.GetText("/T", "");
			string fieldValue = fieldObject.Dictionary.GetText("/V", "");
			PDFArray kidsArray = fieldObject.Dictionary.GetArray("/Kids", (PDFArray)null);
			// Unnamed nodes are skipped here along with their subtrees.
			if (fieldName != "")
			{
				// Names that are not valid XML element names (a leading digit, brackets) are
				// written as "field" elements carrying the real name in xfdf:original, which the
				// import reads back.
				if (XmlConvert.EncodeLocalName(fieldName) != fieldName)
				{
					xtw.WriteStartElement("field");
					xtw.WriteAttributeString("xfdf:original", fieldName);
				}
				else
					xtw.WriteStartElement(fieldName);
				if (kidsArray != null)
				{
					for (int j = 0; j < kidsArray.Length; j++)
					{
						PDFCosObject kidFieldObject = kidsArray.GetCosObject(j);
						ExportXMLField(xtw, kidFieldObject);
					}
				}
				// The text value is written after any child elements, inside the same element.
				if (fieldValue != "")
				{
					if (fieldValue.StartsWith("/"))
					{
						fieldValue = fieldValue.Substring(1);
						fieldValue = StreamFilters.StreamDecoder.DecodeName(fieldValue);
					}
					xtw.WriteString(fieldValue);
				}
				xtw.WriteEndElement();
			}
		}
		#endregion

		#region Flatten Form Fields

		/// <summary>
		/// Flattens the form fields meaning that the forms become a part of page contents graphics
		/// </summary>
		public void FlattenFormFields()
		{
			// Every page flattens its own fields first. ResetForm then leaves the document with an
			// empty /AcroForm.
			for (int i = 0; i < document.Pages.Count; i++)
				document.Pages[i].FlattenFormFields();
			ResetForm();
		}

		/// <summary>
		/// Flattens a single form field
		/// </summary>
		public void FlattenFormField(PDFField field)
		{
			// Counts down from the last index, so the loop stays valid if Flatten removes a widget
			// from field.Widgets. The form's /Fields tree is not touched here.
			for(int i=field.Widgets.Count-1;i>=0;i--)
				field.Widgets[i].Flatten();
		}
		#endregion
	}
}

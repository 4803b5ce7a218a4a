/*
 * Reads the XFA form stored under the AcroForm's /XFA entry, builds a tree of subforms from its
 * template, fills field values from its datasets and keeps XFA fields and AcroForm fields in step.
 * The constructor runs LoadXfaPackets, which joins the packet streams and hands the text to
 * ParseXfaStream. That builds the top-level subforms, links each XFA field to an AcroForm field in
 * PrepareContainers, then fills values in two passes: one matches dataset paths with AcroForm sync
 * off, the other resolves each field's BindRef with sync on. SyncField copies a change in either
 * direction, using fieldsCollection to find the XFA side by AcroForm name. BuildXfaPackets
 * rebuilds the datasets and template and splits the XML back into named packets, and ImportData
 * and ExportData read and write dataset XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using CharacterSets;
using CosInternal;
using ByteGrids;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>
	/// The XFAForm class encapsulates the XFA data that would exist in a PDF document. 
	/// The form can contain one or many subforms.
	/// </summary>
	public class XFAForm: XFAElement
	{
		/// <summary>
		/// The AcroForm object associated with this XFAForm
		/// </summary>
		internal PDFForm AcroForm
		{
			get
			{
				return acroForm;
			}
		}
		/// <summary>
		/// Set only by the constructor and set to null by Clear; lookups of AcroForm fields go
		/// through it, so they cannot run after Clear.
		/// </summary>
		private PDFForm acroForm;

		/// <summary>
		/// Gets or sets a value indicating whether rendering of the XFA form is forced.
		/// </summary>
		public bool ForceRendering
		{
			get
			{
				return forceRendering;
			}
			set
			{
				forceRendering = value;
			}
		}
		private bool forceRendering;

		/// <summary>
		/// XFA subforms contained inside this XFA forms. PDF4NET represents only the first level subforms 
		/// contained in the XFA document.
		/// </summary>
		public XFASubformCollection Subforms
		{
			get
			{
				return subforms;
			}
		}
		private XFASubformCollection subforms;

		/// <summary>
		/// The raw XFA data. This property is an XmlDocument object that contains the template XML data.
		/// </summary>
		internal XmlDocument RawXFAData
		{
			get
			{
				return xfaSpecification;
			}
		}
		/// <summary>
		/// The whole parsed XDP document; it stays null when /XFA yields no text, yet
		/// SyncDatasetsNode and BuildXfaPackets dereference it.
		/// </summary>
		private XmlDocument xfaSpecification;
		/// <summary>
		/// Maps an AcroForm field name to its XFA field, and the reverse synchronization reads it;
		/// RegisterField keeps the first field given for a name and ignores later ones.
		/// </summary>
		private Hashtable fieldsCollection;

		/// <summary>
		/// Both collections are created before LoadXfaPackets because parsing runs inside the
		/// constructor and hands this form to the subform builder.
		/// </summary>
		internal XFAForm(PDFForm acroForm)
		{
			subforms = new XFASubformCollection();
			fieldsCollection = new Hashtable();
			this.acroForm = acroForm;
			LoadXfaPackets();
		}

		/// <summary>
		/// Children are cleared before the collection itself, and every reference is then dropped,
		/// so the form cannot be reloaded or saved afterwards.
		/// </summary>
		protected internal override void Clear()
		{
			if (subforms != null)
			{
				for (int i = 0; i < subforms.Count; i++)
				{
					subforms[i].Clear();
				}
				subforms.Clear();
			}
			subforms = null;
			xfaSpecification = null;
			acroForm = null;
			if (fieldsCollection != null)
				fieldsCollection.Clear();
			fieldsCollection = null;
			base.Clear();
		}

		#region Parsing
		/// <summary>
		/// /XFA is either one stream or an array of packets. In the array form the as-cast skips
		/// the name entries, so only stream contents are joined, in array order, to rebuild one XML
		/// text.
		/// </summary>
		internal void LoadXfaPackets()
		{
			string xfaStream = "";

			// 1st check if the XFA object is an array
			PDFArray array = acroForm.FormObject.Dictionary.GetArray("/XFA", null);
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PDFCosObject cosObj = array.GetItem(i) as PDFCosObject;
					if (cosObj != null)
					{
						string cosObjStr = System.Text.Encoding.UTF8.GetString(cosObj.DecodedStream);
						xfaStream += cosObjStr;
					}
				}
			}
			else
			{
				PDFCosObject obj = acroForm.FormObject.Dictionary.GetCosObject("/XFA", null);
				if (obj != null)
					xfaStream = System.Text.Encoding.UTF8.GetString(obj.DecodedStream);
			}

			// With no XFA text nothing is parsed: xfaSpecification stays null and Subforms stays
			// empty.
			if (xfaStream != "")
				ParseXfaStream(xfaStream);
		}

		internal void ParseXfaStream(string xfaStream)
		{
			// Drops anything before the root element when it is not already at the start. For
			// "<?xml version=...?><xdp:xdp ...>" the text then starts at "<xdp:xdp"; when the
			// marker is missing (-1) the whole text is loaded unchanged.
			int i = xfaStream.IndexOf("<xdp:xdp");
			if (i > 0)
				xfaStream = xfaStream.Substring(i);

			xfaSpecification = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while the form XML
			// loads.
			xfaSpecification.XmlResolver = null;
			xfaSpecification.LoadXml(xfaStream);
			XmlElement xdpdoc = xfaSpecification.DocumentElement;

			// get the XFA annotations and create XFAField objects.
			ArrayList datasetList = null;
			XmlNode datasetData = null;
			for (i = 0; i < xdpdoc.ChildNodes.Count; i++)
			{
				XmlNode node = xdpdoc.ChildNodes[i];
				// Only direct children of the template whose qualified Name is exactly "subform"
				// become top-level subforms.
				if (node.LocalName == "template")
				{
					for (int j = 0; j < node.ChildNodes.Count; j++)
					{
						XmlNode subformNode = node.ChildNodes[j];
						if (subformNode.Name == "subform")
							XFASubform.CreateSubform(subformNode, this, this);
					}
				}
                // The first child of datasets is taken as the data root, and GetAllChildren turns
                // its descendants into the list of paths that the path pass walks.
                if(node.LocalName=="datasets")
                {
                    // get the nodes containing the data from datasets
                    datasetData = node.FirstChild;
                    // attributes for the record node
                    if (datasetData != null)
                        datasetList = XfaAttributeReader.GetAllChildren(datasetData.ChildNodes);
                }
			}
			// Linking runs before any value is set, so AcroFieldName is final by the time a field
			// syncs its value.
			PrepareContainers();
			
			// populate templates with data from datasets, but don't sync the fields.
			if (datasetList != null)
				PopulateFieldsFromDataset(datasetList, false);

			// this part imports the data, using the root datasets XML node.
			// base the import on the data node.
			if (datasetData != null)
				PopulateFieldsFromDataset(Subforms[0], datasetData, true);
		}

		/// <summary>
		/// Writes an xfa:data element holding the DatasetNode tree that each top-level subform adds
		/// to, and returns the bytes decoded as UTF-8.
		/// </summary>
		private string GetDatasetModel()
		{
			MemoryStream mStream = new MemoryStream();
			XmlTextWriter xw = new XmlTextWriter(mStream, System.Text.Encoding.UTF8);
			xw.WriteStartElement("xfa:data");
			DatasetNode elm = new DatasetNode();
			int i;
			for (i = 0; i < Subforms.Count; i++)
					Subforms[i].AddToDataset(elm);
			for (i = 0; i < elm.Nodes.Count; i++)
				elm.Nodes[i].Write(xw);
			xw.WriteEndElement();
				
			// Flush must come before ToArray, or buffered output would be missing from the
			// returned text.
			xw.Flush();
			string dataModel = System.Text.Encoding.UTF8.GetString(mStream.ToArray());
			xw.Close();
			xw = null;
			mStream = null;
			return dataModel;
		}

		/// <summary>
		/// Replaces the content of every child whose qualified name is "xfa:datasets" with the
		/// rebuilt data model. The text is cut at its first '&lt;' so anything written before the
		/// markup is left out; when no such child exists, nothing changes.
		/// </summary>
		internal void SyncDatasetsNode()
		{
			string dataModel = GetDatasetModel();

			for (int i = 0; i < xfaSpecification.DocumentElement.ChildNodes.Count; i++)
			{
				XmlNode node = xfaSpecification.DocumentElement.ChildNodes[i];
				// search for the datasets node
				if (node.Name == "xfa:datasets")
				{
					int startIndex = dataModel.IndexOf("<");
					node.InnerXml = dataModel.Substring(startIndex);
				} 
			}
		}

		/// <summary>
		/// Updates the XFA template info based on the current status of the fields.
		/// </summary>
		protected internal override void UpdateTemplateDefinition()
		{
			for (int i=0; i < Subforms.Count; i++)
				Subforms[i].UpdateTemplateDefinition();
		}

		/// <summary>
		/// Datasets and template are refreshed first, so the packets carry current values. The
		/// array then holds name/stream pairs: an opening "xdp:xdp" packet, one pair per child of
		/// the root named by its LocalName, and a closing packet. Joining the streams in order, as
		/// LoadXfaPackets does, yields the whole XDP again; a root with template and datasets
		/// children gives 8 entries.
		/// </summary>
		internal PDFArray BuildXfaPackets()
		{
			PDFArray array = new PDFArray();
			SyncDatasetsNode();
			UpdateTemplateDefinition();
			string packetString = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><xdp:xdp xmlns:xdp=\"http://ns.adobe.com/xdp/\">";
			PDFCosObject packetObj = CreatePacket("", packetString);
			array.Add(new PDFString("xdp:xdp"));
			array.Add(packetObj);
			for (int i = 0; i < xfaSpecification.DocumentElement.ChildNodes.Count; i++)
			{
				XmlNode xn = xfaSpecification.DocumentElement.ChildNodes[i];
				packetObj = CreatePacket(xn.LocalName, xn.OuterXml);
				array.Add(new PDFString(xn.LocalName));
				array.Add(packetObj);
			}
			packetObj = CreatePacket("/xdp:xdp", "</xdp:xdp>");
			array.Add(new PDFString("/xdp:xdp"));
			array.Add(packetObj);
			return array;
		}

		/// <summary>
		/// The packet name is stored in /Name; the UTF-8 bytes are passed through
		/// CharacterMap.EncodeStream before becoming the stream body.
		/// </summary>
		private PDFCosObject CreatePacket(string packetName, string packetData)
		{
			PDFCosObject packetObj = new PDFCosObject();
			packetObj.Stream = CharacterMap.EncodeStream(System.Text.Encoding.UTF8.GetBytes(packetData));
			packetObj.Dictionary.SetName("/Filter", "/FlateDecode");
			packetObj.Dictionary.SetName("/Type", "/EmbeddedFile");
			packetObj.Dictionary.SetText("/Name", packetName);
			return packetObj;
		}

		/// <summary>
		/// First registration wins, so later fields with the same name are never returned by
		/// GetRegisteredField.
		/// </summary>
		internal void RegisterField(string name, XFAField field)
		{
			if (fieldsCollection[name] == null)
				fieldsCollection[name] = field;
		}

		internal XFAField GetRegisteredField(string name)
		{
			return (XFAField)fieldsCollection[name];
		}

		#endregion

		#region Synchronization

		/// <summary>
		/// Routes by runtime type: an XFA field pushes its value into the AcroForm, and an AcroForm
		/// field pushes its value into the registered XFA field.
		/// </summary>
		internal void SyncField(object sourceField)
		{
			if (sourceField is XFAField)
				SynchronizeAcroFormField((XFAField)sourceField);
			if (sourceField is PDFField)
				SynchronizeAcroFormField((PDFField)sourceField);
		}

		/// <summary>
		/// Synchronizes the XFA field with its associated Acroform field
		/// </summary>
		/// <param name="sourceField"></param>
		private void SynchronizeAcroFormField(XFAField sourceField)
		{
			// Text-like fields copy the formatted display string, not the canonical one, so a date
			// field shows its locale pattern. UpdateInProgress is raised around the writes and
			// lowered afterwards, the same pattern the reverse direction uses on XFA fields.
			if (sourceField is XFATextEditField ||
				sourceField is XFAPasswordEditField ||
				sourceField is XFANumericEditField ||
				sourceField is XFADateTimeEditField)
			{
				PDFField pdfField = acroForm.Fields[sourceField.AcroFieldName];
				if (pdfField != null)
				{
					pdfField.UpdateInProgress = true;
					pdfField.Value = sourceField.GetFormattedValue();
					// Text mirrors Value and becomes "" when Value is null.
					if (pdfField is PDFTextBoxField) ((PDFTextBoxField)pdfField).Text = 
							(pdfField.Value == null) ? "" : pdfField.Value.ToString();
					pdfField.UpdateInProgress = false;
				}
			}
			// The AcroForm counterpart of a barcode is always emptied; the barcode value is kept
			// on the XFA side only.
			if (sourceField is XFABarcodeField)
			{
				PDFField pdfField = acroForm.Fields[sourceField.AcroFieldName];
				if (pdfField != null)
				{
					pdfField.UpdateInProgress = true;
					pdfField.Value = null;
					if (pdfField is PDFTextBoxField) ((PDFTextBoxField)pdfField).Text = null;
					pdfField.UpdateInProgress = false;
				}
			}
			if (sourceField is XFAChoiceListField)
			{
				XFAChoiceListField choiceField = (XFAChoiceListField)sourceField;
				PDFField pdfField = acroForm.Fields[choiceField.AcroFieldName];
				if (pdfField != null)
				{
					pdfField.UpdateInProgress = true;
					if (pdfField is PDFListField) ((PDFListField)pdfField).SelectedIndex = choiceField.SelectedIndex;
					pdfField.UpdateInProgress = false;
				}
			}
			if (sourceField is XFACheckButtonField)
			{
				XFACheckButtonField checkField = (XFACheckButtonField)sourceField;
				PDFField pdfField = acroForm.Fields[checkField.AcroFieldName];
				if (pdfField != null)
				{
					pdfField.UpdateInProgress = true;
					if (pdfField is PDFCheckBoxField) 
						((PDFCheckBoxField)pdfField).Checked = (checkField.CheckedState == XFACheckButtonState.Checked);
					pdfField.UpdateInProgress = false;
				}
			}
			if (sourceField is XFARadioButtonListField)
			{
				XFARadioButtonListField radioField = (XFARadioButtonListField)sourceField;
				PDFField pdfField = acroForm.Fields[radioField.AcroFieldName];
				if (pdfField != null)
				{
					pdfField.UpdateInProgress = true;
					if (pdfField is PDFRadioButtonListField)
						((PDFRadioButtonListField)pdfField).SelectedIndex = radioField.SelectedIndex;
					pdfField.UpdateInProgress = false;
				}
			}
			// The image bytes are decoded into a Bitmap, wrapped as an image appearance, and the
			// bitmap is disposed. The appearance becomes both the icon and the appearance of the
			// first widget of a push button.
			if (sourceField is XFAImageEditField)
			{
				XFAImageEditField imageField = (XFAImageEditField)sourceField;
				PDFField pdfField = acroForm.Fields[imageField.AcroFieldName];
				if (pdfField != null && pdfField is PDFPushButtonField)
				{
					byte[] imageData = imageField.GetImageBytes();
					MemoryStream mStream = new MemoryStream(imageData);
					Bitmap xfaBitmap = new Bitmap(mStream);
					PDFImageAppearance pdfApp = new PDFImageAppearance(xfaBitmap);
					xfaBitmap.Dispose();
					mStream = null;
					(pdfField.Widgets[0] as PDFPushButtonWidget).Icon = pdfApp;
					pdfField.Widgets[0].Appearance = pdfApp;
				}

			}
		}

		/// <summary>
		/// Synchronizes an Acroform field with its associated XFA field.
		/// </summary>
		/// <param name="sourceField"></param>
		private void SynchronizeAcroFormField(PDFField sourceField)
		{
			// The XFA field is found by the AcroForm field's Name in fieldsCollection, so only
			// registered fields receive values.
			if (sourceField is PDFTextBoxField)
			{
				PDFTextBoxField txtField = (PDFTextBoxField)sourceField;
				XFAField xfaField = GetRegisteredField(txtField.Name);
				if (xfaField != null)
				{
					xfaField.UpdateInProgress = true;
					if (xfaField is XFATextEditField ||
						xfaField is XFAPasswordEditField)
						xfaField.Value = txtField.Value;
					// The barcode value moves to the XFA field, and the AcroForm text is then
					// cleared under its own UpdateInProgress flag.
					if (xfaField is XFABarcodeField)
					{
						xfaField.Value = txtField.Value;
						txtField.UpdateInProgress = true;
						txtField.Value = null;
						txtField.Text = null;
						txtField.UpdateInProgress = false;
					}
					if (xfaField is XFADateTimeEditField)
					{
						// Any failure leaves the XFA value null, including a null AcroForm value,
						// whose ToString call throws inside the try.
						try
						{
							if (xfaField.ValueType == XFAContentType.Date)
								xfaField.Value = XfaAttributeReader.ConvertStringToDate(txtField.Value.ToString());
							if (xfaField.ValueType == XFAContentType.Time)
								xfaField.Value = XfaAttributeReader.ConvertStringToTime(txtField.Value.ToString());
							if (xfaField.ValueType == XFAContentType.DateTime)
								xfaField.Value = XfaAttributeReader.ConvertStringToDateTime(txtField.Value.ToString());
						}
						catch
						{
							xfaField.Value = null;
						}
					}
					if (xfaField is XFANumericEditField)
					{
						// Parsing uses the invariant culture: "12.5" gives 12.5 for Float, but
						// Int32.Parse throws on it for Integer, so the value becomes null; "1,5"
						// fails for Float as well.
						try
						{
							if (xfaField.ValueType == XFAContentType.Integer)
								xfaField.Value = Int32.Parse(txtField.Value.ToString(), CultureInfo.InvariantCulture);
							if (xfaField.ValueType == XFAContentType.Float)
								xfaField.Value = Double.Parse(txtField.Value.ToString(), CultureInfo.InvariantCulture);
							if (xfaField.ValueType == XFAContentType.Decimal)
								xfaField.Value = Decimal.Parse(txtField.Value.ToString(), CultureInfo.InvariantCulture);
						}
						catch
						{
							xfaField.Value = null;
						}
					}
					xfaField.UpdateInProgress = false;
				}
			}
			if (sourceField is PDFListField)
			{
				PDFListField listField = (PDFListField)sourceField;
				XFAField xfaField = GetRegisteredField(listField.Name);
				if (xfaField != null)
				{
					xfaField.UpdateInProgress = true;
					if (xfaField is XFAChoiceListField)
						((XFAChoiceListField)xfaField).SelectedIndex = listField.SelectedIndex;
					xfaField.UpdateInProgress = false;
				}
			}
			if (sourceField is PDFCheckBoxField)
			{
				PDFCheckBoxField checkField = (PDFCheckBoxField)sourceField;
				XFAField xfaField = GetRegisteredField(checkField.Name);
				if (xfaField != null)
				{
					xfaField.UpdateInProgress = true;
					if (xfaField is XFACheckButtonField)
						((XFACheckButtonField)xfaField).CheckedState = 
							(checkField.Checked) ? XFACheckButtonState.Checked : XFACheckButtonState.Unchecked;
					xfaField.UpdateInProgress = false;
				}
			}
			if (sourceField is PDFRadioButtonListField)
			{
				PDFRadioButtonListField radioField = (PDFRadioButtonListField)sourceField;
				XFAField xfaField = GetRegisteredField(radioField.Name);
				if (xfaField != null)
				{
					xfaField.UpdateInProgress = true;
					if (xfaField is XFARadioButtonListField)
						((XFARadioButtonListField)xfaField).SelectedIndex = radioField.SelectedIndex;
					xfaField.UpdateInProgress = false;
				}
			}
		}

		/// <summary>
		/// Transfer data to fields, from a dataset node.
		/// </summary>
		/// <param name="dataset"></param>
		private void PopulateFieldsFromDataset(ArrayList dataset, bool allowAcroFormSync)
		{
			// Each entry is a path of DatasetNodes from the data root down to one node. The walk
			// starts at the form and, at each step, looks in subforms, then areas, then fields,
			// and for a subform also in page sets; inside a page set it looks in nested page sets,
			// then page areas. Once a step finds nothing, searchElement is null, later steps match
			// no branch, and the entry is skipped.
			int indexOffset = 0;
			for (int i = 0; i < dataset.Count; i++)
			{
				List<DatasetNode> path = dataset[i] as List<DatasetNode>;
				XFAElement searchElement = this;

				for (int j = 0; j < path.Count; j++)
				{
					bool stopSearch = false;
					if (searchElement == this) searchElement = SearchInControlCollection(Subforms.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
					else if (searchElement is XFAExtendedContainer)
					{
						XFAExtendedContainer container = (XFAExtendedContainer)searchElement;
						searchElement = SearchInControlCollection(container.Subforms.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
						if (!stopSearch)
						{
							searchElement = SearchInControlCollection(container.Areas.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
							if (!stopSearch)
							{
								searchElement = SearchInControlCollection(container.Fields.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
								if (!stopSearch)
								{
									XFASubform formSubform = container as XFASubform;
									if (formSubform != null)
									{
										searchElement = SearchInControlCollection(formSubform.PageSets.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
										if (stopSearch) continue;
									}
								}
							}
						}
					}
					else if (searchElement is XFAPageSet)
					{
						XFAPageSet container = (XFAPageSet)searchElement;
						searchElement = SearchInControlCollection(container.PageSets.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
						if (!stopSearch)
						{
							searchElement = SearchInControlCollection(container.PageAreas.GetEnumerator(), path[j], -1, indexOffset, out stopSearch);
							if (stopSearch) continue;
						}
					}
				}

				// Only a path that ends on a field gets a value: the canonical text of the last
				// node, applied with CanSynchronize set to the caller's choice and reset to true
				// afterwards.
				XFAField xfaField = searchElement as XFAField;
				if (xfaField != null)
				{
					string dataValue = path[path.Count - 1].CanonicalValue;
					xfaField.CanSynchronize = allowAcroFormSync;
					xfaField.SetCanonicalValue(dataValue);
					xfaField.CanSynchronize = true;
					indexOffset = 0;
				}
			}
		}

		/// <summary>
		/// Resets and scans the enumerator for a non-area container whose name matches and whose
		/// RelativeIndex equals the node's RelativeIndex plus offsetIndex. With offset 0, a data
		/// node with RelativeIndex 1 matches only the same-named container with RelativeIndex 1,
		/// and a field node matches only an XFAField. stopSearch tells the caller whether a match
		/// was made.
		/// </summary>
		private XFABasicContainer SearchInControlCollection(IEnumerator collection, DatasetNode datasetNode, int currentIndex, int offsetIndex, out bool stopSearch)
		{
			XFABasicContainer searchElement = null;
			stopSearch = false;
			collection.Reset();
			while (collection.MoveNext())
			{
				XFABasicContainer container = (XFABasicContainer)collection.Current;
				if (container.Name == datasetNode.Name && !(container is XFAArea))
				{
					if (datasetNode.IsField)
					{
						if (container is XFAField && datasetNode.RelativeIndex + offsetIndex == ((XFAElement)container).RelativeIndex)
						{
							stopSearch = true;
							return container;
						}
					}
					else if (datasetNode.RelativeIndex + offsetIndex == ((XFAElement)container).RelativeIndex)
					{
						stopSearch = true;
						return container;
					}
				}

				string bindMode = "";
				XFASubform subform = container as XFASubform;
				if (subform != null) bindMode = subform.Bind;

				// Unnamed containers and subforms with bind "none" add no level to the data path,
				// so their children are searched as if they sat at this level.
				if (container.Name.Length == 0 || bindMode == "none")
				{
					// search in subforms, areas and pages
					if (container is XFAExtendedContainer)
					{
						XFAExtendedContainer ext = ((XFAExtendedContainer)container);
						searchElement = SearchInControlCollection(ext.Subforms.GetEnumerator(), datasetNode, currentIndex, offsetIndex, out stopSearch);
						if (stopSearch) return searchElement;
						searchElement = SearchInControlCollection(ext.Areas.GetEnumerator(), datasetNode, currentIndex, offsetIndex, out stopSearch);
						if (stopSearch) return searchElement;
						searchElement = SearchInControlCollection(ext.Fields.GetEnumerator(), datasetNode, currentIndex, offsetIndex, out stopSearch);
						if (stopSearch) return searchElement;
					}
					if (container is XFAPageSet)
					{
						XFAPageSet ext = (XFAPageSet)container;
						searchElement = SearchInControlCollection(ext.PageSets.GetEnumerator(), datasetNode, currentIndex, offsetIndex, out stopSearch);
						if (stopSearch) return searchElement;
						searchElement = SearchInControlCollection(ext.PageAreas.GetEnumerator(), datasetNode, currentIndex, offsetIndex, out stopSearch);
						if (stopSearch) return searchElement;
					}
				}
			}
			return searchElement;
		}
			

		/// <summary>
		/// Walks the tree for the BindRef pass: a subform's page sets first, then the subforms,
		/// areas and fields (only fields with a non-empty BindRef) of an extended container.
		/// Because of the return, the page-set branch runs only for containers that are not
		/// XFAExtendedContainer.
		/// </summary>
		private void PopulateFieldsFromDataset(XFABasicContainer basicContainer, XmlNode rootDataNode, bool allowFieldSync)
		{
			if (rootDataNode == null) return;

			// search for binds
			XFASubform subformConainer = basicContainer as XFASubform;
			if (subformConainer != null)
			{
				for (int i = 0; i < subformConainer.PageSets.Count; i++)
					PopulateFieldsFromDataset(subformConainer.PageSets[i], rootDataNode, allowFieldSync);
			}
			XFAExtendedContainer container = basicContainer as XFAExtendedContainer;
			if (container != null)
			{
				for (int i = 0; i < container.Subforms.Count; i++)
					PopulateFieldsFromDataset(container.Subforms[i], rootDataNode, allowFieldSync);
				for (int i = 0; i < container.Areas.Count; i++)
					PopulateFieldsFromDataset(container.Areas[i], rootDataNode, allowFieldSync);
				for (int i = 0; i < container.Fields.Count; i++)
				{
					if (container.Fields[i].BindRef.Length > 0)
						PopulateFieldsFromDataset(container.Fields[i], rootDataNode, allowFieldSync);
				}
				return;
			}
			XFAPageSet pageSet = basicContainer as XFAPageSet;
			if (pageSet != null)
			{
				for (int i = 0; i < pageSet.PageAreas.Count; i++)
					PopulateFieldsFromDataset(pageSet.PageAreas[i], rootDataNode, allowFieldSync);
			}
		}

		/// <summary>
		/// Turns a BindRef into XPath relative to the data node. "$record.customer.name" becomes
		/// "customer/name", evaluated from the first child of the data node (the record). "$data."
		/// and "$." prefixes are stripped, and dots become slashes.
		/// </summary>
		private void PopulateFieldsFromDataset(XFAField field, XmlNode rootDataNode, bool allowFieldSync)
		{
			string bindLocation = field.BindRef;
			if (bindLocation.StartsWith("$record")) 
			{
				bindLocation = (bindLocation.Substring("$record".Length+1));
				rootDataNode = rootDataNode.FirstChild;
			}
			if (bindLocation.StartsWith("$data")) bindLocation = (bindLocation.Substring("$data".Length + 1));
			if (bindLocation.StartsWith("$.")) bindLocation = bindLocation.Substring("$.".Length);
			bindLocation = bindLocation.Replace(".", "/");

			if (rootDataNode != null)
			{
				XmlNamespaceManager nsmgr = null;
				// Namespaced data needs prefixed XPath, so the node's prefix, or "x" when it has
				// none, is added to every step: "customer/name" becomes "x:customer/x:name", and
				// "/a" becomes "/x:a".
				if (!String.IsNullOrEmpty(rootDataNode.NamespaceURI))
				{
					nsmgr = new XmlNamespaceManager(rootDataNode.OwnerDocument.NameTable);
					string prefix = rootDataNode.GetPrefixOfNamespace(rootDataNode.NamespaceURI);
					if (prefix == "") prefix = "x";
					nsmgr.AddNamespace(prefix, rootDataNode.NamespaceURI);
					if (!bindLocation.StartsWith("/"))
						bindLocation = prefix + ":" + bindLocation;
					bindLocation = bindLocation.Replace("/", "/" + prefix + ":");
				}
				XmlNode dataNode = rootDataNode.SelectSingleNode(bindLocation, nsmgr);
				// Missing nodes and whitespace-only text are not applied, so the template's value
				// is kept.
				if (dataNode != null && dataNode.InnerText.Trim().Length > 0)
				{
					field.CanSynchronize = allowFieldSync;
					// Access is opened for the write and restored afterwards, because a value
					// setter can ignore writes to ReadOnly or Protected fields, as the date field
					// does.
					XFAContentAccess access = field.Access;
					// a read-only field, may need to be written by fields 
					// bound to the same node
					field.Access = XFAContentAccess.Open;
					field.SetCanonicalValue(dataNode.InnerText.Trim());
					field.Access = access;
					field.CanSynchronize = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// Links every field under the top-level subforms, descending into subforms and areas only.
		/// </summary>
		internal void PrepareContainers()
		{
			for (int i = 0; i < subforms.Count; i++)
				UpdateContainer(subforms[i]);
		}

		private void UpdateContainer(XFAExtendedContainer container)
		{
			for (int i = 0; i < container.Subforms.Count; i++)
				UpdateContainer(container.Subforms[i]);
			for (int i = 0; i < container.Areas.Count; i++)
				UpdateContainer(container.Areas[i]);
			for (int i = 0; i < container.Fields.Count; i++)
				UpdateField(container.Fields[i]);
		}

		/// <summary>
		/// When the AcroForm name does not resolve and the AcroForm has fields, the field is
		/// matched by position instead.
		/// </summary>
		private void UpdateField(XFAField xfaField)
		{
			PDFField acroField = acroForm.Fields[xfaField.AcroFieldName];
            if (acroField == null && acroForm.Fields.Count > 0)
			{
				// The climb stops once parent.Parent is a top-level subform, that is, once
				// parent.Parent.Parent is the form, so parent is a second-level subform. If the
				// climb ends without one, the method returns early and also skips the print-flag
				// step below.
				XFAElement parent = xfaField.Parent;
				while (parent.Parent != null && (!(parent.Parent.Parent is XFAForm)))
					parent = parent.Parent;
				XFASubform formContainer = parent.Parent as XFASubform;
				if (formContainer == null) return;

				// find the page that contains the current XFA pageset
				int index = formContainer.Subforms.IndexOf(parent as XFASubform);
				// Each earlier sibling after the first that does not start a new page shares a
				// page and lowers the index by one. For siblings [A, B (no new page), C (new
				// page), D] with the field in D: 3 becomes 2, so page 2. A parent that is not
				// found gives -1, which is clamped to 0.
				int pageSetIndex = index;
				for (int i=0; i<index; i++)
					if (i > 0 && (!formContainer.Subforms[i].IsNewPage)) pageSetIndex--;
				index = (pageSetIndex < 0) ? 0 : pageSetIndex;

				if (index < acroForm.Document.Pages.Count)
				{
                    RectangleF fieldBounds = xfaField.GetAbsoluteBounds();
                    // The AcroForm field occupying the XFA field's absolute bounds on that page is
                    // adopted, and its name becomes the field's AcroFieldName.
                    acroField = acroForm.Document.Pages[index].Fields.FindFieldAt(new DisplayRectangle(fieldBounds));
					if (acroField != null) xfaField.AcroFieldName = acroField.Name;
				}
			}

			// buttons that are not relevant for printing are excluded from print.
			PDFPushButtonField pushButtonField = acroField as PDFPushButtonField;
			if (pushButtonField != null)
			{
				XFAButtonField xfaButtonField = xfaField as XFAButtonField;
				// A Relevant value containing "-print", such as "-print", clears the Print flag on
				// the button's first widget, so it does not print.
				if (xfaButtonField != null && xfaButtonField.Relevant.IndexOf("-print") != -1)
				{
					pushButtonField.Widgets[0].Flags &= ~(PDFAnnotationFlags.Print);
				}
			}
		}

		#region Serialization
		/// <summary>
		/// Populates the fields of a PDF form with a XFA data. 
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="dataFormat"></param>
		public void ImportData(string fileName, XFADataFormat dataFormat)
		{
			FileStream fstr = null;
			try
			{
				// The file is opened read-only with read sharing and is closed in finally whether
				// the import succeeds or throws.
				fstr = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				ImportData(fstr, dataFormat);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (fstr != null) fstr.Close();
			}
		}

		/// <summary>
		/// Populates the fields of a PDF form with data from a XFA file.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="dataFormat"></param>
		public void ImportData(Stream stream, XFADataFormat dataFormat)
		{
			// Formats other than XmlDatasets and XDP are ignored.
			if (dataFormat == XFADataFormat.XmlDatasets) ImportDatasets(stream);
			if (dataFormat == XFADataFormat.XDP) ImportXDP(stream);
		}

		private void ImportDatasets(Stream xmlStream)
		{
			XmlDocument xmlDatasets = new XmlDocument();
			xmlDatasets.XmlResolver = null;
			xmlDatasets.Load(xmlStream);
			XmlNode data = xmlDatasets.DocumentElement;
			// The loaded root element is moved under a new xfa:data element, so both passes see
			// the same shape as the data node taken from datasets during parsing; a "$record"
			// binding then resolves to the imported root.
			XmlElement xfaData = xmlDatasets.CreateElement("xfa:data");
			xfaData.AppendChild(data);
			ArrayList datasetList = XfaAttributeReader.GetAllChildren(xfaData.ChildNodes);
			PopulateFieldsFromDataset(datasetList, true);
			PopulateFieldsFromDataset(Subforms[0], xfaData, true);
			xmlDatasets = null;
		}

		private void ImportXDP(Stream xmlStream)
		{
			XmlDocument xdpDoc = new XmlDocument();
			xdpDoc.XmlResolver = null;
			xdpDoc.Load(xmlStream);
			XmlNode xdpNode = xdpDoc.DocumentElement;
			XmlNodeList nodeList = xdpNode.ChildNodes;
			for (int i = 0; i < nodeList.Count; i++)
			{
				// Only a child named exactly "xfa:datasets" is read, and its first child is used
				// as the data root; an XDP without one changes nothing.
				if (nodeList[i].Name == "xfa:datasets")
				{
					XmlNode data = nodeList[i].FirstChild;
					ArrayList datasetList = XfaAttributeReader.GetAllChildren(data.ChildNodes);
					PopulateFieldsFromDataset(datasetList, true);
					PopulateFieldsFromDataset(Subforms[0], data, true);
					xdpDoc = null;
				}
			}
		}

		/// <summary>
		/// Exports the form fields to a file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="format"></param>
		/// <param name="options"></param>
		public void ExportData(string fileName, XFADataFormat format, PDFExportDataOptions options)
		{
			FileStream fstr = null;
			try
			{
				// FileMode.Create truncates an existing file before the export writes to it.
				fstr = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
				ExportData(fstr, format, options);
			}
			catch
			{
				throw;
			}
			finally
			{
				if (fstr != null) fstr.Close();
			}
		}

		/// <summary>
		/// Exports the form to a stream in the specified format
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="format"></param>
		/// <param name="options"></param>
		public void ExportData(Stream stream, XFADataFormat format, PDFExportDataOptions options)
		{
			if (format == XFADataFormat.XmlDatasets) ExportDatasets(stream, options);
			if (format == XFADataFormat.XDP) ExportXDP(stream, options);
		}

		private void ExportDatasets(Stream stream, PDFExportDataOptions options)
		{
			// The writer is flushed but not closed, so the caller's stream stays open. Without the
			// FormData option only the XML declaration is written.
			XmlTextWriter xw = new XmlTextWriter(stream, new UTF8Encoding());
			xw.Formatting = Formatting.Indented;
			xw.WriteStartDocument();
			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				for (int i = 0; i < Subforms.Count; i++)
					Subforms[i].SaveToDataset(xw, true);
			}
			xw.Flush();
		}

		private void ExportXDP(Stream stream, PDFExportDataOptions options)
		{
			XmlTextWriter xw = new XmlTextWriter(stream, new UTF8Encoding());
			xw.Formatting = Formatting.Indented;
			xw.WriteStartDocument();

			// Writes a fixed xdp:xdp, xfa:datasets, xfa:data wrapper, declaring the namespaces as
			// plain attributes; the three end-element calls close them in reverse order.
			xw.WriteStartElement("xdp:xdp");
			xw.WriteAttributeString("xmlns:xdp", "http://ns.adobe.com/xdp/");
			xw.WriteStartElement("xfa:datasets");
			xw.WriteAttributeString("xmlns:xfa", "http://www.xfa.org/schema/xfa-data/1.0/");
			xw.WriteStartElement("xfa:data");
			if ((options & PDFExportDataOptions.FormData) == PDFExportDataOptions.FormData)
			{
				for (int i = 0; i < Subforms.Count; i++)
					Subforms[i].SaveToDataset(xw, true);
			}
			xw.WriteEndElement();
			xw.WriteEndElement();
			xw.WriteEndElement();
			xw.Flush();
		}

		#endregion
	}
}

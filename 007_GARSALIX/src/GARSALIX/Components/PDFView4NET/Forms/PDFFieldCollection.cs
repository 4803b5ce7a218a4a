namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;
	using System.Collections;
	using System.Collections.Generic;

	using GARSALIX.Components.PDFView4NET;
	using GARSALIX.Components.PDFEngine.PDFObjects;

	/// <summary>
	/// Represents a collection of the PDFField objects.
	/// </summary>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFForm"/>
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
	public class PDFFieldCollection : PDFCollection<PDFField, PDFForm>, IDisposable
	{
		#region Private Members

		/// <summary>
		/// When page is set, this collection is a page's field list. When page is null, it is the
		/// document's list. Insert and remove act differently in each role.
		/// </summary>
		PDFPage page;

		#endregion

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFFieldCollection"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		internal PDFFieldCollection(PDFForm parent)
			: base(parent)
		{
			// This makes sure the AcroForm has a /Fields array, so later code can add to it.
			if (parent != null)
			{
				PdfArray fields = parent.AcroForm.GetDictionary().GetArray("/Fields", null);

				if (fields == null)
				{
					fields = new PdfArray();
					parent.AcroForm.GetDictionary().SetArray("/Fields", fields);
				}
			}
		}

		#endregion

		/// <summary>
		/// Sets the page.
		/// </summary>
		/// <value>The page.</value>
		internal PDFPage Page
		{
			set
			{
				this.page = value;
			}
		}

		/// <summary>
		/// Adds the specified field to the Form instead of a specific page.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <exception cref="System.InvalidOperationException">This method can be called only for document Fields.</exception>
		internal void AddField(PDFField field)
		{
			// This is for the document list only. Its InsertItem throws, so base.InsertItem is
			// called directly. RegisterField merges a duplicate name into the existing field, and
			// the duplicate is then not listed.
			if (page != null)
				throw new InvalidOperationException("This method can be called only for document Fields.");

			field.Form = parent;
			parent.RegisterField(field, field.Name);

			if (this[field.Name] == null)
				base.InsertItem(this.Count, field);
		}

		#region CollectionBase Interface

		/// <summary>
		/// Inserts an element into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="newItem">The newItem to insert.</param>
		/// <exception cref="PDFException">
		/// A form field can be added only to the Fields collection of a PDFPage.
		/// </exception>
		protected override void InsertItem(int index, PDFField newItem)
		{
			// Public adds are allowed only on a page's collection.
			if (page == null)
				throw new PDFException("A form field can be added only to the Fields collection of a PDFPage.");

			int i;
			for (i = 0; i < newItem.Widgets.Count; i++)
			{
				// A widget with no rotation takes the page's rotation.
				if (newItem.Widgets[i].Rotation == PDFRotationMode.RotateNone)
					newItem.Widgets[i].Rotation = (PDFRotationMode)page.Rotation;

				page.Annotations.Add(newItem.Widgets[i]);
			}

			bool handled = false;

			// for separate widget fields (for example when splitting pages document)
			if (this[newItem.Name] != null)
			{
				newItem.RebuildWidgetAnnotations();
				this[newItem.Name].RebuildWidgetAnnotations();

				for (int j = 0; j < newItem.Widgets.Count; j++)
				{
					newItem.Widgets[j].Field = null;
					this[newItem.Name].Widgets.Add(newItem.Widgets[j]);
				}

				handled = true;
			}


			// align form fields with widgets still edited in memory
			if (page.Document != null && !handled)
			{
				PDFField f = page.Document.Form.Fields[newItem.Name];
				if (f != null)
				{
					newItem.RebuildWidgetAnnotations();
					f.RebuildWidgetAnnotations();

					for (int j = 0; j < newItem.Widgets.Count; j++)
					{
						newItem.Widgets[j].Field = null;
						f.Widgets.Add(newItem.Widgets[j]);
					}

					// now rebind the widgets to its corresponding field
					newItem = f;
				}
				else
				{
					page.Document.Form.Fields.AddField(newItem);
				}
			}

			// IndexOf keeps a field from being listed twice on the page.
			if (handled == false && this.IndexOf(newItem) == -1)
				base.InsertItem(index, newItem);
		}

		/// <summary>
		/// RemoveItems the specified pdf field and handle widgets properly.
		/// </summary>
		/// <param name="index">The index.</param>
		protected override void RemoveItem(int index)
		{
			PDFField field = base[index];

			if (page != null)
			{
				// The loop runs backwards because widgets are removed as it goes. Only widgets on
				// this page are removed. When none are left, the field is also removed from the
				// document.
				for (int j = field.Widgets.Count - 1; j >= 0; j--)
				{
					if (field.Widgets[j].Page == page)
						field.Widgets.Remove(field.Widgets[j]);
				}

				if (field.Widgets.Count == 0 && page.Document != null)
					page.Document.Form.Fields.Remove(field);
			}
			else
			{
				// Removing from the document takes the field off every page. DetachField skips
				// RemoveItem, so this does not recurse back here. The field is then taken out of
				// the AcroForm tree.
				for (int j = field.Widgets.Count - 1; j >= 0; j--)
				{
					field.Widgets[j].Page.Fields.DetachField(field);
					field.Widgets[j].Page.Annotations.Remove(field.Widgets[j]);
				}

				parent.UnlinkField(field);
			}

			base.RemoveItem(index);
		}

		/// <summary>
		/// Removes the elements from the page.
		/// </summary>
		protected override void ClearItems()
		{
			// A page clears through RemoveAt, so each field gets the full RemoveItem cleanup. The
			// document clears every page first, and that cascades through the page logic.
			int count = this.Count;

			if (page != null)
			{
				for (int i = count - 1; i >= 0; i--)
					RemoveAt(i);
			}
			else
			{
				for (int i = 0; i < parent.Document.Pages.Count; i++)
					parent.Document.Pages[i].Fields.Clear();
			}

			base.ClearItems();
		}

		/// <summary>
		/// Removes the field.
		/// </summary>
		/// <param name="field">The field.</param>
		internal void DetachField(PDFField field)
		{
			// This changes the list only. It skips the widget, annotation and AcroForm handling in
			// RemoveItem.
			int index = this.IndexOf(field);
			if (index != -1)
				base.RemoveItem(index);
		}

		/// <summary>
		/// Adds the field.
		/// </summary>
		/// <param name="field">The field.</param>
		internal void AttachField(PDFField field)
		{
			// This adds to the list only, with no widget or page handling, and ignores a field
			// that is already listed.
			int index = this.IndexOf(field);
			if (index == -1)
				base.InsertItem(this.Count, field);
		}

		/// <summary>
		/// Finds the widget that belongs to the specified object.
		/// </summary>
		/// <param name="widgetObject">The widget object.</param>
		/// <returns>PDFFieldWidget.</returns>
		internal PDFFieldWidget FindWidget(PdfStreamObject widgetObject)
		{
			// A widget is matched by its dictionary. The first match is returned, or null if there
			// is none.
			for (int i = 0; i < base.Count; i++)
			{
				PDFFieldWidgetCollection widgets = base[i].Widgets;
				for (int j = 0; j < widgets.Count; j++)
				{
					if (widgets[j].GetDictionary() == widgetObject.GetDictionary())
						return widgets[j];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the field with the specified name.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public PDFField this[string name]
		{
			get
			{
				// This is a linear search by exact name. The first match wins, and null means not
				// found.
				for (int i = 0; i < this.Count; i++)
					if (base[i].Name == name)
						return base[i];

				return null;
			}
		}

		/// <summary>
		/// Removes a specified field from the collection.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		public void Remove(string name)
		{
			PDFField field = this[name];
			if (field != null)
				base.Remove(field);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Fields are disposed first. ClearItems on the document list then also clears every
			// page's list.
			foreach (PDFField field in Items)
			{
				field.Dispose();
			}
			this.ClearItems();
		}

		#endregion
	}
}

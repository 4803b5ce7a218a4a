/*
 * Keeps the list of form fields for either the document's form or a single page, and keeps that
 * list in step with page annotations and the other list. The page member picks the role. With no
 * page, fields are added through AddFieldToForm, and removal takes widgets off their pages and the
 * field off the form. With a page, InsertItem puts widgets on the page, merges same-named fields
 * into one and registers new ones with the document form. The IfAbsent, IfPresent and ReplaceItem
 * helpers change the list through the base methods only, with none of these side effects.
 */
using System;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a collection of non-terminal form fields.
	/// </summary>
	public class PDFFieldCollection : PDFCollection <PDFField, PDFForm>, IDisposable
	{
		#region Data Members
		private bool suspendCollectionLoading;
		/// <summary>
		/// Null for the document-level collection and set for a page collection; InsertItem refuses
		/// to run without it.
		/// </summary>
		private PDFPage page;
		#endregion

		internal PDFFieldCollection(PDFForm parent): base(parent)
		{
			if (parent != null)
			{
                PDFArray Fields;
				// Ensures the form dictionary has a /Fields array as soon as the collection
				// exists.
				Fields = parent.FormObject.Dictionary.GetArray("/Fields", null);
				if (Fields == null)
				{
					Fields = new PDFArray();
					parent.FormObject.Dictionary.SetArray("/Fields", Fields);
				}
			}
		}
		internal bool IsCollectionLoading
		{
			get
			{
				return suspendCollectionLoading;
			}
			set
			{
				suspendCollectionLoading = value;
			}
		}
		internal PDFPage Page
		{
			get
			{
				return page;
			}
			set
			{
				page = value;
			}
		}

		internal void AddFieldToForm(PDFField field)
		{
			if (page != null)
				throw new System.InvalidOperationException("This method can be called only for document Fields.");
			// Appends through base.InsertItem, because the override would throw for a collection
			// with no page; the name check keeps one entry per name.
			field.Form = this.parent;
			this.parent.MergeField(field, field.Name);
			if (this[field.Name] == null) 
				base.InsertItem(this.Count, field);
		}


		#region Overrides
		protected override void InsertItem(int index, PDFField newItem)
		{
			if (this.page == null)
				throw new PDFException("A form field can be added only to the Fields collection of a PDFPage.");
			int j;
			// Every widget of the incoming field goes onto the page, even when the field itself is
			// then merged into another.
			for (j = 0; j < newItem.Widgets.Count; j ++)
				this.page.Annotations.Add(newItem.Widgets[j]);
			bool hasTheSameName = false;
			// A field of the same name already on this page absorbs the new widgets. Each widget's
			// Field is cleared first because PDFFieldWidgetCollection.InsertItem rejects a widget
			// that still has an owner, and the new field itself is not listed.
			if (this[newItem.Name] != null)
			{
				newItem.BindWidgetAnnotation();
				this[newItem.Name].BindWidgetAnnotation();
				for (int i = 0; i < newItem.Widgets.Count; i ++)
				{
					newItem.Widgets[i].Field = null;
					this[newItem.Name].Widgets.Add(newItem.Widgets[i]);
				}
				hasTheSameName = true;
			}
			if (this.page.Document != null && hasTheSameName == false)
			{
				// Otherwise the document form is checked. A same-named document field takes the
				// widgets and replaces newItem, so this page lists the document's field object; a
				// new name is registered with the form.
				PDFField docField = this.page.Document.Form.Fields[newItem.Name];
				if (docField != null)
				{
					newItem.BindWidgetAnnotation();
					docField.BindWidgetAnnotation();
					for (int i = 0; i < newItem.Widgets.Count; i ++)
					{
						newItem.Widgets[i].Field = null;
						docField.Widgets.Add(newItem.Widgets[i]);
					}
					newItem = docField;
				}
				else
					this.page.Document.Form.Fields.AddFieldToForm(newItem);
			}
			// The IndexOf check stops the document field from being listed twice when it is
			// already on this page.
			if (hasTheSameName == false && this.IndexOf(newItem) == -1) 
				base.InsertItem(index, newItem);
		}
		protected override void RemoveItem(int index)
		{
			PDFField field = this[index];
            String name = field.Name;
			if (this.page != null)
			{
				// Walks backward because removing a widget shifts later indices. Only widgets on
				// this page are removed, and the field leaves the document form once it has none
				// left.
				for (int i = field.Widgets.Count - 1; i >= 0; i --)
				{
					if (field.Widgets[i].Page == this.page)
						field.Widgets.Remove(field.Widgets[i]);
				}
                if (field.Widgets.Count == 0)
                {
                    if (this.page.Document != null)
                        this.page.Document.Form.Fields.Remove(field);
                }
			}
			else
			{
     			// Document-level removal takes every widget off its own page before the form drops
     			// the field.
     			for (int i = field.Widgets.Count - 1; i >= 0; i --)
     				field.Widgets[i].Page.Annotations.Remove(field.Widgets[i]);
                parent.RemoveField(field);
			}
			base.RemoveItem(index);
		}
		protected override void ClearItems()
		{
			int count = this.Count;
            if (this.page != null)
            {
                // RemoveAt goes through RemoveItem, so each field gets the page cleanup.
                for (int i = count - 1; i >= 0; i--)
                    this.RemoveAt(i);
            }
            else
            {
                // The document list is emptied page by page, and each page's Clear runs the page
                // branch of RemoveItem.
                for (int i = 0; i < this.parent.Document.Pages.Count; i++)
                    if (this.parent.Document.Pages[i].Fields != null)
                        this.parent.Document.Pages[i].Fields.Clear();
            }
			base.ClearItems();
		}
		#endregion

		internal void RemoveFieldIfPresent(PDFField field)
		{
			int i = this.IndexOf(field);
			if (i != -1)
				base.RemoveItem(i);
		}
		
		internal void AddFieldIfAbsent(PDFField field)
		{
			int index = this.IndexOf(field);
			if (index == -1)
				base.InsertItem(this.Count, field);
		}

		internal void InsertFieldIfAbsent(int index, PDFField field)
		{
			if (this.IndexOf(field) == -1)
				base.InsertItem(index, field);
		}

		/// <summary>
		/// Puts the field in the place of the entry that has the given name; the field leaves its own place.
		/// </summary>
		internal void ReplaceItem(PDFField field, string name)
		{
			if (this[name] == null)
				return;
			this.RemoveFieldIfPresent(field);
			// The named entry's index is looked up after the removal, because removing shifts
			// indices: with [A, B, F], ReplaceItem(F, "A") first gives [A, B] and then [F, B].
			this.Items[this.IndexOf(this[name])] = field;
		}

		internal PDFFieldWidget FindWidgetByAnnotation(PDFCosObject annotationObject)
		{
			// Matches by reference: it returns the widget whose raw annotation is the very
			// dictionary object passed in.
			for (int i = 0; i < this.Count; i++)
			{
				PDFFieldWidgetCollection widgets = this[i].Widgets;
				for (int j= 0; j < widgets.Count; j ++)
					if (widgets[j].RawAnnotation == annotationObject.Dictionary)
						return widgets[j];
			}
			return null;
		}

		internal PDFField FindFieldAt(DisplayRectangle position)
		{
			for (int i = 0; i < this.Count; i++)
			{
				// Returns the first hit in list order, so where fields overlap the earlier one
				// wins.
				if (this[i].IsAtPosition(position))
					return this[i];
			}
			return null;
		}
		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// Each field is disposed before ClearItems, which still runs the page or document
			// removal logic on it.
			foreach(PDFField	field in this.Items)
				field.Dispose();
			this.ClearItems();
		}
		#endregion
		#region Indexers
		/// <summary>
		/// Gets the PDFField object, with the specified name, in the collection.
		/// </summary>
		public PDFField this[string name]
		{
			get
			{
				// Linear search with case-sensitive string equality; the first match wins, and an
				// unknown name gives null.
				for (int i = 0; i < this.Count; i++)
					if (this[i].Name == name)
						return this[i];
				return null;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Removes the field from the collection.
		/// </summary>
		/// <param name="name">Name of the field to be removed.</param>
		public void Remove(string name)
		{
			PDFField field = this[name];
			if (field != null)
				this.Remove(field);
		}
		#endregion
	}
}

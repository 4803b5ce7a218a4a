/*
 * Keeps a form field's widget list and the field's PDF /Kids array in step. InsertItem rejects a
 * widget that already belongs to a field or whose kind does not match the field type. It then
 * links the widget dictionary into /Kids with a /Parent back-reference, sets the widget's Field
 * and creates an appearance when one is needed. RemoveItem undoes these links and also drops the
 * widget from its page's annotations. SetItem and ClearItems are built from RemoveItem and
 * InsertItem, so every change goes through the same bookkeeping.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// The PDFFieldWidgetCollection object is a strongly typed collection of objects that can be retrieved by index.
	/// </summary>
	public class PDFFieldWidgetCollection : PDFCollection<PDFFieldWidget, PDFField>
	{
		internal PDFFieldWidgetCollection(PDFField parent) : base(parent)
		{
			return;
		}

		protected override void InsertItem(int index, PDFFieldWidget newItem)
		{
			// A non-null Field means the widget is already attached. Field is only set after a
			// successful insert, so this check also rejects adding the same widget a second time.
			if (newItem.Field != null)
			{
				if (newItem.Field == this.parent)
					throw new ArgumentException("The field widget cannot be added twice to the same field");
				else throw new ArgumentException("The field widget already belongs to another field. First remove the widget from the first field and then add it to this field.");
			}

			if (this.parent.Type != PDFFieldType.Signature && newItem is PDFSignatureWidget)
				throw new ArgumentException("A PDFSignatureWidget can be added only to a PDFSignatureField.");

			if (this.parent.Type != PDFFieldType.TextBox && newItem is PDFTextBoxWidget)
				throw new ArgumentException("A PDFTextBoxWidget can be added only to a PDFTextBoxField.");

			if (this.parent.Type != PDFFieldType.PushButton && newItem is PDFPushButtonWidget)
				throw new ArgumentException("A PDFPushButtonWidget can be added only to a PDFPushButtonField.");

			if (this.parent.Type != PDFFieldType.DropDownList && newItem is PDFDropDownListWidget)
				throw new ArgumentException("A PDFDropDownListWidget can be added only to a PDFDropDownListField.");

			if (this.parent.Type != PDFFieldType.CheckBox && newItem is PDFCheckBoxWidget)
				throw new ArgumentException("A PDFCheckBoxWidget can be added only to a PDFCheckBoxField.");

			// A radio item is linked into the field's /Kids right away when that array exists.
			// When it does not, this step is skipped and the general path below does the linking.
			if (newItem is PDFRadioButtonItem)
			{
				if (this.parent.Type != PDFFieldType.RadioButton)
					throw new ArgumentException("A PDFRadioButtonItem can be added only to a PDFRadioButtonListField.");

				PdfArray widgets = this.parent.GetPdfObject().GetDictionary().GetArray("/Kids", null);
				if (widgets != null)
				{
					if (widgets.IndexOf(newItem.GetPdfObject()) == -1)
					{
					    widgets.Add(newItem.GetPdfObject());
						newItem.GetPdfObject().GetDictionary().SetStreamObject("/Parent", this.parent.GetPdfObject());
                    }
				}
			}

			if (this.IndexOf(newItem) == -1)
			{
				// A widget whose dictionary is the field's own dictionary (field and widget
				// merged) is not put into /Kids, since it would then list itself as its own kid.
				if (newItem.GetPdfObject() != this.parent.GetPdfObject())
				{
					this.parent.RebuildWidgetAnnotations();

					PdfArray widgets = this.parent.GetPdfObject().GetDictionary().GetArray("/Kids", null);
					if (widgets.IndexOf(newItem.GetPdfObject()) == -1)
					{
                        widgets.Add(newItem.GetPdfObject());
						newItem.GetPdfObject().GetDictionary().SetStreamObject("/Parent", this.parent.GetPdfObject());
					}
				}
				base.InsertItem(index, newItem);
				// Field is set only after the base insert succeeds, and the check at the top of
				// this method reads it.
				newItem.Field = this.parent;

                // The topmost ancestor's /Parent is checked for an /XFA entry. When that entry is
                // present, appearances are regenerated even for widgets that already have one,
                // except push buttons, whose existing appearance is kept.
                PdfStreamObject item = this.parent.GetFieldAncestors()[0].GetDictionary()["/Parent"] as PdfStreamObject;
				if (newItem.Appearance == null || (item != null && item.GetDictionary()["/XFA"] != null))
				{
					if (newItem.Appearance != null && newItem is PDFPushButtonWidget)
						return;

					newItem.CreateAppearance();
				}
			}
		}

        protected override void SetItem(int index, PDFFieldWidget newItem)
        {
            this.RemoveItem(index);
            this.InsertItem(index, newItem);
        }

		protected override void RemoveItem(int index)
		{
			PDFFieldWidget item = this.Items[index];
			item.Field.RebuildWidgetAnnotations();
			item.Field = null;

            PdfArray widgets = this.parent.GetPdfObject().GetDictionary().GetArray("/Kids", null);
            widgets.Remove(item.GetPdfObject());

			// /Parent is only removed from a separate widget dictionary; a merged widget is the
			// field itself and keeps its own parent link.
			if (item.GetPdfObject() != this.parent.GetPdfObject())
				item.GetPdfObject().GetDictionary().Remove("/Parent");

			if (item.Page != null)
                item.Page.Annotations.Remove(item);

			base.RemoveItem(index);
		}

        protected override void ClearItems()
        {
            this.Parent.RebuildWidgetAnnotations();
            // Removing from the end keeps the remaining indexes valid. Each RemoveItem call also
            // shrinks the base list, so base.ClearItems runs on an already empty list.
            while (this.Count > 0)
                this.RemoveItem(this.Count - 1);
            base.ClearItems();
        }
    }
}

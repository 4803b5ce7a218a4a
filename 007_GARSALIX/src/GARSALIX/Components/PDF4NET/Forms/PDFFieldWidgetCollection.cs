/*
 * Holds the widgets of one field and keeps their ownership and the field dictionary's /Kids and
 * /Parent links in step. Adding a widget checks that it has no owner and that its type fits the
 * field type, links its annotation under the field, and then sets the field as owner. Removing
 * undoes each of these steps and also takes the widget off its page.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Annotations;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents a collection of PDFFieldWidget objects.
	/// </summary>
	public class PDFFieldWidgetCollection : PDFCollection <PDFFieldWidget, PDFField>
	{
		internal PDFFieldWidgetCollection(PDFField parent): base(parent)
		{
		}

        protected override void InsertItem(int index, PDFFieldWidget newItem)
        {
            // A widget with any owner, even this field, is refused, so callers moving widgets must
            // clear Field first.
            if (newItem.Field != null)
            {
                if(newItem.Field == this.parent)
                    throw new System.ArgumentException("The field widget cannot be added twice to the same field");
                else
                    throw new System.ArgumentException("The field widget already belongs to another field. First remove the widget from the first field and then add it to this field.");
            }
            // Each typed widget may join only a field of the matching type; other widget types
            // pass these checks.
            if (this.parent.Type != PDFFieldType.Signature && newItem is PDFSignatureWidget)
                throw new System.ArgumentException("A PDFSignatureWidget can be added only to a PDFSignatureField.");
            if (this.parent.Type != PDFFieldType.TextBox && newItem is PDFTextBoxWidget)
                throw new System.ArgumentException("A PDFTextBoxWidget can be added only to a PDFTextBoxField.");
            if (this.parent.Type != PDFFieldType.PushButton && newItem is PDFPushButtonWidget)
                throw new System.ArgumentException("A PDFPushButtonWidget can be added only to a PDFPushButtonField.");
            if (this.parent.Type != PDFFieldType.DropDownList && newItem is PDFDropDownListWidget)
                throw new System.ArgumentException("A PDFDropDownListWidget can be added only to a PDFDropDownListField.");
            if (this.parent.Type != PDFFieldType.CheckBox && newItem is PDFCheckBoxWidget)
                throw new System.ArgumentException("A PDFCheckBoxWidget can be added only to a PDFCheckBoxField.");
            if (newItem is PDFRadioButtonItem)
            {
                if (this.parent.Type != PDFFieldType.RadioButton)
                    throw new System.ArgumentException("A PDFRadioButtonItem can be added only to a PDFRadioButtonListField.");
                // Radio items are linked into /Kids here only when the field already has that
                // array.
                PDFArray kids = this.parent.FieldObject.Dictionary.GetArray("/Kids", null);
                if (kids != null && kids.IndexOf(((PDFRadioButtonItem)newItem).AnnotationObject) == -1)
                {
                    kids.Add(((PDFRadioButtonItem)newItem).AnnotationObject);
                    ((PDFRadioButtonItem)newItem).AnnotationObject.Dictionary.SetCosObject("/Parent", this.parent.FieldObject);
                }
            }

            if (this.IndexOf(newItem) == -1)
            {
                // A widget whose annotation is the field dictionary itself needs no kid link; any
                // other widget is linked after BindWidgetAnnotation.
                if (newItem.AnnotationObject != this.parent.FieldObject)
                {
                    this.parent.BindWidgetAnnotation();
                    PDFArray kidsArray = this.parent.FieldObject.Dictionary.GetArray("/Kids", null);
                    if (kidsArray.IndexOf(newItem.AnnotationObject) == -1)
                    {
                        kidsArray.Add(newItem.AnnotationObject);
                        newItem.AnnotationObject.Dictionary.SetCosObject("/Parent", this.parent.FieldObject);
                    }
                }
                base.InsertItem(index, newItem);
                // The owner is set only after the base insert, and only when the widget was not
                // yet in the list.
                newItem.Field = this.parent;
                PDFAnnotationAppearance appearance = newItem.Appearance;
            }
        }
        /// <summary>
        /// Replacement is remove then insert, so both the unlink and the link side effects run.
        /// </summary>
        protected override void SetItem(int index, PDFFieldWidget newItem)
		{
			this.RemoveItem(index);
			this.InsertItem(index, newItem);
		}
		protected override void RemoveItem(int index)
		{
			PDFFieldWidget fieldWidget = this.Items[index];
            // Clears the owner, removes the kid entry and /Parent, and then removes the page
            // annotation.
            fieldWidget.Field.BindWidgetAnnotation();
			fieldWidget.Field = null;
            PDFArray Kids = this.parent.FieldObject.Dictionary.GetArray("/Kids", null);
            Kids.Remove(fieldWidget.AnnotationObject);
            fieldWidget.AnnotationObject.Dictionary.RemoveItem("/Parent");
			if (fieldWidget.Page != null)
				fieldWidget.Page.Annotations.Remove(fieldWidget);
			base.RemoveItem(index);
		}
		protected override void ClearItems()
		{
			// Goes from the end so that each index stays valid as items are removed.
			for (int i = this.Count - 1; i >= 0; i--)
				this.RemoveItem(i);
			base.ClearItems();
		}
	}
}

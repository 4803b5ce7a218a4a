using System;
using System.Collections.Generic;

using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Forms;

namespace PdfFormInternals
{
    /// <summary>
    /// PDF field related helper functions.
    /// </summary>
    internal class FormFieldHelper
    {
        /// <summary>
        /// Creates a widget for the specified field when the field has no kids and moves the widget attributes to it.
        /// Returns null when the field already has kids.
        /// </summary>
        /// <param name="fieldDict">field object</param>
        internal static PdfStreamObject GetOrCreateWidget(PdfStreamObject fieldDict)
        {
            PdfStreamObject widget = null;

            // Only a field without /Kids gets a new widget; a field that already has kids returns
            // null and is left unchanged.
            PdfArray widgets = fieldDict.GetDictionary().GetArray("/Kids", null);
            if (widgets == null)
            {
                widgets = new PdfArray();
                fieldDict.GetDictionary().SetArray("/Kids", widgets);

                // create widget
                widget = new PdfStreamObject();
                widget.GetDictionary().SetName("/Type", "/Annot");
                widget.GetDictionary().SetName("/Subtype", "/Widget");
                widget.GetDictionary().SetStreamObject("/Parent", fieldDict);

                // add widget to list
                widgets.Add(widget);

                // move widget attributes to widget dictionary
                MoveNameFromDict("/Type", fieldDict, widget);
                // /Type and /Subtype were already set on the widget above, so these moves
                // overwrite them with the field's own values when present and strip them from the
                // field dictionary.
                MoveNameFromDict("/Subtype", fieldDict, widget);
                MoveNameFromDict("/Rect", fieldDict, widget);
                MoveNameFromDict("/AP", fieldDict, widget);
                MoveNameFromDict("/AS", fieldDict, widget);
                MoveNameFromDict("/F", fieldDict, widget);
                MoveNameFromDict("/MK", fieldDict, widget);
                MoveNameFromDict("/BS", fieldDict, widget);
                // After these moves the field dictionary keeps only field attributes and the
                // widget holds the annotation ones (rectangle, appearance, flags, border, page).
                MoveNameFromDict("/P", fieldDict, widget);
            }

            return widget;
        }

        /// <summary>
        /// Moves an attribute from an object to an other.
        /// </summary>
        private static void MoveNameFromDict(string attribute, PdfStreamObject dictFrom, PdfStreamObject dictTo)
        {
            // Missing attributes are skipped, so the target keeps any value it already had.
            PdfObject value = dictFrom.GetDictionary().GetObject(attribute);
            if (value != null)
            {
                dictFrom.GetDictionary().Remove(attribute);
                dictTo.GetDictionary().SetObject(attribute, value);
            }
        }

        /// <summary>
        /// Returns the field default appearance, looking it up in the field's ancestors if the field has none.
        /// </summary>
        internal static string GetInheritedDefaultAppearance(PdfDictionary fieldDict)
        {
            PdfStreamObject acroForm = fieldDict.GetStreamObject("/Parent", null);
            string defaultAppearance = fieldDict.GetObjectText("/DA", "");

            // Walks /Parent links upward until some ancestor has a non-empty /DA; returns "" if
            // none has one.
            while (defaultAppearance == "" && acroForm != null)
            {
                defaultAppearance = acroForm.GetDictionary().GetObjectText("/DA", "");
                acroForm = acroForm.GetDictionary().GetStreamObject("/Parent", null);
            }

            return defaultAppearance;
        }

        /// <summary>
        /// Returns the field related font (if any exist). A field is related to a font when the font with the
        /// specified name is present in the field resources dictionary or in one of its ancestors.
        /// </summary>
        internal static PdfStreamObject FindFontResource(PdfStreamObject fieldDict, string fontName)
        {
            PdfStreamObject font = null;
            // The requested name is tried first, then standard Helvetica and Times fallbacks; for
            // each candidate the whole ancestor chain is searched before moving on to the next
            // name.
            string[] fonts = new string[] { fontName, "/Helv", "/Helvetica", "/TiRo", "/Times-Roman" };

            if (font == null)
            {
                // Assumes at least one candidate; the array always holds five, so the do-while is
                // safe to run once before testing.
                int i = 0;

                do
                {
                    PdfStreamObject tmpFieldDict = fieldDict;
                    while (font == null && tmpFieldDict != null)
                    {
                        // field resources
                        PdfDictionary DR = tmpFieldDict.GetDictionary().GetSubDictionary("/DR", null);
                        if (DR != null)
                        {
                            // field font
                            PdfDictionary fontsDR = DR.GetSubDictionary("/Font", null);
                            if (fontsDR != null)
                                font = fontsDR.GetStreamObject(fonts[i], null);
                        }
                        if (font != null)
                            break;

                        // parent field
                        tmpFieldDict = tmpFieldDict.GetDictionary().GetStreamObject("/Parent", null);
                    }
                    
                    if (font != null)
                        break;
				
                    i++;
                }
                while (i != fonts.Length);
            }

            return font;
        }

        /// <summary>
        /// Collects the terminal form fields from the specified array, descending into field hierarchies.
        /// </summary>
        internal static void CollectFields(PdfArray fieldsWidgets, PDFFieldCollection fields)
        {
            for (int i = 0; i < fieldsWidgets.Length; i++)
            {
                PdfStreamObject fieldDict = fieldsWidgets.GetReference(i);
                if (fieldDict != null)
                {
                    PdfArray kids = fieldDict.GetDictionary().GetArray("/Kids", null);

                    // A field whose first kid is an unnamed /Widget is treated as a terminal field
                    // with widget kids, not as a parent of child fields; only that first kid is
                    // inspected.
                    bool isFieldWithKids = kids != null && kids.Length != 0;
                    if (isFieldWithKids)
                    {
                        PdfStreamObject widget = kids.GetReference(0);

                        string subtype = widget.GetDictionary().GetObjectText("/Subtype", "");
                        string name = widget.GetDictionary().GetObjectText("/T", "");

                        if (subtype == "/Widget" && name.Length == 0)
                            isFieldWithKids = false;
                    }

                    if (isFieldWithKids)
                        CollectFields(kids, fields);
                    else
                    {
                        // Unnamed dictionaries yield null and are skipped, so they never reach the
                        // collection.
                        PDFField field = CreateFieldFromDictionary(fieldDict, false);
                        if (field != null)
                            fields.AttachField(field);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a dotted field name into a hierarchy of parent fields and returns the topmost field.
        /// </summary>
        internal static PdfStreamObject BuildFieldHierarchy(PdfStreamObject fieldDict)
        {
            // Example: "a.b.c" leaves this dictionary named "c" and creates parents "b" and then
            // "a", returning the dictionary for "a". A name without dots returns the dictionary
            // itself.
            string fieldName = fieldDict.GetDictionary().GetObjectText("/T", "");
            string[] names = fieldName.Split(new char[] { '.' });

            PdfStreamObject tmp = fieldDict;
            fieldDict.GetDictionary().SetString("/T", names[names.Length - 1]);

            // Each new parent holds only /T and a single-item /Kids; the new dictionaries are not
            // merged with any existing fields of the same name.
            for (int i = names.Length - 2; i >= 0; i--)
            {
                PdfStreamObject newField = new PdfStreamObject();

                newField.GetDictionary().SetString("/T", names[i]);
                tmp.GetDictionary().SetStreamObject("/Parent", newField);

                PdfArray kids = new PdfArray();
                kids.Add(tmp);

                newField.GetDictionary().SetArray("/Kids", kids);

                tmp = newField;
            }

            return tmp;
        }

        /// <summary>
        /// Creates a field object of the matching type from the specified field dictionary.
        /// </summary>
        /// <returns>
        /// PDFField Complete field, or null if the field has no name.
        /// </returns>
        internal static PDFField CreateFieldFromDictionary(PdfStreamObject dict, bool addField)
        {
            string fieldType = dict.GetDictionary().GetObjectText("/FT", "");
            int flags = dict.GetDictionary().GetInt("/Ff", 0);
            PDFFieldType type = GetFieldType(fieldType, flags);
            string name = dict.GetDictionary().GetObjectText("/T", "");
            // Fields without a /T name are not represented and return null.
            if (name == "")
                return null;

            PDFField field = null;
            switch (type)
            {
                case PDFFieldType.TextBox:
                    field = new PDFTextBoxField(name, dict, addField);
                    break;
                case PDFFieldType.PushButton:
                    field = new PDFPushButtonField(name, dict, addField);
                    break;
                case PDFFieldType.CheckBox:
                    field = new PDFCheckBoxField(name, dict, addField);
                    break;
                case PDFFieldType.RadioButton:
                    field = new PDFRadioButtonListField(name, dict, addField);
                    break;
                case PDFFieldType.DropDownList:
                    field = new PDFDropDownListField(name, dict, addField);
                    break;
                case PDFFieldType.ListBox:
                    field = new PDFListBoxField(name, dict, addField);
                    break;
                case PDFFieldType.Signature:
                    field = new PDFSignatureField(name, dict, addField);
                    break;
                case PDFFieldType.Unknown:
                    field = new PDFField(name);
                    break;
            }
            return field;
        }

        /// <summary>
        /// Example: /Btn with the Radio flag and no PushButton flag gives RadioButton; with neither
        /// flag it gives CheckBox. PushButton takes precedence over Radio. Any unlisted /FT gives
        /// Unknown.
        /// </summary>
        private static PDFFieldType GetFieldType(string fieldType, int flags)
        {
            PDFFieldType type = PDFFieldType.Unknown;
            // text field
            if (fieldType == "/Tx")
                type = PDFFieldType.TextBox;
            // push button field
            if (fieldType == "/Btn" && ((flags & (int)PDFFormFlags.PushButton) == (int)PDFFormFlags.PushButton))
                type = PDFFieldType.PushButton;
            // checkbox field
            if (fieldType == "/Btn" && ((flags & (int)PDFFormFlags.Radio) != (int)PDFFormFlags.Radio)
                && ((flags & (int)PDFFormFlags.PushButton) != (int)PDFFormFlags.PushButton))
                type = PDFFieldType.CheckBox;
            // radio buttons field
            if (fieldType == "/Btn" && ((flags & (int)PDFFormFlags.Radio) == (int)PDFFormFlags.Radio)
                && ((flags & (int)PDFFormFlags.PushButton) != (int)PDFFormFlags.PushButton))
                type = PDFFieldType.RadioButton;
            // dropdown list field
            if (fieldType == "/Ch" && ((flags & (int)PDFFormFlags.Combo) == (int)PDFFormFlags.Combo))
                type = PDFFieldType.DropDownList;
            // listbox field
            if (fieldType == "/Ch" && ((flags & (int)PDFFormFlags.Combo) != (int)PDFFormFlags.Combo))
                type = PDFFieldType.ListBox;
            // signature field
            if (fieldType == "/Sig")
                type = PDFFieldType.Signature;

            return type;
        }
    }
}

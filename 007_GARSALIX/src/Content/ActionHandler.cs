using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms;

namespace Content
{
    /// <summary>
    /// AcroForm helpers of the PDF4NET object model: field hierarchy, widgets, inherited
    /// appearance entries and creation of field objects from their dictionaries.
    /// </summary>
    internal static class ActionHandler
    {
        private const int FFRadio = 32768;
        private const int FFPushButton = 65536;
        private const int FFCombo = 131072;

        /// <summary>
        /// Splits a dotted /T into a chain of parent fields and returns the topmost one: "a.b.c"
        /// leaves the field named "c" under new parents "b" and "a" and returns "a"; a name
        /// without dots returns the field itself.
        /// </summary>
        internal static PDFCosObject AddNewFieldWidgetParent(PDFCosObject fieldObject)
        {
            string[] names = fieldObject.Dictionary.GetText("/T", "").Split('.');
            PDFCosObject top = fieldObject;
            fieldObject.Dictionary.SetText("/T", names[names.Length - 1]);
            for (int i = names.Length - 2; i >= 0; i--)
            {
                PDFCosObject parent = new PDFCosObject();
                parent.Dictionary.SetText("/T", names[i]);
                PDFArray kids = new PDFArray();
                kids.Add(top);
                parent.Dictionary.SetArray("/Kids", kids);
                top.Dictionary.SetCosObject("/Parent", parent);
                top = parent;
            }
            return top;
        }

        /// <summary>
        /// Splits a field that is merged with its widget: a field without /Kids gets a new widget
        /// kid that takes over the annotation entries. Returns that widget, or null when the field
        /// already has kids.
        /// </summary>
        internal static PDFCosObject Process(PDFCosObject fieldObject)
        {
            if (fieldObject.Dictionary.GetArray("/Kids", null) != null)
                return null;
            PDFArray kids = new PDFArray();
            fieldObject.Dictionary.SetArray("/Kids", kids);
            PDFCosObject widget = new PDFCosObject();
            widget.Dictionary.SetName("/Type", "/Annot");
            widget.Dictionary.SetName("/Subtype", "/Widget");
            widget.Dictionary.SetCosObject("/Parent", fieldObject);
            kids.Add(widget);
            foreach (string key in new string[] { "/Type", "/Subtype", "/Rect", "/AP", "/AS", "/F", "/MK", "/BS", "/P" })
            {
                PDFObject value = fieldObject.Dictionary[key];
                if (value != null)
                {
                    fieldObject.Dictionary.RemoveItem(key);
                    widget.Dictionary[key] = value;
                }
            }
            return widget;
        }

        /// <summary>
        /// Adds the terminal fields of a /Fields or /Kids array to the collection, descending into
        /// field hierarchies. A field whose first kid is an unnamed widget is terminal.
        /// </summary>
        internal static void Process(PDFArray fieldsArray, PDFFieldCollection fields)
        {
            for (int i = 0; i < fieldsArray.Length; i++)
            {
                PDFCosObject fieldObject = fieldsArray.GetCosObject(i);
                if (fieldObject == null)
                    continue;
                PDFArray kids = fieldObject.Dictionary.GetArray("/Kids", null);
                bool hasChildFields = kids != null && kids.Length > 0;
                if (hasChildFields)
                {
                    PDFCosObject firstKid = kids.GetCosObject(0);
                    hasChildFields = firstKid == null || firstKid.Dictionary.GetText("/Subtype", "") != "/Widget" || firstKid.Dictionary.GetText("/T", "") != "";
                }
                if (hasChildFields)
                    Process(kids, fields);
                else
                {
                    PDFField field = CreateField(fieldObject, false);
                    if (field != null)
                        fields.AddFieldIfAbsent(field);
                }
            }
        }

        /// <summary>
        /// Returns the field's default appearance string, taken from the nearest ancestor that has
        /// one when the field has none, or "".
        /// </summary>
        internal static string GetDefaultAppearance(PDFDictionary fieldDictionary)
        {
            PDFDictionary current = fieldDictionary;
            string defaultAppearance = "";
            while (defaultAppearance == "" && current != null)
            {
                defaultAppearance = current.GetText("/DA", "");
                current = current.GetDictionary("/Parent", null);
            }
            return defaultAppearance;
        }

        /// <summary>
        /// Returns the font resource of the field or of its nearest ancestor (/DR /Font) with the
        /// name, else with the standard Helvetica or Times names, or null.
        /// </summary>
        internal static PDFCosObject FindFontResource(PDFCosObject fieldObject, string fontName)
        {
            foreach (string name in new string[] { fontName, "/Helv", "/Helvetica", "/TiRo", "/Times-Roman" })
            {
                for (PDFCosObject current = fieldObject; current != null; current = current.Dictionary.GetCosObject("/Parent", null))
                {
                    PDFDictionary fonts = current.Dictionary.GetDictionary("/DR", new PDFDictionary()).GetDictionary("/Font", null);
                    PDFCosObject font = fonts != null ? fonts.GetCosObject(name, null) : null;
                    if (font != null)
                        return font;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the field of a widget annotation: the widget itself when it is merged with its
        /// field (it has /T), else its parent when that has /T, else null.
        /// </summary>
        internal static PDFCosObject FindFieldObject(PDFCosObject annotationObject)
        {
            if (annotationObject.Dictionary.GetText("/T", "") != "")
                return annotationObject;
            PDFCosObject parent = annotationObject.Dictionary.GetCosObject("/Parent", null);
            if (parent != null && parent.Dictionary.GetText("/T", "") != "")
                return parent;
            return null;
        }

        /// <summary>
        /// Creates the field object of the type that /FT and /Ff (inherited from the ancestors
        /// when absent) give. Its name is the dotted chain of the /T entries; a field without /T
        /// gives null.
        /// </summary>
        internal static PDFField CreateField(PDFCosObject fieldObject, bool isPageExtraction)
        {
            string fieldType = "";
            int flags = -1;
            List<string> names = new List<string>();
            for (PDFCosObject current = fieldObject; current != null; current = current.Dictionary.GetCosObject("/Parent", null))
            {
                if (fieldType == "")
                    fieldType = current.Dictionary.GetText("/FT", "");
                if (flags == -1)
                    flags = current.Dictionary.GetInt("/Ff", -1);
                string partialName = current.Dictionary.GetText("/T", "");
                if (partialName != "")
                    names.Insert(0, partialName);
            }
            if (fieldObject.Dictionary.GetText("/T", "") == "")
                return null;
            if (flags == -1)
                flags = 0;
            string name = string.Join(".", names.ToArray());

            switch (fieldType)
            {
                case "/Tx":
                    return new PDFTextBoxField(name, fieldObject, isPageExtraction);
                case "/Btn":
                    if ((flags & FFPushButton) != 0)
                        return new PDFPushButtonField(name, fieldObject, isPageExtraction);
                    if ((flags & FFRadio) != 0)
                        return new PDFRadioButtonListField(name, fieldObject, isPageExtraction);
                    return new PDFCheckBoxField(name, fieldObject, isPageExtraction);
                case "/Ch":
                    if ((flags & FFCombo) != 0)
                        return new PDFDropDownListField(name, fieldObject, isPageExtraction);
                    return new PDFListBoxField(name, fieldObject, isPageExtraction);
                case "/Sig":
                    return new PDFSignatureField(name, fieldObject, isPageExtraction);
            }
            PDFField unknownField = new PDFField(name);
            unknownField.FieldObject = fieldObject;
            return unknownField;
        }

        /// <summary>
        /// Returns a new object with a copy of the dictionary; the objects it refers to are shared.
        /// </summary>
        internal static PDFCosObject AddCosObject(PDFCosObject cosObject)
        {
            return new PDFCosObject(cosObject.Dictionary.GetSelf() as PDFDictionary);
        }
    }
}

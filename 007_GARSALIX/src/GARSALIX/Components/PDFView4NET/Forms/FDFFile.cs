/*
 * Reads an FDF form-data file and exposes its fields, and models PDF form fields, including check
 * boxes, that can take those values. FDFFile parses the FDF root's /FDF dictionary into flat
 * FDFField entries with dotted names and keeps the target PDF name from /F. PDFField wraps a field
 * dictionary: it works out its qualified name from the /Parent chain, reads and writes the /Ff
 * flag bits and the /AA JavaScript actions, and builds widgets by field type. ImportFromFdf turns
 * an FDFField's value and flag entries into changes on a PDFField. PDFCheckBoxField either builds
 * a merged field/widget dictionary from scratch or loads an existing one, then maps values to
 * widget checked states through export values.
 */
using System.IO;
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFView4NET.Actions;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFEngine.PDFObjects;
namespace GARSALIX.Components.PDFView4NET.Forms
{
    public class FDFFile
    {
        /// <summary>
        ///Creates a <see cref="FDFFile"/> from the specified file.
        ///</summary>
        ///
        ///<param name="fileName">
        ///String specifying a file name to parse it as an <see cref="FDFFile"/>.
        ///</param>
        public static FDFFile FromFile(string fileName)
        {
            // The stream is opened read-only while still letting other readers share the file. A
            // non-empty fileName is passed on, so Parse closes this stream once parsing is done.
            FileStream stream
                = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            return FromStream(fileName, stream);
        }

        /// <summary>
        ///Creates an <see cref="FDFFile"/> from the specified stream.
        ///</summary>
        ///
        ///<param name="stream">
        ///Stream containing the data of an FDF form. 
        ///It should be accessible and positioned at the beginning of the data.
        ///</param>
        public static FDFFile FromStream(Stream stream)
        {
            // An empty name tells Parse not to close the stream, so the caller keeps ownership of
            // it.
            return FromStream("", stream);
        }

        /// <summary>
        /// Shared by both public factories. The name is stored before Parse runs because Parse
        /// checks it to decide whether to close the stream. The catch only rethrows, so parse
        /// errors reach the caller with the finally block having run.
        /// </summary>
        internal static FDFFile FromStream(string fileName, Stream stream)
        {
            FDFFile file = new FDFFile();

            file.FileName = fileName;
            try
            {
                file.Parse(stream);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Close currently does nothing, so this step has no effect on the stream itself.
                if (fileName != null)
                    file.Close();
            }

            return file;
        }

        /// <summary>
        /// Empty when the data came from a caller-supplied stream; Parse uses this to leave that
        /// stream open.
        /// </summary>
        string fileName;
        /// <summary>
        /// Flat list of leaf fields filled by ParseFields; parent nodes never appear in it.
        /// </summary>
        FDFFieldCollection fields;
        /// <summary>
        /// Taken from the /F entry of the /FDF dictionary, or empty when that entry is absent.
        /// </summary>
        string pdfFileName;

        protected FDFFile()
        {
            fileName = "";
            fields = new FDFFieldCollection(this);
        }

        internal string FileName
        {
            set { fileName = value; }
        }

        /// <summary>
        /// Closes the opened FDF file.
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Parses the stream as a PDF-syntax document, then reads the field tree and the target
        /// file name out of the root's /FDF dictionary.
        /// </summary>
        void Parse(Stream stream)
        {
            PdfCore.PdfDocument reader = new PdfCore.PdfDocument();
            reader.Parse(stream, null);

            PdfDictionary fdfDict
                = reader.Root.GetDictionary().GetSubDictionary("/FDF", null);

            // /Fields is optional; without it the collection stays empty and only /F is read.
            PdfArray fields = fdfDict.GetArray("/Fields", null);
            if (fields != null)
            {
                ParseFields(fields, "", this.fields);
            }

            pdfFileName = fdfDict.GetObjectText("/F", "");

            // Only streams this class opened itself (from a file name) are closed here.
            if (fileName != "")
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Walks a /Fields or /Kids array recursively, building dotted names. For example, a node
        /// with /T "addr" whose kid has /T "zip" yields one field "addr.zip". Nodes with a
        /// non-empty /Kids array only pass on their name prefix; every leaf is added to the same
        /// flat collection.
        /// </summary>
        internal void ParseFields(PdfArray array, string parentName, FDFFieldCollection fieldArray)
        {
            for (int i = 0; i < array.Length; i++)
            {
                PdfDictionary dict = array.GetDictionary(i);
                string fqName = dict.GetObjectText("/T", "");
                if (parentName != "")
                    fqName = parentName + "." + fqName;

                PdfArray kids = dict.GetArray("/Kids", null);
                if (kids != null && kids.Length != 0)
                {
                    ParseFields(kids, fqName, fieldArray);
                }
                else
                {
                    FDFField field = new FDFField();
                    field.Name = fqName;
                    field.Value = dict.GetObjectText("/V", "");
                    // Absent entries read as long.MaxValue, which ImportFromFdf treats as "not
                    // present". The raw values are stored as they stand: /Ff through SetLeft,
                    // /SetFf through SetTop, /ClrFf through SetRight, /F through SetBottom, /SetF
                    // through SetFlags and /ClrF through SetOrder.
                    field.SetLeft(dict.GetLong("/Ff", long.MaxValue));
                    field.SetTop(dict.GetLong("/SetFf", long.MaxValue));
                    field.SetRight(dict.GetLong("/ClrFf", long.MaxValue));
                    field.SetBottom(dict.GetLong("/F", long.MaxValue));
                    field.SetFlags(dict.GetLong("/SetF", long.MaxValue));
                    field.SetOrder(dict.GetLong("/ClrF", long.MaxValue));
                    fieldArray.Add(field);
                }
            }
        }

        /// <summary>
        /// Returns a list of <see cref="FDFField"/> objects in the FDF file.
        /// </summary>
        public FDFFieldCollection Fields { get { return fields; } }

        /// <summary>
        /// The PDF file name specified in FDF file.
        /// </summary>
        public string PDFFileName { get { return pdfFileName; } }
    }

    /// <summary>
    /// A form field backed by a PDF dictionary. Name, value, tooltip, mapping name, flags and
    /// actions are read from and written straight to that dictionary.
    /// </summary>
    public class PDFField : IDisposable
    {
        /// <summary>
        /// Bit masks within the /Ff integer, used by ReadOnly, Required and NoExport.
        /// </summary>
        const int FF_READ_ONLY = 1;
        const int FF_REQUIRED = 2;
        const int FF_NO_EXPORT = 4;

        /// <summary>
        /// Starts with an empty dictionary and the Unknown type. Subclasses set Type before
        /// LoadWidgets, because CreateWidget chooses the widget class from it.
        /// </summary>
        internal PDFField(string name)
        {
            this.name = name;
            this.widgets = new PDFFieldWidgetCollection(this);
            this.type = PDFFieldType.Unknown;
            dict = new PdfStreamObject();
        }

        internal PdfStreamObject GetPdfObject()
        {
            return dict;
        }

        /// <summary>
        /// Binds an existing dictionary and derives the fully qualified name by climbing /Parent.
        /// For example, a node with /T "city" under a parent with /T "address" gives
        /// "address.city". The climb stops at the first ancestor with an empty /T or no /Parent.
        /// The starting node's own /T is read even when empty, and an empty first part is dropped
        /// rather than leaving a leading dot.
        /// </summary>
        internal void LoadPdfObject(PdfStreamObject value)
        {
            dict = value;

            // retrieve name from param value
            string fqName = "";
            PdfStreamObject currentDict = dict;
            bool isFirst = true;
            while (true)
            {
                string partName = currentDict.GetDictionary().GetObjectText("/T", "");
                if (partName == "" && !isFirst)
                {
                    break;
                }
                    

                if (fqName != "")
                    fqName = partName + "." + fqName;
                else
                    fqName = partName;

                PdfStreamObject parentDict
                    = currentDict.GetDictionary().GetStreamObject("/Parent", null);

                isFirst = false;

                if (parentDict == null)
                {
                    break;
                }

                currentDict = parentDict;
            }

            name = fqName;

            // Actions are read only after dict is replaced, since ReadActions reads /AA from the
            // newly bound object.
            this.ReadActions();
        }

        /// <summary>
        /// Stores the result of BuildFieldHierarchy, which the Name setter also refreshes after a
        /// rename.
        /// </summary>
        internal void SetAnnotationObject(PdfStreamObject value)
        {
            mfTop = value;
        }

        /// <summary>
        /// Returns the chain of field dictionaries from the topmost field ancestor down to this
        /// field. For example, field F with parent P and grandparent G gives [G, P, F]. The walk
        /// stops at a node with no parent, at a node that is its own parent, or at a parent holding
        /// a /Fields array; that last parent is not added.
        /// </summary>
        internal List<PdfStreamObject> GetFieldAncestors()
        {
            List<PdfStreamObject> list
                = new List<PdfStreamObject>();
            list.Add(dict);

            PdfStreamObject current = dict;
            while (true)
            {
                PdfStreamObject parent = current.GetDictionary().GetStreamObject("/Parent", null);
                if (parent == null || ReferenceEquals(parent, current))
                {
                    break;
                }

                current = parent;

                PdfArray f
                    = current.GetDictionary().GetArray("/Fields", null);

                if (f != null)
                    break;

                list.Insert(0, current);
            }

            return list;
        }

        /// <summary>
        /// Reads and writes the /Ff integer directly; an absent entry reads as 0. Each flag setter
        /// does a read-modify-write of this value, so other bits are kept. For example, Flags 5
        /// with Required set to true becomes 7.
        /// </summary>
        internal int Flags
        {
            get { return dict.GetDictionary().GetInt("/Ff", 0); }
            set { dict.GetDictionary().SetInt("/Ff", value); }
        }

        /// <summary>
        /// Maps the field type to a widget class. Radio buttons get PDFRadioButtonItem objects and
        /// Unknown gets the plain base widget.
        /// </summary>
        PDFFieldWidget CreateWidget(PdfStreamObject dict)
        {
            PDFFieldWidget widget = null;
            switch (type)
            {
                case PDFFieldType.TextBox: widget = new PDFTextBoxWidget(dict); break;
                case PDFFieldType.PushButton: widget = new PDFPushButtonWidget(dict); break;
                case PDFFieldType.CheckBox: widget = new PDFCheckBoxWidget(dict); break;
                case PDFFieldType.RadioButton: widget = new PDFRadioButtonItem(dict); break;
                case PDFFieldType.DropDownList: widget = new PDFDropDownListWidget(dict); break;
                case PDFFieldType.ListBox: widget = new PDFListBoxWidget(dict); break;
                case PDFFieldType.Signature: widget = new PDFSignatureWidget(dict); break;
                case PDFFieldType.Unknown: widget = new PDFFieldWidget(dict); break;
            }
            return widget;
        }

        /// <summary>
        /// Loads the calculate (/C), format (/F), validate (/V) and keystroke (/K) entries from /AA
        /// as JavaScript actions. Missing entries leave the matching fields unchanged.
        /// </summary>
        void ReadActions()
        {
            PdfDictionary aaDict = GetPdfObject().GetDictionary().GetSubDictionary("/AA", null);
            if (aaDict != null)
            {
                PdfDictionary cDict = aaDict.GetSubDictionary("/C", null);
                if (cDict != null)
                    calculateAction = new PDFJavaScriptAction(cDict);

                PdfDictionary fDict = aaDict.GetSubDictionary("/F", null);
                if (fDict != null)
                    formatAction = new PDFJavaScriptAction(fDict);

                PdfDictionary vDict = aaDict.GetSubDictionary("/V", null);
                if (vDict != null)
                    validateAction = new PDFJavaScriptAction(vDict);

                PdfDictionary kDict = aaDict.GetSubDictionary("/K", null);
                if (kDict != null)
                    keyPressAction = new PDFJavaScriptAction(kDict);
            }
        }

        /// <summary>
        /// Writing a non-null action creates /AA on first use. Writing null removes the key, and
        /// removes /AA itself once it is empty, so no empty additional-actions dictionary is left
        /// in the field.
        /// </summary>
        void WriteAction(string key, PDFAction action)
        {
            if (action != null)
            {
                PdfDictionary aaDict = this.GetPdfObject().GetDictionary().GetSubDictionary("/AA", null);
                if (aaDict == null)
                {
                    aaDict = new PdfDictionary();
                    this.GetPdfObject().GetDictionary().SetDictionaryValue("/AA", aaDict);
                }

                aaDict.SetDictionaryValue(key, action.ActionDictionary);
            }
            else
            {
                PdfDictionary aaDict = this.GetPdfObject().GetDictionary().GetSubDictionary("/AA", null);
                if (aaDict != null)
                {
                    aaDict.Remove(key);
                    if (aaDict.GetCount() == 0)
                        this.GetPdfObject().GetDictionary().Remove("/AA");
                }
            }
        }

        /// <summary>
        /// Applies FDF flag entries. A present /Ff replaces all three flags from its bits and
        /// returns at once, so /SetFf and /ClrFf are then ignored. For example, /Ff 6 gives
        /// ReadOnly false, Required true and NoExport true. Without /Ff, /SetFf only turns bits on.
        /// </summary>
        internal virtual void ImportFromFdf(FDFField field)
        {
            if (field.GetLeft() != long.MaxValue)
            {
                ReadOnly = (field.GetLeft() & 1) == 1;
                Required = (field.GetLeft() & 2) == 2;
                NoExport = (field.GetLeft() & 4) == 4;
                return;
            }
            else if (field.GetTop() != long.MaxValue)
            {
                if ((field.GetTop() & 1) == 1) ReadOnly = true;
                if ((field.GetTop() & 2) == 2) Required = true;
                if ((field.GetTop() & 4) == 4) NoExport = true;
            }

            // /ClrFf runs after /SetFf and overrides it. Only the flags whose bits it lists are
            // cleared, so /ClrFf 1 gives ReadOnly false and leaves Required and NoExport.
            if (field.GetRight() != long.MaxValue)
            {
                if ((field.GetRight() & 1) == 1) ReadOnly = false;
                if ((field.GetRight() & 2) == 2) Required = false;
                if ((field.GetRight() & 4) == 4) NoExport = false;
            }
        }

        /// <summary>
        /// Value goes through the virtual SetFieldValue, so subclasses decide how the XFDF text is
        /// interpreted.
        /// </summary>
        internal virtual void ImportFromXfdf(XFDFField field)
        {
            Value = field.Value;
        }

        internal virtual void ImportStringValue(string value)
        {
            Value = value;
        }

        #region PDFField Members

        /// <summary>
        /// The field's own PDF dictionary; every property reads and writes through it.
        /// </summary>
        PdfStreamObject dict;
        PdfStreamObject mfTop;
        PDFForm form;
        PDFFieldWidgetCollection widgets;
        PDFFieldType type;
        /// <summary>
        /// Protected so that subclasses can set the name after loading without going through the
        /// validating Name setter.
        /// </summary>
        protected string name;
        protected object value;
        protected bool updateInProgress;
        PDFJavaScriptAction keyPressAction;
        PDFJavaScriptAction formatAction;
        PDFJavaScriptAction validateAction;
        PDFJavaScriptAction calculateAction;

        /// <summary>
        /// Gets the form object which this PDF field belongs to.
        /// </summary>
        public PDFForm Form
        {
            get { return form; }
            internal set { form = value; }
        }

        /// <summary>
        /// Returns a <see cref="PDFFieldWidgetCollection"/> object representing the widgets associated with PDF field.
        /// </summary>
        public PDFFieldWidgetCollection Widgets { get { return widgets; } }

        /// <summary>
        /// Returns type of PDF Field.
        /// </summary>
        public PDFFieldType Type
        {
            get { return type; }
            internal set { type = value; }
        }

        /// <summary>
        /// Gets or sets PDF field name.
        /// </summary>
        public string Name 
        {
            get { return name; } 
            set 
            {
                // Assigning the current name again does nothing.
                if (name != value)
                {
                    // Validation runs first, so an invalid name throws before the form or the
                    // dictionary has been touched.
                    this.ValidateName(value);

                    if (Form != null)
                    {
                        // If the form already has a field under the new name, this field is
                        // detached from the form's field list and from each page's field list
                        // before being unlinked.
                        if (Form.Fields[value] != null)
                        {
                            Form.Fields.DetachField(this);
                            for (int i = 0; i < Form.Document.Pages.Count; i++)
                                Form.Document.Pages[i].Fields.DetachField(this);
                        }
                        Form.UnlinkField(this);
                    }
                    // The new /T is written and the hierarchy rebuilt before re-registering, and
                    // the name field is updated last, so the old name is still current while the
                    // form unlinks the field.
                    this.GetPdfObject().GetDictionary().SetString("/T", value);
                    mfTop = PdfFormInternals.FormFieldHelper.BuildFieldHierarchy(dict);
                    if (Form != null)
                        Form.RegisterField(this, value);

                    name = value;
                }
            } 
        }

        /// <summary>
        /// Gets or sets PDF field value.
        /// </summary>
        public object Value
        {
            get { return GetFieldValue(); }
            set { SetFieldValue(value); }
        }

        /// <summary>
        /// Gets or sets the tooltip associated with the form field.
        /// </summary>
        public virtual string Tooltip
        {
            get { return GetPdfObject().GetDictionary().GetObjectText("/TU", ""); }
            // Null is stored as an empty string, so the getter never returns null.
            set { GetPdfObject().GetDictionary().SetString("/TU", value == null ? "" : value); }
        }

        /// <summary>
        /// Gets or sets the export name of this field. This is applicable for import/export FDF/XFDF data.
        /// </summary>
        public string MappingName
        {
            get { return GetPdfObject().GetDictionary().GetObjectText("/TM", ""); }
            // Null is stored as an empty string, matching the getter's default for a missing /TM.
            set { GetPdfObject().GetDictionary().SetString("/TM", value == null ? "" : value); }
        }

        /// <summary>
        /// Gets or sets whether the field's value can change.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                int ff = this.Flags;
                return (ff & FF_READ_ONLY) == FF_READ_ONLY;
            }

            set
            {
                int ff = this.Flags;
                if (value)
                    ff |= FF_READ_ONLY;
                else
                    ff &= ~FF_READ_ONLY;
                this.Flags = ff;
            }
        }

        /// <summary>
        /// Gets or sets whether the field's value is required before exporting the form.
        /// </summary>
        public bool Required
        {
            get
            {
                int ff = this.Flags;
                return (ff & FF_REQUIRED) == FF_REQUIRED;
            }

            set
            {
                int ff = this.Flags;
                if (value)
                    ff |= FF_REQUIRED;
                else
                    ff &= ~FF_REQUIRED;
                this.Flags = ff;
            }
        }

        /// <summary>
        /// Gets or sets whether the field's value can be exported to HTML/FDF/XFDF format.
        /// </summary>
        public bool NoExport
        {
            get
            {
                int ff = this.Flags;
                return (ff & FF_NO_EXPORT) == FF_NO_EXPORT;
            }

            set
            {
                int ff = this.Flags;
                if (value)
                    ff |= FF_NO_EXPORT;
                else
                    ff &= ~FF_NO_EXPORT;
                this.Flags = ff;
            }
        }

        /// <summary>
        /// Gets or sets the key-press JavaScript action associated with the form field.
        /// </summary>
        public PDFJavaScriptAction KeyPressAction
        {
            get
            {
                return keyPressAction;
            }

            set
            {
                keyPressAction = value;
                WriteAction("/K", keyPressAction);
            }
        }

        /// <summary>
        /// Gets or sets the format JavaScript action associated with the form field.
        /// </summary>
        public PDFJavaScriptAction FormatAction
        {
            get
            {
                return formatAction;
            }

            set
            {
                formatAction = value;
                WriteAction("/F", formatAction);
            }
        }

        /// <summary>
        /// Gets or sets the validate JavaScript action associated with the form field.
        /// </summary>
        public PDFJavaScriptAction ValidateAction
        {
            get
            {
                return validateAction;
            }

            set
            {
                validateAction = value;
                WriteAction("/V", validateAction);
            }
        }

        /// <summary>
        /// Gets or sets the calculate JavaScript action associated with the form field.
        /// </summary>
        public PDFJavaScriptAction CalculateAction
        {
            get
            {
                return calculateAction;
            }

            set
            {
                calculateAction = value;
                WriteAction("/C", calculateAction);
            }
        }

        /// <summary>
        /// Returns field's value.
        /// </summary>
        ///
        /// <returns>
        /// A string, <see cref="Boolean"/> or a string array representing field's value.
        /// </returns>
        protected virtual object GetFieldValue()
        {
            // The base field reports /V as text, or an empty string when /V is absent.
            return this.GetPdfObject().GetDictionary().GetObjectText("/V", "");
        }

        /// <summary>
        /// Sets field's value.
        /// </summary>
        ///
        /// <param name="value">
        /// A string, <see cref="Boolean"/> or a string array representing field's value.
        /// </param>
        protected virtual void SetFieldValue(object value)
        {
            // Compares with the current value obtained through GetFieldValue. The new value is
            // written as text: null becomes an empty string and any other object its ToString
            // result.
            if (value != this.Value)
            {
                string vStr = value != null ? value.ToString() : "";
                GetPdfObject().GetDictionary().SetString("/V", vStr);
            }
        }

        /// <summary>
        /// Fills the appearance dictionary of different widgets associated with this PDF field.
        /// </summary>
        protected internal virtual void CreateAppearance()
        {
        }

        /// <summary>
        /// Only applies when the field dictionary is itself the widget annotation. It remembers the
        /// first widget's position in its page's annotation list, binds that widget to the
        /// dictionary from GetOrCreateWidget, and puts the new dictionary back into the page
        /// /Annots array at the same index. The page then keeps the annotation in its original
        /// slot.
        /// </summary>
        internal void RebuildWidgetAnnotations()
        {
            string subType = dict.GetDictionary().GetObjectText("/Subtype", "");
            if (subType == "/Widget")
            {
                int annotIndex = -1;
                if (widgets[0].Page != null)
                    annotIndex = widgets[0].Page.Annotations.IndexOf(widgets[0]);

                PdfStreamObject widgetDict = PdfFormInternals.FormFieldHelper.GetOrCreateWidget(dict);
                if (widgetDict != null)
                {
                    widgets[0].SetPdfObject(widgetDict);
                    if (annotIndex != -1)
                    {
                        PdfArray annotsArray = widgets[0].Page.GetPageDictionary().GetArray("/Annots", null);
                        annotsArray[annotIndex] = widgetDict;
                    }
                }
            }
        }

        /// <summary>
        /// Null or empty names raise ArgumentNullException. Names with a blank segment between
        /// dots, such as "a..b", "a. .b", ".a" or "a.", raise ArgumentException.
        /// </summary>
        internal void ValidateName(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name", "Name cannot be null or empty.");

            string[] paths = name.Split('.');
            foreach (string path in paths)
                if (path.Trim() == "")
                    throw new ArgumentException("Invalid field name \"" + name + "\". Empty string is not allowed between dots (.)", "name");
        }

        /// <summary>
        /// A merged field/widget dictionary yields one widget built from the dictionary itself.
        /// Otherwise each /Kids reference becomes a widget. With no /Kids, the collection stays
        /// empty.
        /// </summary>
        internal void LoadWidgets()
        {
            string subType = dict.GetDictionary().GetObjectText("/Subtype", "");
            if (subType == "/Widget")
            {
                PDFFieldWidget widget = CreateWidget(dict);
                widgets.Add(widget);
            }
            else
            {
                PdfArray kids = dict.GetDictionary().GetArray("/Kids", null);
                if (kids != null)
                {
                    for (int i = 0; i < kids.Length; i++)
                    {
                        PdfStreamObject widgetDict = kids.GetReference(i);
                        PDFFieldWidget widget = CreateWidget(widgetDict);
                        widgets.Add(widget);
                    }
                }
            }
        }

        /// <summary>
        /// Releases all the resources used by the current instance of the <see cref="PDFField"/> class.
        /// </summary>
        public void Dispose()
        {
            // After this, members that reach the dictionary through GetPdfObject have no object to
            // work on.
            form = null;
            dict = null;
        }

        #endregion
    }

    /// <summary>
    /// Check-box field whose value is the export value of whichever widget is checked.
    /// </summary>
    public class PDFCheckBoxField : PDFField
    {
        /// <summary>
        /// Builds a new merged field/widget dictionary: a button type, a zero-sized rectangle, the
        /// print flag, /V and /AS both /Off, and an /AP /N dictionary with a /Yes placeholder
        /// entry. Type is set before LoadWidgets, so the single widget created is a
        /// PDFCheckBoxWidget and the casts below succeed. The widget is then given default
        /// appearances, ZapfDingbats at size 0, black border and text on white, export value "Yes",
        /// and a checked state.
        /// </summary>
        public PDFCheckBoxField(string name)
            : base(name)
        {
            ValidateName(name);

            this.Type = PDFFieldType.CheckBox;
            this.GetPdfObject().GetDictionary().SetName("/FT", "/Btn");
            this.GetPdfObject().GetDictionary().SetString("/T", name);
            this.GetPdfObject().GetDictionary().SetName("/Type", "/Annot");
            this.GetPdfObject().GetDictionary().SetName("/Subtype", "/Widget");
            this.GetPdfObject().GetDictionary().SetName("/H", "/I");
            this.GetPdfObject().GetDictionary().SetName("/AS", "/Off");
            this.GetPdfObject().GetDictionary().SetName("/V", "/Off");
            double[] arr = new double[4];
            PdfArray rect = new PdfArray(arr);
            this.GetPdfObject().GetDictionary().SetArray("/Rect", rect);
            this.GetPdfObject().GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);
            PdfDictionary normalDict = new PdfDictionary();
            normalDict.SetObject("/Yes", new PdfNull());
            PdfDictionary wDict = new PdfDictionary();
            wDict.SetDictionaryValue("/N", normalDict);
            this.GetPdfObject().GetDictionary().SetDictionaryValue("/AP", wDict);
            this.SetAnnotationObject(PdfFormInternals.FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            this.LoadWidgets();

            (Widgets[0] as PDFCheckBoxWidget).CheckedNormalAppearance = new PDFAnnotationAppearance();
            (Widgets[0] as PDFCheckBoxWidget).UncheckedNormalAppearance = new PDFAnnotationAppearance();
            Widgets[0].Font = new PDFFont(PDFFontFace.ZapfDingbats, 0);
            Widgets[0].BackColor = new PDFRgbColor(255, 255, 255);
            Widgets[0].BorderColor = new PDFRgbColor(0, 0, 0);
            Widgets[0].BorderWidth = 1.0;
            Widgets[0].TextColor = new PDFRgbColor(0, 0, 0);
            (Widgets[0] as PDFCheckBoxWidget).ExportValue = "Yes";
            (Widgets[0] as PDFCheckBoxWidget).CheckSymbolStyle = PDFCheckSymbolStyle.Check;
            (Widgets[0] as PDFCheckBoxWidget).Checked = true;
        }

        /// <summary>
        /// Loads an existing dictionary. LoadPdfObject derives the qualified name from /Parent.
        /// When isTop is set, that derived name is replaced by the name passed in, and the
        /// annotation hierarchy is built for this object.
        /// </summary>
        internal PDFCheckBoxField(string name, PdfStreamObject dict, bool isTop)
            :base(name)
        {
            this.Type = PDFFieldType.CheckBox;
            this.LoadPdfObject(dict);
            if (isTop)
            {
                this.name = name;
                this.SetAnnotationObject(PdfFormInternals.FormFieldHelper.BuildFieldHierarchy(this.GetPdfObject()));
            }
            this.LoadWidgets();
        }

        /// <summary>
        /// Checks or unchecks the check box myField.
        /// </summary>
        ///
        /// <returns>
        /// True if the myField is checked, for False otherwise.
        /// </returns>
        public bool Checked
        {
            // True if any widget is checked; false when there are no widgets.
            get
            {
                bool retval = false;
                for (int i = 0; i < Widgets.Count; i++)
                {
                    PDFCheckBoxWidget widget
                        = Widgets[i] as PDFCheckBoxWidget;

                    retval = retval || widget.Checked;
                }
                return retval;
            }
            // Applies the same state to every widget.
            set
            {
                for (int i = 0; i < Widgets.Count; i++)
                {
                    PDFCheckBoxWidget widget
                        = Widgets[i] as PDFCheckBoxWidget;

                    widget.Checked = value;
                }
            }
        }

        /// <summary>
        /// Returns the export value of the first checked widget in collection order, or an empty
        /// string when none is checked.
        /// </summary>
        protected override object GetFieldValue()
        {
            for (int i = 0; i < Widgets.Count; i++)
            {
                PDFCheckBoxWidget widget
                    = Widgets[i] as PDFCheckBoxWidget;

                if (widget.Checked)
                    return widget.ExportValue;
            }
            return "";
        }

        /// <summary>
        /// Null unchecks every widget, and a Boolean sets every widget to that state. Any other
        /// value is compared as text with each widget's export value. For example, "Yes" checks
        /// only the first widget exporting "Yes". When nothing matches, all widgets stay unchecked.
        /// </summary>
        protected override void SetFieldValue(object value)
        {
            if (value == null)
            {
                Checked = false;
                return;
            }

            if (value.GetType() == typeof(System.Boolean))
            {
                Checked = (bool)value;
                return;
            }

            string strVal = value.ToString();
            Checked = false;
            for (int i = 0; i < Widgets.Count; i++)
            {
                PDFCheckBoxWidget widget
                    = Widgets[i] as PDFCheckBoxWidget;

                if (widget.ExportValue == strVal)
                {
                    widget.Checked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Lifts ReadOnly while the value is set and restores it afterwards, before the base class
        /// applies the FDF flag entries. FDF check-box values arrive as names, so a leading slash
        /// is stripped: "/Yes" becomes "Yes". An empty value leaves the current state alone.
        /// </summary>
        internal override void ImportFromFdf(FDFField field)
        {
            bool flag = this.ReadOnly;
            this.ReadOnly = false;

            if (field.Value.Length > 0)
            {
                int leadIdx = field.Value.StartsWith("/") ? 1 : 0;
                this.Value = field.Value.Substring(leadIdx);
            }

            this.ReadOnly = flag;

            base.ImportFromFdf(field);
        }

        /// <summary>
        /// The XFDF value is set as it stands, with no slash stripping. ReadOnly is lifted and
        /// restored around the assignment as in ImportFromFdf, and no flags are imported.
        /// </summary>
        internal override void ImportFromXfdf(XFDFField field)
        {
            bool flag = this.ReadOnly;
            this.ReadOnly = false;

            this.Value = field.Value;

            this.ReadOnly = flag;
        }
    }
}

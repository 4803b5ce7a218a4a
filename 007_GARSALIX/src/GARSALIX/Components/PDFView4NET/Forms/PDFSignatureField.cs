using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using PdfFormInternals;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// <i>PDFSignatureField</i> represents the signature field - special type of field contained in the interactive form.
    /// This type of field used to hold digital signature in the PDF document. It may contain a visible signature and allow restrict changes
    /// after the document had been signed.
    /// </summary>
    /// <example>
    /// <code language="CS">
    /// PDFDocument document = new PDFDocument("signature\\sigflags.pdf");
    /// document.Form.Flags |= PDFFormFlags.SignaturesExist | PDFFormFlags.AppendOnly;
    /// 
    /// PDFForm form = document.AcroForm;
    /// PDFSignatureFieldWidget widget = new PDFSignatureFieldWidget(form);
    /// widget.Visible = false;
    /// form.Fields.Add(new PDFSignatureField("signature", widget));
    /// PDFRectangle rect = new PDFRectangle();
    /// 
    /// document.ApplyPermission("user_pass", "ownre_pass", true, false, false, false, false, false);
    /// 
    /// document.Save("result.pdf");
    /// document.Close();
    /// </code>
    /// </example>
    public class PDFSignatureField : PDFField
    {
        #region fields
        private PDFDigitalSignature fieldSignature;
        private PDFSignatureLockFieldAction fieldSignatureLockFieldAction;
        #endregion
        
        #region constructors
        #region public
        /// <summary>
        /// Initialize new instance of the <b>PDFSignatureField</b> class.
        /// </summary>
        /// <param name="name">Field name</param>
        public PDFSignatureField(string name)
            : base(name)
        {
            ValidateName(name);
            Type = PDFFieldType.Signature;

            // A new signature field merges the field and its widget annotation in one dictionary,
            // with an empty /Rect and the print flag set.
            GetPdfObject().GetDictionary().SetName("/FT", "/Sig");
            GetPdfObject().GetDictionary().SetString("/T", name);
            GetPdfObject().GetDictionary().SetName("/Type", "/Annot");
            GetPdfObject().GetDictionary().SetName("/Subtype", "/Widget");
            GetPdfObject().GetDictionary().SetArray("/Rect", new PdfArray(new double[] { 0, 0, 0, 0 }));
            GetPdfObject().GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);

            SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(GetPdfObject()));
            LoadWidgets();
        }
        #endregion

        #region internal
        internal PDFSignatureField(string name, PdfStreamObject indirectObject, bool createWidgetFromCoreField)
            : base(name)
        {
            // Unlike the public constructor, this one does not validate the name.
            Type = PDFFieldType.Signature;

            LoadPdfObject(indirectObject);

            // The lock dictionary and the signature value are wrapped only when they are present
            // in the loaded object.
            PdfStreamObject lkobj = GetPdfObject().GetDictionary().GetStreamObject("/Lock", null);
            if (lkobj != null)
                fieldSignatureLockFieldAction = new PDFSignatureLockFieldAction(lkobj);

            if (createWidgetFromCoreField)
                SetAnnotationObject(FormFieldHelper.BuildFieldHierarchy(GetPdfObject()));

            PdfStreamObject sigobj = GetPdfObject().GetDictionary().GetStreamObject("/V", null);
            if (sigobj != null)
                fieldSignature = new PDFDigitalSignature(sigobj);

            LoadWidgets();
        }
        #endregion
        #endregion

        #region properties
        #region public
        /// <summary>
        /// Gets or sets the signature for this field.
        /// </summary>
        public PDFDigitalSignature Signature
        {
            get
            {
                return fieldSignature;
            }
            set
            {
                fieldSignature = value;
                // Setting null removes /V. Any other value writes the signature object into /V.
                if (fieldSignature == null)
                    GetPdfObject().GetDictionary().Remove("/V");
                else
                    GetPdfObject().GetDictionary().SetStreamObject("/V", fieldSignature.GetSignatureObject());

                // Every widget is told to refresh, because the visible signature depends on /V.
                for (int i = 0; i < Widgets.Count; i++)
                    Widgets[i].NotifyPropertyChanged("Signature", true);
            }
        }

        /// <summary>
        /// Gets or sets the signature lock action
        /// </summary>
        public PDFSignatureLockFieldAction LockFieldAction
        {
            get
            {
                return fieldSignatureLockFieldAction;
            }
            set
            {
                fieldSignatureLockFieldAction = value;

                if (fieldSignatureLockFieldAction == null)
                    GetPdfObject().GetDictionary().Remove("/Lock");
                else
                    GetPdfObject().GetDictionary()["/Lock"] = fieldSignatureLockFieldAction.GetLockObject();
            }
        }
        #endregion
        #endregion

        #region methods
		#region internal
		protected internal override void CreateAppearance()
		{
            // This reads Widgets[0] and so needs at least one widget. Only that first widget gets
            // an appearance.
            PDFSignatureWidget sw = Widgets[0] as PDFSignatureWidget;
			// An unsigned field has no appearance.
			if (fieldSignature == null)
			{
				sw.Appearance = null;
				return;
			}

            sw.CreateAppearance();
		}
		#endregion
		#endregion
	}
}

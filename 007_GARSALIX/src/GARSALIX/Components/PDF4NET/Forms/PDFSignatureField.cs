/*
 * Wraps a signature form field whose merged field and widget dictionary holds the signature value
 * under /V and an optional lock action under /Lock. The public constructor builds a new
 * dictionary, and the internal one reads /Lock and /V from an existing one. The Signature and
 * LockFieldAction setters write their value into the dictionary or remove the entry when given
 * null. Changing the signature also rebuilds the appearance of the first widget.
 */
using System;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;

namespace GARSALIX.Components.PDF4NET.Forms
{
	public class PDFSignatureField : PDFField
	{
		PDFDigitalSignature signature = null;
        PDFSignatureLockFieldAction signatureLockFieldAction = null;

		public PDFSignatureField(string name) : base(name)
		{
			// The name is validated before any dictionary entry is written.
			ValidateName(name);

            Type = PDFFieldType.Signature;
            FieldObject.Dictionary.SetName("/FT", "/Sig");
            FieldObject.Dictionary.SetText("/T", name);
            FieldObject.Dictionary.SetName("/Type", "/Annot");
            FieldObject.Dictionary.SetName("/Subtype", "/Widget");
            //default rectangle
            double[] values = new double[] { 0, 0, 0, 0 };
            PDFArray arr = new PDFArray(values);
            FieldObject.Dictionary.SetArray("/Rect", arr);
            FieldObject.Dictionary.SetInteger("/F", (int)PDFAnnotationFlags.Print);
            //top parent object
            TopParentObject = Content.ActionHandler.AddNewFieldWidgetParent(FieldObject);

            LoadWidgets();
        }

        internal PDFSignatureField(string name, PDFCosObject fieldObject, bool isPageExtraction)
            : base(name)
        {
            Type = PDFFieldType.Signature;
            FieldObject = fieldObject;
			//lock object
			PDFCosObject lockObject = FieldObject.Dictionary.GetCosObject("/Lock", (PDFCosObject)null);
			if (lockObject != null) signatureLockFieldAction = new PDFSignatureLockFieldAction(lockObject);
            if(isPageExtraction)
                //top parent object
                TopParentObject = Content.ActionHandler.AddNewFieldWidgetParent(FieldObject);
			
            PDFCosObject cosObject = FieldObject.Dictionary.GetCosObject("/V", (PDFCosObject)null);
			// The signature is wrapped only when /V is present, so Signature stays null for an
			// unsigned field.
			if(cosObject != null) signature = new PDFDigitalSignature(cosObject);

            LoadWidgets();
        }

		/// <summary>
		/// Gets or sets signature for signature field.
		/// </summary>
		public PDFDigitalSignature Signature
		{
			get
			{
				return signature;
			}
			set
			{
				signature = value;
				if(signature == null)
					FieldObject.Dictionary.RemoveItem("/V");
				else
					FieldObject.Dictionary.SetCosObject("/V", signature.SignatureObject);
                
				// The appearance follows every assignment, and setting null clears the widget
				// appearance.
				CreateAppearance();
			}
		}

		public PDFSignatureLockFieldAction LockFieldAction
		{
			get
			{
				return signatureLockFieldAction;
			}
			set
			{
				signatureLockFieldAction = value;
				if(signatureLockFieldAction == null)
					FieldObject.Dictionary.RemoveItem("/Lock");
				else
					FieldObject.Dictionary["/Lock"] = signatureLockFieldAction.RawLockAction;
			}
		}

        /// <summary>
        /// Creates field appearance.
        /// </summary>
        protected internal override void CreateAppearance()
        {
            // Only the first widget is updated.
            PDFSignatureWidget sigWidget = Widgets[0] as PDFSignatureWidget;
            if (signature == null)
            {
                sigWidget.Appearance = null;
                return;
            }

            sigWidget.RebuildStandardAppearance();
        }
	}
}

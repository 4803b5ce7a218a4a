/*
 * Represents a barcode annotation whose picture is drawn from a PDFBarcode into its own appearance
 * stream. Setting Barcode resizes the display rectangle to the barcode size. CreateAppearance then
 * draws the barcode and stores it through the Appearance setter, which writes /AP and marks the
 * appearance as non-standard. Rotation and rectangle changes set hasAppearanceChanged. For copy
 * and paste, the rotation is saved relative to the page under /GARSALIX:DisplayRotation, and
 * ApplyDisplayRectangle turns it back into an absolute rotation on the target page.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics.Barcodes;
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	[Serializable]
	public class PDFBarcodeAnnotation : PDFMarkupAnnotation, ISerializable
	{
		private PDFBarcode barcode;

		public PDFBarcodeAnnotation()
		{
			GetDictionary().SetName("/Subtype", "/Barcode");
			GetDictionary().SetName("/Name", "/Barcode");
			annotationType = PDFAnnotationType.Barcode;
		}

		internal PDFBarcodeAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
		{
			annotationType = PDFAnnotationType.Barcode;
			PdfDictionary apDict = GetDictionary().GetSubDictionary("/AP", null);
			if (apDict != null)
			{
				// When loading, only the normal (/N) appearance is wrapped. A missing /AP, or an
				// /N that is not a stream, leaves appearance unset.
				PdfStreamObject rolHex = apDict["/N"] as PdfStreamObject;
				if (rolHex != null)
				{
					appearance = new PDFAnnotationAppearance(rolHex);
				}
			}
		}

		protected PDFBarcodeAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			annotationType = PDFAnnotationType.Barcode;
		}

		public override PDFAnnotationAppearance Appearance
		{
			get
			{
				return appearance;
			}
			set
			{
				if ((object)appearance != value)
				{
					appearance = value;
					if (appearance != null)
					{
						PdfDictionary appearanceDict = new PdfDictionary();
						// The same appearance dictionary is used for both the normal and the down
						// state.
						appearanceDict["/N"] = appearance.GetAnnotationDictionary();
						appearanceDict["/D"] = appearance.GetAnnotationDictionary();
						GetDictionary()["/AP"] = appearanceDict;
						appearance.Rotation = Rotation;
						GetDictionary().SetName("/Name", "/Barcode");
						isStandardAppearance = false;
					}
					else
					{
						// Clearing the appearance removes /AP and marks the appearance as standard
						// again.
						GetDictionary()["/AP"] = null;
						GetDictionary().SetName("/Name", "/Barcode");
						isStandardAppearance = true;
					}
					hasAppearanceChanged = true;
					NotifyPropertyChanged("Appearance", isStandardAppearance);
				}
			}
		}

		public override PDFRotationMode Rotation
		{
			get
			{
				return base.Rotation;
			}
			set
			{
				if (value != Rotation)
				{
					// Without a custom appearance the base class handles rotation. Otherwise the
					// rotation goes into the appearance and into /Rotate, and the change is
					// flagged.
					if (appearance == null)
					{
						base.Rotation = value;
					}
					else
					{
						appearance.Rotation = value;
						GetDictionary().SetInt("/Rotate", (int)value);
						hasAppearanceChanged = true;
						NotifyPropertyChanged("Rotation", false);
					}
				}
			}
		}

		public override PDFRectangle PDFRectangle
		{
			get
			{
				return base.PDFRectangle;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");
				}
				// Corners are put in order by swapping, which changes the passed rectangle object
				// itself. For example, LLX 200 and URX 50 become LLX 50 and URX 200.
				if (value.LLX > value.URX)
				{
					double temp = value.LLX;
					value.LLX = value.URX;
					value.URX = temp;
				}
				if (value.LLY > value.URY)
				{
					double temp = value.LLY;
					value.LLY = value.URY;
					value.URY = temp;
				}
				GetDictionary()["/Rect"] = value.GetBoundsArray();
				// Any stored display rectangle is removed whenever /Rect is set directly.
				GetDictionary()["/GARSALIX:DisplayRect"] = null;
				hasAppearanceChanged = true;
				NotifyPropertyChanged("PDFRectangle", false);
			}
		}

		public PDFBarcode Barcode
		{
			get
			{
				return barcode;
			}
			set
			{
				barcode = value;
				DisplayRectangle displayRect = base.DisplayRectangle;
				if (barcode != null && displayRect != null)
				{
					// Keeps the left and top of the current display rectangle and takes width and
					// height from the barcode. Nothing is resized while the barcode or the display
					// rectangle is null.
					base.DisplayRectangle = new DisplayRectangle(displayRect.Left, displayRect.Top, barcode.Width, barcode.Height);
				}
				NotifyPropertyChanged("Barcode", true);
			}
		}

		internal override void CreateAppearance()
		{
			if (barcode != null)
			{
				PDFAnnotationAppearance barcodeApp = new PDFAnnotationAppearance();
				barcodeApp.Width = barcode.Width;
				barcodeApp.Height = barcode.Height;
				// The barcode is drawn at the origin of an appearance sized exactly to it.
				barcodeApp.GetAppearanceData().DrawBarcode(barcode, 0.0, 0.0);
				Appearance = barcodeApp;
			}
			else
			{
				Appearance = null;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		public override void PrepareForCopyPaste()
		{
			base.PrepareForCopyPaste();
			if (page != null)
			{
				int rot = (int)Rotation;
				int pageRot = (int)page.Rotation;
				// Rotation relative to the page, wrapped into 0..359. For example, an annotation
				// at 90 on a page at 270 gives -180, which is stored as 180.
				int newRot = rot - pageRot;
				if (newRot < 0)
				{
					newRot += 360;
				}
				GetDictionary()["/GARSALIX:DisplayRotation"] = new PdfNumber(newRot);
			}
		}

		internal override void ApplyDisplayRectangle()
		{
			base.ApplyDisplayRectangle();
			int displayRotation = GetDictionary().GetInt("/GARSALIX:DisplayRotation", -1);
			if (displayRotation != -1 && page != null)
			{
				int pageRot = (int)page.Rotation;
				// Reverses PrepareForCopyPaste. For example, a stored 180 on a page at 90 gives
				// 270, and on a page at 270 it gives 450, wrapped to 90. A missing key (read as
				// -1) or a null page leaves the rotation unchanged.
				int newRot = pageRot + displayRotation;
				if (newRot >= 360)
				{
					newRot -= 360;
				}
				Rotation = (PDFRotationMode)newRot;
			}
		}
	}
}

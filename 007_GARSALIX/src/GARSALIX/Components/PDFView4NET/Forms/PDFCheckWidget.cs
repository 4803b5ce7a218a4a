/*
 * Backs check box and radio button widgets by reading and writing their annotation dictionary. /AS
 * holds the current state, the /AP subdictionaries /N, /R and /D hold one appearance stream per
 * state, and the export value names the on state. Checked compares /AS with the encoded export
 * value. When set, it walks every widget of the parent field so that widgets sharing an export
 * value turn on together while the rest go to /Off, keeping the field's /V in step. The appearance
 * setters and LoadAppearance move streams between the cached PDFAnnotationAppearance fields and
 * /AP through SetPushButtonAppearance. CreateAppearance redraws the streams and Flate-compresses
 * each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using Cryptography;
using StreamFilters;
using PdfContent;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents a widget in <see cref="PDFCheckBoxField"/> or <see cref="PDFRadioButtonField"/>.
	/// </summary>
	public class PDFCheckWidget : PDFFieldWidget
	{
		/// <summary>
		/// Name of the on state, without its leading slash. It is "Yes" unless the loading
		/// constructor finds another key in /AP /N.
		/// </summary>
		protected string exportValue;
		/// <summary>
		/// Cached off-state normal stream, plus the rollover and down streams for both states. The
		/// on-state normal stream lives in the inherited appearance field instead.
		/// </summary>
		private PDFAnnotationAppearance uncheckedNormalAppearance;
		private PDFAnnotationAppearance checkedRolloverAppearance;
		private PDFAnnotationAppearance uncheckedRolloverAppearance;
		private PDFAnnotationAppearance checkedDownAppearance;
		private PDFAnnotationAppearance uncheckedDownAppearance;

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFCheckWidget"/> class.
		/// </summary>
		public PDFCheckWidget()
		{
			exportValue = "Yes";
		}

		internal PDFCheckWidget(PdfStreamObject pdfAnnotation)
			: base(pdfAnnotation)
		{
			exportValue = "Yes";
			// The export value is taken from the first /N key that is not /Off, dropping its
			// slash, so keys /Off and /Agree give "Agree". With no /AP, no /N, or only /Off, "Yes"
			// stays.
			PdfDictionary apDictionary = GetDictionary().GetSubDictionary("/AP", null);
			if (apDictionary != null)
			{
				PdfDictionary nDictionary = apDictionary.GetSubDictionary("/N", null);
				if (nDictionary != null)
				{
					string[] keys = nDictionary.GetKeys();
					foreach (string key in keys)
					{
						if (key != "/Off")
						{
							exportValue = key.Substring(1);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the /AS name with its slash, or /Off when /AS is absent.
		/// </summary>
		internal string GetAppearanceState()
		{
			return GetDictionary().GetObjectText("/AS", "/Off");
		}

		/// <summary>
		/// Does nothing when the state is unchanged. Otherwise it writes /AS, and writes /V only
		/// when this widget dictionary already has a non-empty /V, so /V is never added here.
		/// </summary>
		internal void SetAppearanceState(string state)
		{
			if (state != GetAppearanceState())
			{
				GetDictionary().SetName("/AS", state);
				if (GetDictionary().GetObjectText("/V", "") != "")
					GetDictionary().SetName("/V", state);
			}
		}

		/// <summary>
		/// Gets or sets the rectangle, in default PDF user space, that locates the annotation on the page.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException" accessor="set">Thrown when set to null.</exception>
		public override PDFRectangle PDFRectangle
		{
			get { return base.PDFRectangle; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");
				}
				// The old rectangle is read before /Rect is overwritten so that the size
				// comparison below sees the previous bounds.
				PDFRectangle oldPDFRectangle = this.PDFRectangle;
				// Swaps the corners in the passed object itself so that LL is the smaller corner;
				// for example, LLX 100 and URX 50 become 50 and 100.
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
				// The notification flag is true only when the width or height changed; a pure move
				// passes false.
				bool differentSize = oldPDFRectangle.Width != value.Width || oldPDFRectangle.Height != value.Height;
				NotifyPropertyChanged("PDFRectangle", differentSize);
			}
		}

		/// <summary>
		/// Gets or sets the check symbol used when widget is checked.
		/// </summary>
		public PDFCheckSymbolStyle CheckSymbolStyle
		{
			get
			{
				// This default is kept when /MK or /CA is missing or holds an unlisted string:
				// Circle for radio button items, Check otherwise.
				PDFCheckSymbolStyle ret = PDFCheckSymbolStyle.Check;
				if (this is PDFRadioButtonItem)
					ret = PDFCheckSymbolStyle.Circle;

				PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
				if (mkDictionary != null)
				{
					// Each one-character /CA string maps to one style. The setter below writes the
					// same strings, so the two switches must stay matched.
					switch (mkDictionary.GetObjectText("/CA", ""))
					{
						case "4":
							ret = PDFCheckSymbolStyle.Check;
							break;
						case "l":
							ret = PDFCheckSymbolStyle.Circle;
							break;
						case "8":
							ret = PDFCheckSymbolStyle.Cross;
							break;
						case "6":
							ret = PDFCheckSymbolStyle.Cross2;
							break;
						case "7":
							ret = PDFCheckSymbolStyle.Cross3;
							break;
						case "-":
							ret = PDFCheckSymbolStyle.Dash;
							break;
						case "u":
							ret = PDFCheckSymbolStyle.Diamond;
							break;
						case "n":
							ret = PDFCheckSymbolStyle.Square;
							break;
						case "H":
							ret = PDFCheckSymbolStyle.Star;
							break;
					}
				}
				return ret;
			}
			set
			{
				if (value != PDFCheckSymbolStyle.Undefined)
				{
					PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
					if (mkDictionary == null)
					{
						mkDictionary = new PdfDictionary();
						GetDictionary().SetDictionaryValue("/MK", mkDictionary);
					}
					// Styles not listed in the switch fall back to the Check string.
					string style = "4";
					switch (value)
					{
						case PDFCheckSymbolStyle.Check:
							style = "4";
							break;
						case PDFCheckSymbolStyle.Circle:
							style = "l";
							break;
						case PDFCheckSymbolStyle.Cross:
							style = "8";
							break;
						case PDFCheckSymbolStyle.Cross2:
							style = "6";
							break;
						case PDFCheckSymbolStyle.Cross3:
							style = "7";
							break;
						case PDFCheckSymbolStyle.Dash:
							style = "-";
							break;
						case PDFCheckSymbolStyle.Diamond:
							style = "u";
							break;
						case PDFCheckSymbolStyle.Square:
							style = "n";
							break;
						case PDFCheckSymbolStyle.Star:
							style = "H";
							break;
					}
					mkDictionary.SetString("/CA", style);
				}
				else
				{
					// Undefined removes /CA, and also /MK once it is left empty, so the getter
					// falls back to its default.
					PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
					if (mkDictionary != null)
					{
						mkDictionary.Remove("/CA");
						if (mkDictionary.GetCount() == 0)
							GetDictionary().Remove("/MK");
					}
				}
				// Notifies with true on both paths, even when the stored value did not change.
				NotifyPropertyChanged("CheckSymbolStyle", true);
			}
		}

		/// <summary>
		/// Gets or sets on state value of the <see cref="PDFFieldWidget"/> object.
		/// </summary>
		public string ExportValue
		{
			get { return exportValue; }
			set
			{
				// A null or empty value is rejected before anything is changed.
				if (value == null || value.Length == 0)
					throw new ArgumentException("ExportValue cannot be null or an empty string for a check widget.");
				// The checked state is saved before renaming, because Checked compares /AS with
				// the export value and would read false once exportValue changes.
				bool oldChecked = Checked;
				string oldValue = "/" + StreamDecoder.EncodeName(exportValue);
				exportValue = value;
				string newValue = "/" + StreamDecoder.EncodeName(exportValue);
				PdfDictionary apDictionary = GetDictionary().GetSubDictionary("/AP", null);
				if (apDictionary != null)
				{
					PdfDictionary nDictionary = apDictionary.GetSubDictionary("/N", null);
					if (nDictionary != null)
					{
						// Moves the /N entry from the old encoded name to the new one, then
						// reapplies the saved state. Going from "Yes" to "Agree" with /AS /Yes,
						// Checked now reads false, so setting it true writes /AS /Agree. Without
						// /AP /N, only the field changes.
						PdfObject nValue = nDictionary.GetObject(oldValue);
						nDictionary.Remove(oldValue);
						nDictionary.SetObject(newValue, nValue);
						Checked = oldChecked;
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets whether the check widget is checked.
		/// </summary>
		public bool Checked
		{
			// The export value passes through EncodeName so names with characters not allowed in
			// a PDF name still match /AS.
			get { return this.GetAppearanceState() == "/" + StreamDecoder.EncodeName(this.ExportValue); }
			set
			{
				// Without a parent field there is no /V to update and no sibling widgets, so the
				// call is ignored.
				if (Field == null) return;
				PdfStreamObject fieldDict = Field.GetPdfObject();
				// When the field object has no /T, /V is read and written on its /Parent instead.
				if (fieldDict.GetDictionary().GetObjectText("/T", "") == "")
					fieldDict = fieldDict.GetDictionary().GetStreamObject("/Parent", null);
				if (value != Checked)
				{
					// Checking first resets /V to /Off. It then turns on every widget whose export
					// value matches this one and turns all others off, so /V ends as the on name
					// when any widget matched.
					if (value == true)
					{
						fieldDict.GetDictionary().SetName("/V", "/Off");
						for (int i = 0; i < Field.Widgets.Count; i++)
						{
							PDFCheckWidget widget = Field.Widgets[i] as PDFCheckWidget;
							if (widget.ExportValue == this.ExportValue)
							{
								widget.SetAppearanceState("/" + StreamDecoder.EncodeName(this.ExportValue));
								fieldDict.GetDictionary().SetName("/V", widget.GetAppearanceState());
							}
							else
								widget.SetAppearanceState("/Off");
							// Each widget is flagged for redraw and raises its own Checked
							// notification.
							widget.SetAppearanceChanged(true);
							widget.NotifyPropertyChanged("Checked");
						}
					}
					else
					{
						// Unchecking touches only widgets with this export value. /V is reset to
						// /Off only if it still names their state, so a selection held by another
						// value is kept.
						for (int i = 0; i < Field.Widgets.Count; i++)
						{
							PDFCheckWidget widget = Field.Widgets[i] as PDFCheckWidget;
							if (widget.ExportValue == this.ExportValue)
							{
								if (fieldDict.GetDictionary().GetObjectText("/V", "") == widget.GetAppearanceState())
									fieldDict.GetDictionary().SetName("/V", "/Off");
								widget.SetAppearanceState("/Off");
								widget.SetAppearanceChanged(true);
								widget.NotifyPropertyChanged("Checked");
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields normal appearance stream for the on state.
		/// </summary>
		public PDFAnnotationAppearance Appearance
		{
			// The setter routes through CheckedNormalAppearance so that /AP /N is written too.
			get { return appearance; }
			set { CheckedNormalAppearance = value; }
		}
		/// <summary>
		/// Gets or sets the form fields normal appearance stream for the on state.
		/// </summary>
		public PDFAnnotationAppearance CheckedNormalAppearance
		{
			get { return appearance; }
			set
			{
				if (appearance != value)
				{
					appearance = value;
					// The key passes the export value through EncodeName, like Checked and
					// ExportValue, so it matches /AS.
					SetPushButtonAppearance("/N", "/" + StreamDecoder.EncodeName(this.exportValue), appearance);
					// CreateAppearance clears enableAppearanceChangedNotification so that its own
					// assignments raise no event.
					if (enableAppearanceChangedNotification) NotifyPropertyChanged("CheckedNormalAppearance", false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields normal appearance stream for the off state.
		/// </summary>
		public PDFAnnotationAppearance UncheckedNormalAppearance
		{
			get { return uncheckedNormalAppearance; }
			set
			{
				if (uncheckedNormalAppearance != value)
				{
					uncheckedNormalAppearance = value;
					SetPushButtonAppearance("/N", "/Off", uncheckedNormalAppearance);
					if (enableAppearanceChangedNotification) NotifyPropertyChanged("UncheckedNormalAppearance", false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields rollover appearance stream for the on state.
		/// </summary>
		public PDFAnnotationAppearance CheckedRolloverAppearance
		{
			get { return checkedRolloverAppearance; }
			set
			{
				if (checkedRolloverAppearance != value)
				{
					checkedRolloverAppearance = value;
					// The rollover and down on-state keys use the raw export value, not the
					// EncodeName form used for /N and /AS.
					SetPushButtonAppearance("/R", "/" + this.exportValue, checkedRolloverAppearance);
					NotifyPropertyChanged("CheckedRolloverAppearance", false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields rollover appearance stream for the off state.
		/// </summary>
		public PDFAnnotationAppearance UncheckedRolloverAppearance
		{
			get { return uncheckedRolloverAppearance; }
			set
			{
				if (uncheckedRolloverAppearance != value)
				{
					uncheckedRolloverAppearance = value;
					SetPushButtonAppearance("/R", "/Off", uncheckedRolloverAppearance);
					NotifyPropertyChanged("UncheckedRolloverAppearance", false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields down appearance stream for the on state.
		/// </summary>
		public PDFAnnotationAppearance CheckedDownAppearance
		{
			get { return checkedDownAppearance; }
			set
			{
				if (checkedDownAppearance != value)
				{
					checkedDownAppearance = value;
					SetPushButtonAppearance("/D", "/" + this.exportValue, checkedDownAppearance);
					NotifyPropertyChanged("CheckedDownAppearance", false);
				}
			}
		}
		/// <summary>
		/// Gets or sets the form fields down appearance stream for the off state.
		/// </summary>
		public PDFAnnotationAppearance UncheckedDownAppearance
		{
			get { return uncheckedDownAppearance; }
			set
			{
				if (uncheckedDownAppearance != value)
				{
					uncheckedDownAppearance = value;
					SetPushButtonAppearance("/D", "/Off", uncheckedDownAppearance);
					NotifyPropertyChanged("UncheckedDownAppearance", false);
				}
			}
		}

		/// <summary>
		/// Writes or removes one entry of the /AP subdictionary named by AnnotationMatrixKey (/N,
		/// /R or /D here). A non-null appearance creates /AP and the subdictionary when missing. A
		/// null appearance removes the entry, then the subdictionary if it became empty, but leaves
		/// /AP in place.
		/// </summary>
		private void SetPushButtonAppearance(string AnnotationMatrixKey, string appearanceKey, PDFAnnotationAppearance appearance)
		{
			if (appearance != null)
			{
				PdfDictionary apDictionary = GetDictionary().GetSubDictionary("/AP", null);
				if (apDictionary == null)
				{
					apDictionary = new PdfDictionary();
					GetDictionary().SetDictionaryValue("/AP", apDictionary);
				}
				PdfDictionary nDictionary = apDictionary.GetSubDictionary(AnnotationMatrixKey, null);
				if (nDictionary == null)
				{
					nDictionary = new PdfDictionary();
					apDictionary.SetDictionaryValue(AnnotationMatrixKey, nDictionary);
				}
				nDictionary.SetStreamObject(appearanceKey, appearance.GetAnnotationDictionary());
			}
			else
			{
				PdfDictionary apDictionary = GetDictionary().GetSubDictionary("/AP", null);
				if (apDictionary != null)
				{
					PdfDictionary nDictionary = apDictionary.GetSubDictionary(AnnotationMatrixKey, null);
					if (nDictionary != null)
					{
						nDictionary.Remove(appearanceKey);
						if (nDictionary.GetCount() == 0) apDictionary.Remove(AnnotationMatrixKey);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the cached appearances from /AP. In each of /N, /R and /D, the /Off key fills
		/// the unchecked field and any other key fills the checked one, so with several on keys the
		/// last one read wins. Values that are not streams leave the cache untouched.
		/// </summary>
		internal override void LoadAppearance()
		{
			PdfDictionary apDictionary = GetDictionary().GetSubDictionary("/AP", null);
			if (apDictionary != null)
			{
				PdfDictionary nDictionary = apDictionary.GetSubDictionary("/N", null);
				if (nDictionary != null)
				{
					string[] keys = nDictionary.GetKeys();
					for (int i = 0; i < keys.Length; i++)
					{
						if (keys[i] == "/Off")
						{
							PdfStreamObject appearanceStream = nDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								uncheckedNormalAppearance = new PDFAnnotationAppearance(appearanceStream);
						}
						else
						{
							PdfStreamObject appearanceStream = nDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								appearance = new PDFAnnotationAppearance(appearanceStream);
						}
					}
				}
				PdfDictionary rDictionary = apDictionary.GetSubDictionary("/R", null);
				if (rDictionary != null)
				{
					string[] keys = rDictionary.GetKeys();
					for (int i = 0; i < keys.Length; i++)
					{
						if (keys[i] == "/Off")
						{
							PdfStreamObject appearanceStream = rDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								uncheckedRolloverAppearance = new PDFAnnotationAppearance(appearanceStream);
						}
						else
						{
							PdfStreamObject appearanceStream = rDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								checkedRolloverAppearance = new PDFAnnotationAppearance(appearanceStream);
						}
					}
				}
				PdfDictionary dDictionary = apDictionary.GetSubDictionary("/D", null);
				if (dDictionary != null)
				{
					string[] keys = dDictionary.GetKeys();
					for (int i = 0; i < keys.Length; i++)
					{
						if (keys[i] == "/Off")
						{
							PdfStreamObject appearanceStream = dDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								uncheckedDownAppearance = new PDFAnnotationAppearance(appearanceStream);
						}
						else
						{
							PdfStreamObject appearanceStream = dDictionary.GetStreamObject(keys[i], null);
							if (appearanceStream != null)
								checkedDownAppearance = new PDFAnnotationAppearance(appearanceStream);
						}
					}
				}
			}
		}

		internal override void CreateAppearance()
		{
			// The previous on-state stream has its metafile cleared before the reference is
			// dropped, and a new stream is created.
			if (appearance != null)
			{
				appearance.GetAnnotationDictionary().SetMetafile(null);
				appearance = null;
			}
			// Notifications are switched off around the setter so the redraw raises no
			// CheckedNormalAppearance event; the setter still stores the new stream in /AP /N.
			enableAppearanceChangedNotification = false;
			Appearance = new PDFAnnotationAppearance();
			enableAppearanceChangedNotification = true;
			RenderPushButtenAnnotation(Appearance, "/N", true);

			// The off-state normal stream is reused when present and created otherwise, so both /N
			// entries exist after this call.
			if (uncheckedNormalAppearance != null)
				uncheckedNormalAppearance.GetAnnotationDictionary().SetMetafile(null);
			else
			{
				enableAppearanceChangedNotification = false;
				UncheckedNormalAppearance = new PDFAnnotationAppearance();
				enableAppearanceChangedNotification = true;
			}
			RenderPushButtenAnnotation(uncheckedNormalAppearance, "/N", false);

			// Rollover and down streams are re-rendered only when they already exist; none are
			// created here.
			if (checkedRolloverAppearance != null)
			{
				checkedRolloverAppearance.GetAnnotationDictionary().SetMetafile(null);
				RenderPushButtenAnnotation(checkedRolloverAppearance, "/R", true);
			}
			if (uncheckedRolloverAppearance != null)
			{
				uncheckedRolloverAppearance.GetAnnotationDictionary().SetMetafile(null);
				RenderPushButtenAnnotation(uncheckedRolloverAppearance, "/R", false);
			}
			if (checkedDownAppearance != null)
			{
				checkedDownAppearance.GetAnnotationDictionary().SetMetafile(null);
				RenderPushButtenAnnotation(checkedDownAppearance, "/D", true);
			}
			if (uncheckedDownAppearance != null)
			{
				uncheckedDownAppearance.GetAnnotationDictionary().SetMetafile(null);
				RenderPushButtenAnnotation(uncheckedDownAppearance, "/D", false);
			}
			hasAppearanceChanged = true;
			isStandardAppearance = true;
		}

		/// <summary>
		/// Draws one state's stream and does nothing for an empty rectangle. It sizes the stream
		/// from the rotated rectangle, keeping the old width or height when the new one is not
		/// positive. It then clears the old content, sets /Matrix from the rotation, and draws the
		/// background, the border, and, for the on state only, the symbol inside the area
		/// DrawBorder returns.
		/// </summary>
		private void RenderPushButtenAnnotation(PDFAnnotationAppearance appearance, string appearanceKey, bool isOnState)
		{
			if (this.PDFRectangle.IsEmpty()) return;
			PDFRectangle formRectangle = GetRotatedRectangle();
			if (formRectangle.Width > 0) appearance.Width = formRectangle.Width;
			if (formRectangle.Height > 0) appearance.Height = formRectangle.Height;
			appearance.GetAppearanceData().Reset();
			PdfArray matrix = GetRotationMatrix();
			appearance.GetAnnotationDictionary().GetDictionary().SetArray("/Matrix", matrix);
			DrawBackground(appearance);
			// DrawBorder is told whether this is the /D stream.
			PDFRectangle contentRectangle = DrawBorder(appearance, appearanceKey == "/D");
			if (isOnState) DrawWidgetAnnotationContent(appearance, contentRectangle);
			// Compression runs after all drawing, with no security handler. /Filter is then set to
			// /FlateDecode to match the encoded bytes.
			appearance.GetAppearanceData().GetContent().SetRawStream(StreamDecoder.Encode(appearance.GetAppearanceData().GetContent().GetRawStream(), (StandardSecurityHandler)null, 0));
			appearance.GetAppearanceData().GetContent().GetDictionary().SetName("/Filter", "/FlateDecode");
		}

		private void DrawWidgetAnnotationContent(PDFAnnotationAppearance appearance, PDFRectangle contentRectangle)
		{
			// Insets the area by 2 on each side, changing the passed rectangle itself; an area of
			// 0,0,20,20 becomes 2,2,18,18.
			contentRectangle.LLX = contentRectangle.LLX + 2;
			contentRectangle.LLY = contentRectangle.LLY + 2;
			contentRectangle.URX = contentRectangle.URX - 2;
			contentRectangle.URY = contentRectangle.URY - 2;
			PDFDeviceColor penColor = TextColor;
			// With no text color nothing is drawn, so the on state shows only background and
			// border.
			if (penColor != null)
			{
				MemoryStream content = appearance.GetAppearanceData().GetContent().GetStreamBuffer();
				// Fill and stroke colors are both set, since most symbols are filled paths while
				// the crosses are stroked lines.
				PdfWriter.WriteFillColorSpace(content, penColor);
				PdfWriter.WriteFillColorValue(content, penColor);
				PdfWriter.WriteStrokeColorSpace(content, penColor);
				PdfWriter.WriteStrokeColorValue(content, penColor);

				switch (this.CheckSymbolStyle)
				{
					case PDFCheckSymbolStyle.Check:
						// The four matrices move the origin to the top-left of the area, scale it
						// by the area's size, shift it, and flip the y axis before the fixed path
						// below is filled.
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, 1, contentRectangle.LLX, contentRectangle.URY);
						PdfWriter.WriteTransformMatrix(content, contentRectangle.Width / 11.83, 0, 0, contentRectangle.Height / 11.426, 0, 0);
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, 1, -1.3007813, 1.4000387);
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, -1, 0, 0);
						StreamDecoder.WriteString(content, "12.867188 1.4000387 m 13.130859 1.85707 l 11.414063 3.0699606 9.8232422 4.6051168 8.3583984 6.4625387 c 6.8935547 8.3199606 5.8359375 10.139297 5.1855469 11.920547 c 4.7988281 12.175429 l 4.4648438 12.392226 4.1777344 12.609023 3.9375 12.82582 c 3.8964844 12.614882 3.7822266 12.275039 3.5947266 11.806289 c 3.3925781 11.305312 l 2.953125 10.221328 2.5825195 9.4640036 2.2807617 9.0333395 c 1.9790039 8.6026754 1.6523438 8.3697653 1.3007813 8.334609 c 1.7753906 7.9010153 2.1884766 7.6842184 2.5400391 7.6842184 c 3.0263672 7.6842184 3.5595703 8.3375387 4.1396484 9.6441793 c 4.4560547 10.347304 l 5.4931641 8.4898825 6.7456055 6.778945 8.2133789 5.2144918 c 9.6811523 3.6500387 11.232422 2.3785543 12.867188 1.4000387 f ");
						break;
					case PDFCheckSymbolStyle.Circle:
						PdfWriter.WriteEllipse(content, contentRectangle.LLX, contentRectangle.LLY, contentRectangle.Width, contentRectangle.Height, 0);
						PdfWriter.WriteFillPath(content);
						break;
					case PDFCheckSymbolStyle.Cross:
					// All three cross styles draw the same two diagonals with a line width of 1.
					case PDFCheckSymbolStyle.Cross2:
					case PDFCheckSymbolStyle.Cross3:
						PdfWriter.WriteLineWidth(content, 1);
						PdfWriter.WriteLine(content, contentRectangle.LLX, contentRectangle.LLY, contentRectangle.URX, contentRectangle.URY);
						PdfWriter.WriteLine(content, contentRectangle.LLX, contentRectangle.URY, contentRectangle.URX, contentRectangle.LLY);
						PdfWriter.WriteStrokePath(content);
						break;
					case PDFCheckSymbolStyle.Dash:
						// Draws a bar 2 units tall, inset 2 more on each side and centered
						// vertically; for the 2,2,18,18 area it spans x 4 to 16 and y 9 to 11.
						PdfWriter.WriteRotatedRectangle(content, contentRectangle.LLX + 2, contentRectangle.LLY + (contentRectangle.Height - 2) / 2, contentRectangle.Width - 4, 2, 0);
						PdfWriter.WriteFillPath(content);
						break;
					case PDFCheckSymbolStyle.Diamond:
						// The diamond runs through the midpoints of the four edges and is filled.
						PdfWriter.WriteMoveTo(content, contentRectangle.LLX, contentRectangle.LLY + contentRectangle.Height / 2);
						PdfWriter.WriteLineTo(content, contentRectangle.LLX + contentRectangle.Width / 2, contentRectangle.URY);
						PdfWriter.WriteLineTo(content, contentRectangle.URX, contentRectangle.LLY + contentRectangle.Height / 2);
						PdfWriter.WriteLineTo(content, contentRectangle.LLX + contentRectangle.Width / 2, contentRectangle.LLY);
						PdfWriter.WriteFillPath(content);
						break;
					case PDFCheckSymbolStyle.Square:
						PdfWriter.WriteRotatedRectangle(content, contentRectangle.LLX, contentRectangle.LLY, contentRectangle.Width, contentRectangle.Height, 0);
						PdfWriter.WriteFillPath(content);
						break;
					case PDFCheckSymbolStyle.Star:
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, 1, contentRectangle.LLX, contentRectangle.URY);
						PdfWriter.WriteTransformMatrix(content, contentRectangle.Width / 11.9, 0, 0, contentRectangle.Height / 11.324, 0, 0);
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, 1, -1.7688802, 3.052578);
						PdfWriter.WriteTransformMatrix(content, 1, 0, 0, -1, 0, 0);
						StreamDecoder.WriteString(content, "7.71875 3.052578 m 9.1236982 7.3774481 l 13.66862 7.3774481 l 9.9954424 10.051928 l 11.400391 14.376797 l 7.71875 11.702318 l 4.0371094 14.376797 l 5.4420571 10.051928 l 1.7688802 7.3774481 l 6.3138022 7.3774481 l f");
						break;
				}
			}
		}

		internal override string BuildDefaultAppearance(PDFFontBase field_font, PDFDeviceColor field_color)
		{
			string formFillInString = base.BuildDefaultAppearance(field_font, field_color);
			// When no font is given, the default appearance is prefixed with ZapfDingbats at size
			// 0, which PDF treats as automatic sizing.
			if (field_font == null) formFillInString = "/ZapfDingbats 0 Tf " + formFillInString;
			return formFillInString;
		}
	}
}

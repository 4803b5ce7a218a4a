using System;
using System.Collections.Generic;
using System.Globalization;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using PdfContent;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents <see cref="PDFPushButtonField">Pushbutton Field</see> widget annotation.
	/// This widget shows some text or image which triggers an action when the user clicks the field.
	/// </summary>
	/// <remarks>
	/// <para>
	///		<b>PDFPushButtonWidget</b> implements the appearance and actions of push button widget annotation.
	/// </para>
	/// <para>
	///		<b>PDFPushButtonWidget</b> contains the following appearances: <see cref="PDFAnnotationWidget.Appearance">Normal appearance</see>
	///		(displayed when the cursor is not over the pushbutton) and <see cref="RolloverAppearance">Rollover appearance</see> 
	///		(displayed when the cursor is over the pushbutton).
	///		Both appearances of PDFPushButtonWidget could be contain the <b>PDFTemplate</b> object which allow to us to use the template
	///		as widget appearance. 
	/// </para>
	/// <para>
	///		If there is no <b>Rollover appearance</b> for the pushbutton <b>PDFPushButtonWidget</b> will use the <b>Normal appearance</b>
	///		in place of the missing one.
	/// </para>
	/// <para>
	///		<b>Highlight mode</b> isn’t required if the pushbutton has a <see cref="RolloverAppearance"> rollover appearance </see>.
	///		Otherwise, it specifies the visual effect to be used when the mouse button is pressed or held down inside an active pushbutton’s region.
	/// </para>
	/// </remarks>
	/// <example>
	/// <para>
	///		<code language="CS">
	///			using System;
	///			using GARSALIX.Components.PDFView4NET;
	///			using GARSALIX.Components.PDFView4NET.Forms;
	///			using GARSALIX.Components.PDFView4NET.Graphics;
	///
	///			PDFDocument document = new PDFDocument("button.pdf");
	///			PDFForm form = document.AcroForm;
	///
	///			PDFPushButtonField button = new PDFPushButtonField("My pushbutton field");
	///			button.Widget.Caption = "Press Me !";
	///			button.Widget.PDFRectangle = new PDFRectangle(100, 100, 300, 150);
	///			form.Fields.Add(button);
	///
	///			document.Save("result.pdf");
	///			document.Close();
	///		</code>
	///		or
	///		<code language="VBNET">
	///			Imports System
	///			Imports GARSALIX.Components.PDFView4NET
	///			Imports GARSALIX.Components.PDFView4NET.Forms
	///			Imports GARSALIX.Components.PDFView4NET.Graphics
	///
	///			Dim document As PDFDocument = New PDFDocument("button.pdf")
	///			Dim form As PDFForm = document.AcroForm
	///
	///			Dim button As PDFPushButtonField = New PDFPushButtonField("My pushbutton field")
	///			button.Widget.Caption = "Press Me !"
	///			button.Widget.PDFRectangle = New PDFRectangle(100, 100, 300, 150)
	///			form.Fields.Add(button)
	///
	///			document.Save("result.pdf")
	///			document.Close()
	///		</code>
	/// </para>
	/// </example>
	public class PDFPushButtonWidget : PDFFieldWidget
	{
		/// <summary>
		/// Cached wrappers for the /R and /D entries of the /AP dictionary. They are filled by
		/// LoadAppearance and kept in step with /AP by the RolloverAppearance and DownAppearance
		/// setters.
		/// </summary>
		PDFAnnotationAppearance currentRolloverAppearance;
		PDFAnnotationAppearance currentDownAppearance;

        #region constructors
		#region public
		/// <summary>
		/// Initialize new instance of <b>PDFPushButtonWidget</b> class.
		/// </summary>
		public PDFPushButtonWidget()
			: base()
		{
		}
		#endregion

		#region internal
		internal PDFPushButtonWidget(PdfStreamObject obj)
			: base(obj)
		{

		}
		#endregion
		#endregion

		#region properties
		#region public
		/// <inheritdoc/>
		public override PDFRectangle PDFRectangle
		{
			get
			{
				return base.PDFRectangle;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

				// The old size is read before /Rect is overwritten so that the change notification
				// can say whether the size changed.
				PDFRectangle oldValue = this.PDFRectangle;

				double tmp;
				// The corners are normalized in place, so the caller's rectangle object is changed
				// as well. For example, LLX=300 and URX=100 become LLX=100 and URX=300, which
				// keeps Width and Height from going negative.
				if (value.LLX > value.URX)
				{
					tmp = value.LLX;
					value.LLX = value.URX;
					value.URX = tmp;
				}

				if (value.LLY > value.URY)
				{
					tmp = value.LLY;
					value.LLY = value.URY;
					value.URY = tmp;
				}

				GetDictionary()["/Rect"] = value.GetBoundsArray();

				// A move that keeps the same width and height reports sizeChanged as false.
				bool sizeChanged = oldValue.Width != value.Width || oldValue.Height != value.Height;
				NotifyPropertyChanged("PDFRectangle", sizeChanged);
			}
		}

		/// <summary>
		/// Gets or sets rollover appearance, i.e. the appearance that will be used when the mouse is over the widget
		/// </summary>
		public PDFAnnotationAppearance RolloverAppearance
		{
			get
			{
				return currentRolloverAppearance;
			}
			set
			{
				// Setting the same instance again does nothing, so /AP is not touched.
				if (currentRolloverAppearance != value)
				{
					currentRolloverAppearance = value;

					if (currentRolloverAppearance != null)
					{
						PdfDictionary ap = GetDictionary().GetSubDictionary("/AP", null);
						if (ap == null)
						{
							ap = new PdfDictionary();
							GetDictionary().SetDictionaryValue("/AP", ap);
						}
						ap.SetStreamObject("/R", currentRolloverAppearance.GetAnnotationDictionary());
					}
					else
					{
						PdfDictionary ap = GetDictionary().GetSubDictionary("/AP", null);
						if (ap != null)
						{
							ap.Remove("/R");
							// /AP is removed once its last entry is gone, so an empty appearance
							// dictionary is never left behind.
							if (ap.GetCount() == 0)
								GetDictionary().Remove("/AP");
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets down appearance, i.e. the appearance that will be used when the mouse button is down over the widget
		/// </summary>
		public PDFAnnotationAppearance DownAppearance
		{
			get
			{
				return currentDownAppearance;
			}
			set
			{
				if (currentDownAppearance != value)
				{
					currentDownAppearance = value;
					if (currentDownAppearance != null)
					{
						PdfDictionary ap = GetDictionary().GetSubDictionary("/AP", null);
						if (ap == null)
						{
							ap = new PdfDictionary();
							GetDictionary().SetDictionaryValue("/AP", ap);
						}
						ap.SetStreamObject("/D", currentDownAppearance.GetAnnotationDictionary());
					}
					else
					{
						PdfDictionary ap = GetDictionary().GetSubDictionary("/AP", null);
						if (ap != null)
						{
							ap.Remove("/D");
							// /AP is dropped when removing /D leaves it empty, the same as for /R.
							if (ap.GetCount() == 0)
								GetDictionary().Remove("/AP");
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the widget highlight mode, i.e the visual effect to be used when the mouse button is pressed or held down inside its active area.
		/// </summary>
		public PDFPushButtonHighlightMode HighlightMode
		{
			get
			{
				PDFPushButtonHighlightMode hm = PDFPushButtonHighlightMode.None;
				string mode = GetDictionary().GetObjectText("/H", "");
				// An unknown or missing /H value reads back as None.
				switch (mode)
				{
					case "/I":
						hm = PDFPushButtonHighlightMode.Invert;
						break;
					case "/O":
						hm = PDFPushButtonHighlightMode.Outline;
						break;
					case "/P":
						hm = PDFPushButtonHighlightMode.Push;
						break;
				}

				return hm;
			}
			set
			{
				// The PDF name is the first letter of the enum member's name, so Invert maps to
				// /I, Outline to /O and Push to /P. The getter maps /I, /O and /P back to those
				// members and reads every other name as None. This mapping breaks if a member is
				// renamed so that its first letter changes.
				GetDictionary().SetName("/H", "/" + value.ToString().Substring(0,1));
			}
		}

		/// <summary>
		/// Gets or sets the caption displayed on the button.
		/// </summary>
		public string Caption
		{
			get
			{
				string tooltip = "";

				PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
				if (mkDictionary != null)
					tooltip = mkDictionary.GetObjectText("/CA", "");

				return tooltip;
			}
			set
			{
				// A null or empty caption removes /CA instead of storing an empty string. /MK is
				// removed too if that leaves it empty.
				if (!string.IsNullOrEmpty(value))
				{
					PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
					if (mkDictionary == null)
					{
						mkDictionary = new PdfDictionary();
						GetDictionary().SetDictionaryValue("/MK", mkDictionary);
					}

					mkDictionary.SetString("/CA", value);
				}
				else
				{
					PdfDictionary mkDictionary = GetDictionary().GetSubDictionary("/MK", null);
					if (mkDictionary != null)
					{
						mkDictionary.Remove("/CA");
						if (mkDictionary.GetCount() == 0)
							GetDictionary().Remove("/MK");
					}
				}

				// The appearance is rebuilt whenever Caption is set, even if the value is
				// unchanged.
				CreateAppearance();
			}
		}

		/// <summary>
		/// Gets or sets the field text alignment.
		/// </summary>
		public PDFFieldTextAlign Align
		{
			get
			{
				// When /Q is missing, the alignment reads as the value 1.
				int q = GetDictionary().GetInt("/Q", 1);
				return (PDFFieldTextAlign)q;
			}
			set
			{
				// Align is compared with the current value first, so setting the same alignment
				// does not rebuild the appearance.
				if (value != Align)
				{
					GetDictionary().SetInt("/Q", (int)value);
					CreateAppearance();
				}
			}
		}
		#endregion
		#endregion

		#region methods
		#region internal
		internal override void LoadAppearance()
		{
			// The base appearance is loaded first. If /AP has an /N stream, that stream then
			// replaces the base's normal appearance with a new wrapper.
			base.LoadAppearance();

			PdfDictionary ap = GetDictionary().GetSubDictionary("/AP", null);
			if (ap != null)
			{
				PdfStreamObject normalAppearance = ap.GetStreamObject("/N", null);
				if (normalAppearance != null)
				{
					this.appearance = new PDFAnnotationAppearance(normalAppearance);
				}

				PdfStreamObject rolloverAppearance = ap.GetStreamObject("/R", null);
				if (rolloverAppearance != null)
				{
					currentRolloverAppearance = new PDFAnnotationAppearance(rolloverAppearance);
				}

				PdfStreamObject downAppearance = ap.GetStreamObject("/D", null);
				if (downAppearance != null)
				{
					currentDownAppearance = new PDFAnnotationAppearance(downAppearance);
				}
			}
		}

		internal override void CreateAppearance()
		{
			// The metafile cached on the old normal appearance is cleared before the reference is
			// dropped.
			if (appearance != null)
			{
				appearance.GetAnnotationDictionary().SetMetafile(null);
				appearance = null;
			}

			// Change notification is turned off while Appearance is assigned, so replacing the
			// normal appearance here does not raise an appearance-changed event.
			base.enableAppearanceChangedNotification = false;
			Appearance = new PDFAnnotationAppearance();
			base.enableAppearanceChangedNotification = true;

			// The normal appearance is always rebuilt. Rollover and down are rebuilt only when
			// they exist.
			CreateAppearance(appearance, "/N");

			if (currentRolloverAppearance != null)
			{
				currentRolloverAppearance.GetAnnotationDictionary().SetMetafile(null);
				CreateAppearance(currentRolloverAppearance, "/R");
			}

			if (currentDownAppearance != null)
			{
				currentDownAppearance.GetAnnotationDictionary().SetMetafile(null);
				CreateAppearance(currentDownAppearance, "/D");
			}
		}

		private void CreateAppearance(PDFAnnotationAppearance ap, string state)
		{
			// An empty rectangle leaves this appearance untouched.
			if (this.PDFRectangle.IsEmpty())
				return;

			PDFRectangle rc = GetRotatedRectangle();

			// A zero width or height keeps the appearance's previous dimension.
			if (rc.Width > 0)
				ap.Width = rc.Width;
			if (rc.Height > 0)
				ap.Height = rc.Height;

			ap.GetAppearanceData().Reset();

			PdfArray matrix = GetRotationMatrix();

			ap.GetAnnotationDictionary().GetDictionary().SetArray("/Matrix", matrix);

			DrawBackground(ap);

			// Only the down (/D) state draws the border in pushed form. The returned rectangle is
			// the area inside the border.
			PDFRectangle br = DrawBorder(ap, state == "/D");

			// The area inside the border is set as the clip, so the caption cannot paint over the
			// border.
			PdfWriter.WriteRotatedRectangle(ap.GetAppearanceData().GetContent().GetStreamBuffer(), br.LLX, br.LLY, br.Width, br.Height, 0);
			PdfWriter.WriteClipNoPaint(ap.GetAppearanceData().GetContent().GetStreamBuffer());

			string caption = Caption;
			// Without a font or a caption, the appearance has only the background and border.
			if (Font == null || string.IsNullOrEmpty(caption))
				return;

			Dictionary<string, object> objs = (Field.Form == null) ? null : Field.Form.Document.GetRawValues();
			PDFFontBase font = PDFFontBase.CreatePDFFont(Font, caption, objs);
			// AssignFont is called when Create returned a different font object, or when the font
			// has /DescendantFonts.
			if (font != Font || font.GetFontObject().GetDictionary()["/DescendantFonts"] != null)
				font.AddGlyphWidths(caption);

			PdfDictionary resources = ap.GetAnnotationDictionary().GetDictionary().GetSubDictionary("/Resources", null);
			if (resources == null)
			{
				resources = new PdfDictionary();
				ap.GetAnnotationDictionary().GetDictionary().SetDictionaryValue("/Resources", resources);
			}

			// Each rebuild replaces the whole /Font resource dictionary, so only the current
			// caption font is listed.
			PdfDictionary fonts = new PdfDictionary();
			resources.SetDictionaryValue("/Font", fonts);

			fonts.SetStreamObject(font.FontName, font.GetFontObject());

			PdfArray procset = new PdfArray();
			procset.Add(new PdfName("/PDF"));
			procset.Add(new PdfName("/Text"));
			procset.Add(new PdfName("/ImageC"));
			procset.Add(new PdfName("/ImageB"));
			procset.Add(new PdfName("/ImageI"));
			resources.SetArray("/ProcSet", procset);

			StreamDecoder.WriteString(ap.GetAppearanceData().GetContent().GetStreamBuffer(), "BT\n");

            string tc = BuildDefaultAppearance(font, TextColor);
			// A font size of 0 is replaced with 10, and the default-appearance string is rebuilt
			// with that size. For example, a 0 pt font is drawn at 10 pt.
			if (font.Size == 0)
			{
				font.Size = 10;
                tc = BuildDefaultAppearance(font, TextColor);
			}

			StreamDecoder.WriteString(ap.GetAppearanceData().GetContent().GetStreamBuffer(), tc + "\n");
			
			// The caption is centred vertically. When the font is taller than the box, the
			// baseline goes to 1 instead of a negative value.
			double y = (rc.Height - font.GetCapHeight())/2;
			if (y < 0)
				y = 1;
            // This value is used only when Align is none of Left, Center or Right. Those three
            // cases overwrite it.
            double x = (rc.Width - (br.LLX + 2) - (br.LLY + 2) - font.MeasureString(caption))/2;
            switch (Align)
            {
                case PDFFieldTextAlign.Left:
                    // For left alignment, the offset is twice the inner left edge but at least 2.
                    // For example, with br.LLX=3 the offset is 6.
                    x = Math.Max(br.LLX*2, 2);
                    break;
                case PDFFieldTextAlign.Center:
                    x = (rc.Width - font.MeasureString(caption)) / 2;
                    break;
                case PDFFieldTextAlign.Right:
                    x = rc.Width - (br.LLY + 2) - font.MeasureString(caption);
                    break;
            }
			// The invariant culture keeps the decimal separator a dot, since content streams need
			// one. At most six decimals are written.
			string setPosition = string.Format(CultureInfo.InvariantCulture,"{0:0.######} {1:0.######} Td\n", x, y);
			StreamDecoder.WriteString(ap.GetAppearanceData().GetContent().GetStreamBuffer(), setPosition);

            // The caption is written as the font's own byte encoding, not as a text string.
            var txt = font.EncodeText(caption);
            ap.GetAppearanceData().GetContent().GetStreamBuffer().Write(txt, 0, txt.Length);
			StreamDecoder.WriteString(ap.GetAppearanceData().GetContent().GetStreamBuffer(), " Tj\n");

			StreamDecoder.WriteString(ap.GetAppearanceData().GetContent().GetStreamBuffer(), "ET\n");
		}
		#endregion
		#endregion
	}
}

/*
 * Builds the appearance stream for a drop-down list widget. It discards any earlier appearance and
 * sizes a new one to the rotated widget rectangle. It then paints background and border, clips to
 * the inner rectangle, and writes the selected item's text inside a /Tx marked-content text block.
 * The font for that text is registered in both the appearance's /Resources and the widget's /DR,
 * and /DA is refreshed alongside. The finished content stream is Flate-encoded. The selected item
 * is read from the parent field through DropDownField, so the widget must already belong to a
 * PDFDropDownListField.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Drawing;
	using GARSALIX.Components.PDFView4NET.Annotations;
	using GARSALIX.Components.PDFView4NET;
	using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

	using GARSALIX.Components.PDFEngine.PDFObjects;	

	/// <summary>
	/// Represents a drop-down (combo) list field widget.
	/// </summary>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFField"/>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFListFieldItem"/>
	/// <seealso cref="GARSALIX.Components.PDFView4NET.Forms.PDFDropDownListField"/>
	public class PDFDropDownListWidget : PDFFieldWidget
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFDropDownListWidget"/> class.
		/// </summary>
		public PDFDropDownListWidget()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFDropDownListWidget"/> class.
		/// </summary>
		/// <param name="annotation">The annot.</param>
		internal PDFDropDownListWidget(PdfStreamObject annotation)
			: base(annotation)
		{
		}

		#region PDFDropDownListWidget Interface

		/// <summary>
		/// Returns parent PDFDropDownListField object.
		/// </summary>
		internal PDFDropDownListField DropDownField
		{
			get
			{
				// The as-cast yields null when the parent field is of another type;
				// CreateAppearance dereferences this result, so it relies on a drop-down parent.
				return Field as PDFDropDownListField;
			}
		}

		/// <summary>
		/// Creates the appearance.
		/// </summary>
		internal override void CreateAppearance()
		{
			// An empty widget rectangle returns early and leaves any existing appearance as it is.
			if (PDFRectangle.IsEmpty())
				return;

			// The old appearance's metafile is cleared and the reference dropped, so nothing of
			// the previous drawing carries into the new one.
			if (appearance != null)
			{
				appearance.GetAnnotationDictionary().SetMetafile(null);
				appearance = null;
			}

			// Change notification is switched off only around the assignment, so this internal
			// rebuild does not raise the appearance-changed path.
			enableAppearanceChangedNotification = false;
			this.Appearance = new PDFAnnotationAppearance();
			enableAppearanceChangedNotification = true;

			// A zero or negative width or height from the rotated rectangle leaves the new
			// appearance's default size in place.
			PDFRectangle rect = this.GetRotatedRectangle();
			if (rect.Width > 0)
				appearance.Width = rect.Width;

			if (rect.Height > 0)
				appearance.Height = rect.Height;

			appearance.GetAppearanceData().Reset();

			// The /Matrix of the appearance form carries the widget's rotation, so the content
			// below is drawn in unrotated coordinates.
			PdfArray matrixArray = GetRotationMatrix();
			appearance.GetAnnotationDictionary().GetDictionary().SetArray("/Matrix", matrixArray);

			DrawBackground(appearance);
			// DrawBorder returns the rectangle inside the border; it drives both the clip path and
			// the text's x position below.
			PDFRectangle rectangle = DrawBorder(appearance, false);

			// A rectangle path followed by a clip with no paint means the text written later is
			// cut at the inner border edge.
			PdfContent.PdfWriter.WriteRotatedRectangle(appearance.GetAppearanceData().GetContent().GetStreamBuffer(),
				rectangle.LLX, rectangle.LLY, rectangle.Width, rectangle.Height, 0);
			PdfContent.PdfWriter.WriteClipNoPaint(appearance.GetAppearanceData().GetContent().GetStreamBuffer());

			string defaultAppearance = BuildDefaultAppearance(Font, TextColor);
			this.GetDictionary().SetString("/DA", defaultAppearance);

			// The document's raw values are handed to font creation as available fonts; with no
			// form this is null.
			Dictionary<string, object> documentFonts = this.Field.Form != null ? this.Field.Form.Document.GetRawValues() : null;

			// The font is created for the selected item's text (empty when nothing is selected),
			// and a font object other than Font gets widths for exactly those glyphs.
			string encodedName = DropDownField.SelectedItem != null ? DropDownField.SelectedItem.Name : "";
			PDFFontBase font = PDFFontBase.CreatePDFFont(this.Font, encodedName, documentFonts);
			if (font != Font)
			{
				font.AddGlyphWidths(encodedName);
			}

			PdfDictionary formResources = appearance.GetAnnotationDictionary().GetDictionary().GetSubDictionary("/Resources", null);
			if (formResources == null)
			{
				formResources = new PdfDictionary();
				appearance.GetAnnotationDictionary().GetDictionary().SetDictionaryValue("/Resources", formResources);
			}

			// A fresh /Font dictionary replaces any earlier one, so the resources list only the
			// font used by this appearance.
			PdfDictionary formFonts = new PdfDictionary();
			formResources.SetDictionaryValue("/Font", formFonts);
			formFonts.SetStreamObject(font.FontName, font.GetFontObject());

			PdfArray procSets = new PdfArray();
			procSets.Add(new PdfName("/PDF"));
			procSets.Add(new PdfName("/Text"));
			procSets.Add(new PdfName("/ImageC"));
			procSets.Add(new PdfName("/ImageB"));
			procSets.Add(new PdfName("/ImageI"));
			formResources.SetArray("/ProcSet", procSets);

			// The widget's /DR gets the same font under the same name as the appearance resources,
			// matching the /DA string set above.
			PdfDictionary widgetResources = this.GetDictionary().GetSubDictionary("/DR", null);
			if (widgetResources == null)
			{
				widgetResources = new PdfDictionary();
				this.GetDictionary().SetDictionaryValue("/DR", widgetResources);
			}

			PdfDictionary widgetFonts = new PdfDictionary();
			widgetResources.SetDictionaryValue("/Font", widgetFonts);
			widgetFonts.SetStreamObject(font.FontName, font.GetFontObject());

			string value = "";
			if (font != null)
			{
				// SelectedIndex -1 means no selection; the text block is still written, with an
				// empty string.
				if (DropDownField.SelectedIndex != -1)
					value = DropDownField.SelectedItem.Name;
			}

			StreamFilters.StreamDecoder.WriteString(appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "/Tx BMC\nBT\n");

			// A font size of 0 is kept in the widget's /DA, but the stream itself needs a concrete
			// size, so 10 is used for the stream's copy only and 0 is restored afterwards.
			if (font.Size == 0)
			{
				font.Size = 10;
				defaultAppearance = BuildDefaultAppearance(font, TextColor);
				font.Size = 0;
			}
			
			StreamFilters.StreamDecoder.WriteString(appearance.GetAppearanceData().GetContent().GetStreamBuffer(), defaultAppearance);

			// Move to item position
			double yPosition = (rect.Height - font.GetCapHeight()) / 2;

			// The baseline is centred on cap height, e.g. height 20 and cap height 7 give (20 - 7)
			// / 2 = 6.5; a cap height above the box height would go negative and is replaced by 1.
			if (yPosition < 0)
				yPosition = 1;

			//Calculate X position
			double xPosition = Math.Max(rectangle.LLX * 2, 2);

			// x is twice the inner LLX but at least 2, e.g. LLX 1.5 gives 3 and LLX 0 gives 2;
			// invariant culture keeps the decimal point a dot, e.g. "3 6.5 Td".
			string td = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", xPosition, yPosition);
			StreamFilters.StreamDecoder.WriteString(appearance.GetAppearanceData().GetContent().GetStreamBuffer(), td);

			// The encoded bytes go into the stream unchanged as the operand of the Tj written
			// next.
			byte[] textBuffer = font.EncodeText(value);
			appearance.GetAppearanceData().GetContent().GetStreamBuffer().Write(textBuffer, 0, textBuffer.Length);
			StreamFilters.StreamDecoder.WriteString(appearance.GetAppearanceData().GetContent().GetStreamBuffer(), " Tj\n");
			StreamFilters.StreamDecoder.WriteString(appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "ET\nEMC\n");

			// The stream is encoded with no security handler, and /Filter is set to /FlateDecode
			// to match that encoding.
			appearance.GetAppearanceData().GetContent().SetRawStream(
				StreamFilters.StreamDecoder.Encode(appearance.GetAppearanceData().GetContent().GetRawStream(), (Cryptography.StandardSecurityHandler)null, 0));
			appearance.GetAppearanceData().GetContent().GetDictionary().SetName("/Filter", "/FlateDecode");
		}

		#endregion
	}
}

/*
 * Builds the appearance stream of a signature field's widget from a fresh appearance, the
 * background and the border, then writes the signer's name, reason and location as text lines, one
 * below the other, inside one text object. Nothing is drawn while the rectangle is empty or the
 * field has no signature.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;
	using System.Globalization;
	using GARSALIX.Components.PDFView4NET.Annotations;
	using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

	using GARSALIX.Components.PDFEngine.PDFObjects;

	/// <summary>
	/// Represents the widget of a signature field. A signed field shows the signer's name,
	/// reason and location.
	/// </summary>
	public class PDFSignatureWidget : PDFFieldWidget
	{
		public PDFSignatureWidget()
		{
		}

		internal PDFSignatureWidget(PdfStreamObject annotation)
			: base(annotation)
		{
		}

		internal override void CreateAppearance()
		{
			PDFSignatureField field = Field as PDFSignatureField;
			if (PDFRectangle.IsEmpty() || field == null || field.Signature == null)
				return;

			if (appearance != null)
			{
				appearance.GetAnnotationDictionary().SetMetafile(null);
				appearance = null;
			}
			enableAppearanceChangedNotification = false;
			this.Appearance = new PDFAnnotationAppearance();
			enableAppearanceChangedNotification = true;

			PDFRectangle rect = this.GetRotatedRectangle();
			if (rect.Width > 0)
				appearance.Width = rect.Width;
			if (rect.Height > 0)
				appearance.Height = rect.Height;
			appearance.GetAppearanceData().Reset();
			appearance.GetAnnotationDictionary().GetDictionary().SetArray("/Matrix", GetRotationMatrix());

			DrawBackground(appearance);
			PDFRectangle rectangle = DrawBorder(appearance, false);
			System.IO.MemoryStream content = appearance.GetAppearanceData().GetContent().GetStreamBuffer();

			PDFFontBase font = this.Font != null ? this.Font : new PDFFont(PDFFontFace.Helvetica, 10);
			// A size of 0 is drawn at 10 points.
			double size = font.Size == 0 ? 10 : font.Size;
			PdfDictionary resources = new PdfDictionary();
			PdfDictionary fonts = new PdfDictionary();
			// The font goes into the form's /Resources under its resource name, the same name the
			// Tf operator uses.
			fonts.SetStreamObject(font.FontName, font.GetFontObject());
			resources.SetDictionaryValue("/Font", fonts);
			appearance.GetAnnotationDictionary().GetDictionary().SetDictionaryValue("/Resources", resources);

			PDFDigitalSignature signature = field.Signature;
			string[] lines = { signature.Name, signature.Reason, signature.Location };
			// The text starts twice the border inset from the left, at least 2, and one font size
			// plus 1 below the inner top: with height 40, inset 1 and size 10, that is x 2 and y
			// 40 - 1 - 1 - 10 = 28.
			StreamFilters.StreamDecoder.WriteString(content, string.Format(CultureInfo.InvariantCulture, "BT\n{0} {1:0.######} Tf\n{2:0.######} {3:0.######} Td\n", font.FontName, size, Math.Max(rectangle.LLX * 2, 2), rect.Height - rectangle.LLY - 1 - size));
			foreach (string line in lines)
			{
				// A null or empty entry is skipped, so it leaves no blank line.
				if (string.IsNullOrEmpty(line))
					continue;
				byte[] text = font.EncodeText(line);
				content.Write(text, 0, text.Length);
				// After each line, the position moves down 1.15 times the size, for example -11.5
				// at size 10.
				StreamFilters.StreamDecoder.WriteString(content, string.Format(CultureInfo.InvariantCulture, " Tj\n0 {0:0.######} Td\n", -size * 1.15));
			}
			StreamFilters.StreamDecoder.WriteString(content, "ET\n");
		}
	}
}

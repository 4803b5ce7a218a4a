namespace GARSALIX.Components.PDFView4NET.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using GARSALIX.Components.PDFView4NET.Annotations;
	using GARSALIX.Components.PDFView4NET.Graphics.Fonts;

	using GARSALIX.Components.PDFEngine.PDFObjects;

	/// <summary>
	/// Represents a text box field widget.
	/// </summary>
	public class PDFTextBoxWidget : PDFFieldWidget
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFTextBoxWidget"/> class.
		/// </summary>
		public PDFTextBoxWidget()
		{
		}

		internal PDFTextBoxWidget(PdfStreamObject annotation)
			: base(annotation)
		{
		}

		/// <summary>
		/// Returns parent PDFTextBoxField object.
		/// </summary>
		internal PDFTextBoxField TextBoxField
		{
			get
			{
				return Field as PDFTextBoxField;
			}
		}

		/// <summary>
		/// Creates the appearance: background, border and the field text, clipped to the area
		/// inside the border. Password text is drawn as asterisks, comb fields put one character
		/// in each of MaxLength cells, and multiline text is wrapped to the width of the box.
		/// </summary>
		internal override void CreateAppearance()
		{
			if (PDFRectangle.IsEmpty())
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
			PdfContent.PdfWriter.WriteRotatedRectangle(content, rectangle.LLX, rectangle.LLY, rectangle.Width, rectangle.Height, 0);
			PdfContent.PdfWriter.WriteClipNoPaint(content);

			PDFFontBase font = this.Font;
			if (font != null)
			{
				string defaultAppearance = BuildDefaultAppearance(font, TextColor);
				this.GetDictionary().SetString("/DA", defaultAppearance);

				PdfDictionary formResources = appearance.GetAnnotationDictionary().GetDictionary().GetSubDictionary("/Resources", null);
				if (formResources == null)
				{
					formResources = new PdfDictionary();
					appearance.GetAnnotationDictionary().GetDictionary().SetDictionaryValue("/Resources", formResources);
				}
				PdfDictionary formFonts = new PdfDictionary();
				formResources.SetDictionaryValue("/Font", formFonts);
				formFonts.SetStreamObject(font.FontName, font.GetFontObject());

				PdfDictionary widgetResources = this.GetDictionary().GetSubDictionary("/DR", null);
				if (widgetResources == null)
				{
					widgetResources = new PdfDictionary();
					this.GetDictionary().SetDictionaryValue("/DR", widgetResources);
				}
				PdfDictionary widgetFonts = new PdfDictionary();
				widgetResources.SetDictionaryValue("/Font", widgetFonts);
				widgetFonts.SetStreamObject(font.FontName, font.GetFontObject());

				// Auto size (0) is drawn at 10 points; /DA keeps the 0.
				double size = font.Size;
				if (size == 0)
				{
					font.Size = 10;
					defaultAppearance = BuildDefaultAppearance(font, TextColor);
				}

				string text = TextBoxField == null || TextBoxField.Text == null ? "" : TextBoxField.Text;
				if (TextBoxField != null && TextBoxField.Password)
					text = new string('*', text.Length);

				StreamFilters.StreamDecoder.WriteString(content, "/Tx BMC\nBT\n");
				StreamFilters.StreamDecoder.WriteString(content, defaultAppearance);
				double left = Math.Max(rectangle.LLX * 2, 2);
				if (TextBoxField != null && TextBoxField.Comb && TextBoxField.MaxLength > 0)
				{
					// One character centred in each cell.
					double cellWidth = rect.Width / TextBoxField.MaxLength;
					double y = Math.Max((rect.Height - font.GetCapHeight()) / 2, 1);
					double x = 0;
					for (int i = 0; i < text.Length && i < TextBoxField.MaxLength; i++)
					{
						double cellX = i * cellWidth + (cellWidth - font.MeasureString(text.Substring(i, 1))) / 2;
						WriteText(content, font, text.Substring(i, 1), cellX - x, i == 0 ? y : 0);
						x = cellX;
					}
				}
				else if (TextBoxField != null && TextBoxField.Multiline)
				{
					// Lines run down from the top, one font size plus 15 percent apart.
					double lineHeight = font.Size * 1.15;
					double width = rect.Width - 2 * left;
					double y = rect.Height - rectangle.LLY - 1 - font.Size;
					string rest = text.Replace("\r\n", "\r").Replace("\n", "\r");
					bool first = true;
					while (rest.Length > 0)
					{
						int length = font.GetFittedTextLength(rest, width);
						if (length == 0)
							length = 1;
						WriteText(content, font, rest.Substring(0, length).TrimEnd('\r'), first ? left : 0, first ? y : -lineHeight);
						rest = rest.Substring(length);
						first = false;
					}
				}
				else
				{
					double y = Math.Max((rect.Height - font.GetCapHeight()) / 2, 1);
					double x = left;
					// /Q holds the alignment as the PDFFieldTextAlign values: 0 left, 1 centre, 2 right.
					PDFFieldTextAlign align = (PDFFieldTextAlign)this.GetDictionary().GetInt("/Q", 0);
					if (align == PDFFieldTextAlign.Center)
						x = (rect.Width - font.MeasureString(text)) / 2;
					else if (align == PDFFieldTextAlign.Right)
						x = rect.Width - left - font.MeasureString(text);
					WriteText(content, font, text, x, y);
				}
				StreamFilters.StreamDecoder.WriteString(content, "ET\nEMC\n");
				font.Size = size;
			}

			appearance.GetAppearanceData().GetContent().SetRawStream(
				StreamFilters.StreamDecoder.Encode(appearance.GetAppearanceData().GetContent().GetRawStream(), (Cryptography.StandardSecurityHandler)null, 0));
			appearance.GetAppearanceData().GetContent().GetDictionary().SetName("/Filter", "/FlateDecode");
		}

		/// <summary>
		/// Moves the text position by dx, dy and shows the text.
		/// </summary>
		private static void WriteText(System.IO.MemoryStream content, PDFFontBase font, string text, double dx, double dy)
		{
			StreamFilters.StreamDecoder.WriteString(content, string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", dx, dy));
			byte[] textBuffer = font.EncodeText(text);
			content.Write(textBuffer, 0, textBuffer.Length);
			StreamFilters.StreamDecoder.WriteString(content, " Tj\n");
		}
	}
}

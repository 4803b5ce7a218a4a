using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
	/// <summary>
	/// One of the standard 14 Type1 fonts, chosen by face plus the bold and italic flags. The font
	/// is not embedded. Courier glyphs are 600 units wide; the widths of the other faces are
	/// measured on the system font of the same metrics (Helvetica: Arial, Times: Times New Roman).
	/// </summary>
	public class PDFFont : PDFFontBase
	{
		private static readonly Dictionary<string, double[]> measuredWidths = new Dictionary<string, double[]>();

		private PDFFontFace fontFace;

		public PDFFont(PDFFontFace fontFace, double size)
		{
			this.fontFace = fontFace;
			this.Size = size;
			PdfStreamObject fontObject = new PdfStreamObject();
			fontObject.GetDictionary().SetName("/Type", "/Font");
			fontObject.GetDictionary().SetName("/Subtype", "/Type1");
			// Symbol and ZapfDingbats use their built-in encodings.
			if (fontFace != PDFFontFace.Symbol && fontFace != PDFFontFace.ZapfDingbats)
				fontObject.GetDictionary().SetName("/Encoding", "/WinAnsiEncoding");
			this.SetFontObject(fontObject);
			this.UpdateBaseFont();
		}

		/// <summary>
		/// A standard font of a document; the face and style come from /BaseFont, for example
		/// /Helvetica-BoldOblique.
		/// </summary>
		internal PDFFont(PdfStreamObject fontObject)
		{
			this.SetFontObject(fontObject);
			string baseFont = fontObject.GetDictionary().GetObjectText("/BaseFont", "/Helvetica");
			if (baseFont.StartsWith("/Times"))
				this.fontFace = PDFFontFace.TimesRoman;
			else if (baseFont.StartsWith("/Courier"))
				this.fontFace = PDFFontFace.Courier;
			else if (baseFont.StartsWith("/Symbol"))
				this.fontFace = PDFFontFace.Symbol;
			else if (baseFont.StartsWith("/ZapfDingbats"))
				this.fontFace = PDFFontFace.ZapfDingbats;
			base.Bold = baseFont.IndexOf("Bold") != -1;
			base.Italic = baseFont.IndexOf("Italic") != -1 || baseFont.IndexOf("Oblique") != -1;
		}

		public PDFFontFace FontFace
		{
			get { return this.fontFace; }
		}

		public override bool Bold
		{
			get { return base.Bold; }
			set
			{
				base.Bold = value;
				this.UpdateBaseFont();
			}
		}

		public override bool Italic
		{
			get { return base.Italic; }
			set
			{
				base.Italic = value;
				this.UpdateBaseFont();
			}
		}

		/// <summary>
		/// The system font family with the metrics of the face.
		/// </summary>
		internal string FamilyName
		{
			get
			{
				switch (this.fontFace)
				{
					case PDFFontFace.TimesRoman:
						return "Times New Roman";
					case PDFFontFace.Courier:
						return "Courier New";
					case PDFFontFace.Symbol:
						return "Symbol";
					case PDFFontFace.ZapfDingbats:
						return "Wingdings";
					default:
						return "Arial";
				}
			}
		}

		public override double GetCharWidth(char charCode)
		{
			if (this.fontFace == PDFFontFace.Courier)
				return 600;
			string key = this.FamilyName + (this.Bold ? ":B" : "") + (this.Italic ? ":I" : "");
			double[] widths;
			lock (measuredWidths)
			{
				if (!measuredWidths.TryGetValue(key, out widths))
				{
					widths = new double[char.MaxValue + 1];
					for (int i = 0; i < widths.Length; i++)
						widths[i] = -1;
					measuredWidths[key] = widths;
				}
				if (widths[charCode] < 0)
					widths[charCode] = this.MeasureGlyph(charCode);
			}
			return widths[charCode];
		}

		/// <summary>
		/// The standard cap heights: Helvetica 718, Times 662, Courier 562; other faces use 750 as
		/// the other fonts do when the descriptor has none.
		/// </summary>
		internal override double GetCapHeight()
		{
			double capHeight = 750;
			switch (this.fontFace)
			{
				case PDFFontFace.Helvetica:
					capHeight = 718;
					break;
				case PDFFontFace.TimesRoman:
					capHeight = 662;
					break;
				case PDFFontFace.Courier:
					capHeight = 562;
					break;
			}
			return this.Size * capHeight / 1000;
		}

		/// <summary>
		/// Measures the advance width of a glyph at an em size of 1000 pixels.
		/// </summary>
		private double MeasureGlyph(char charCode)
		{
			System.Drawing.FontStyle style = (this.Bold ? System.Drawing.FontStyle.Bold : 0) | (this.Italic ? System.Drawing.FontStyle.Italic : 0);
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1, 1))
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
			using (System.Drawing.Font font = new System.Drawing.Font(this.FamilyName, 1000, style, System.Drawing.GraphicsUnit.Pixel))
			using (System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic))
			{
				graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
				format.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
				return graphics.MeasureString(charCode.ToString(), font, System.Drawing.PointF.Empty, format).Width;
			}
		}

		/// <summary>
		/// Writes /BaseFont and the resource name from the face and style.
		/// </summary>
		private void UpdateBaseFont()
		{
			string name;
			switch (this.fontFace)
			{
				case PDFFontFace.TimesRoman:
					name = this.Bold ? (this.Italic ? "Times-BoldItalic" : "Times-Bold") : (this.Italic ? "Times-Italic" : "Times-Roman");
					break;
				case PDFFontFace.Courier:
					name = "Courier" + (this.Bold ? (this.Italic ? "-BoldOblique" : "-Bold") : (this.Italic ? "-Oblique" : ""));
					break;
				case PDFFontFace.Symbol:
					name = "Symbol";
					break;
				case PDFFontFace.ZapfDingbats:
					name = "ZapfDingbats";
					break;
				default:
					name = "Helvetica" + (this.Bold ? (this.Italic ? "-BoldOblique" : "-Bold") : (this.Italic ? "-Oblique" : ""));
					break;
			}
			PdfDictionary dictionary = this.GetFontObject().GetDictionary();
			dictionary.SetName("/BaseFont", "/" + name);
			dictionary.SetName("/ResName", this.label + name);
		}
	}
}

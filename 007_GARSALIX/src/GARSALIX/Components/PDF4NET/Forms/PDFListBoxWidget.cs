/*
 * Builds the standard appearance stream for a list box widget. It paints the background and
 * border, then clips drawing to the area inside the border. It registers the widget font in both
 * the appearance resources and the annotation's /DR dictionary. Next it fills a highlight bar
 * behind the selected row and writes the visible item names as text lines inside a /Tx
 * marked-content block. Finally it Flate-compresses the finished stream.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	using System;
	using System.Globalization;
	using System.IO;
	using System.Drawing;
	using GARSALIX.Components.PDF4NET.Graphics;
	using GARSALIX.Components.PDF4NET.Graphics.Fonts;
	using GARSALIX.Components.PDF4NET.Cos;
	using GARSALIX.Components.PDF4NET.Annotations;
	/// <summary>
	/// Widget field representation for list box fields.
	/// </summary>
	public class PDFListBoxWidget:
		PDFFieldWidget
	{

		/// <summary>
		/// Default constructor
		/// </summary>
		public PDFListBoxWidget()
			: base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rawWidget">The widget raw object</param>
		internal PDFListBoxWidget(PDFCosObject rawWidget)
			: base(rawWidget)
		{
		}

		internal PDFListBoxField ListBoxField
		{
			get
			{
				// The "as" cast yields null when the owning field is not a PDFListBoxField.
				return base.Field as PDFListBoxField;
			}
		}
		override internal void RebuildStandardAppearance()
		{
			// An empty rectangle leaves any existing appearance untouched.
			if (this.PDFRectangle.IsEmpty) return;

			PDFRectangle logicalRectangle = this.LogicalRectangle;
			// The appearance is created and sized only on the first build; later calls reuse it
			// and just reset its content.
			if (appearance == null)
			{
				// Create appareance
				this.Appearance = new PDFAnnotationAppearance();
				// Set the dimenssions of the ap
				if (logicalRectangle.Width > 0)
					appearance.Width = logicalRectangle.Width;
				if (logicalRectangle.Height > 0)
					appearance.Height = logicalRectangle.Height;
			}
			// Erase all 
			appearance.Canvas.ResetContentStream();
			// Adjust the matrix
			PDFArray aMatrix = GetAppearanceMatrix();
			this.appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", aMatrix);
			// The border call returns the area inside the border, which is then used as the clip for
			// the text rows below.
			this.DrawBackground(appearance);
			PDFRectangle visibleClip = this.DrawBorder(appearance, false);
			global::App.Digest.ColorSpaceInfo.WriteRectangle(this.appearance.Canvas.RawStream.InternalStream, visibleClip.LLX,visibleClip.LLY,
				visibleClip.Width,
				visibleClip.Height, 0);
			global::App.Digest.ColorSpaceInfo.ClipNonZero(this.appearance.Canvas.RawStream.InternalStream);

			// Without a font, the background, border and clip are kept but no rows are drawn.
			if (Font == null)
				return;
			// Set the resources
			PDFDictionary wdfResources =
				this.appearance.GraphicsContainerObject.Dictionary.GetDictionary("/Resources",null);

			if (wdfResources == null)
			{
				wdfResources = new PDFDictionary();
				this.appearance.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", wdfResources);
			}
			// Add the font
			PDFDictionary font = new PDFDictionary();
			// A fresh /Font dictionary replaces any earlier one, so only the current font is
			// listed.
			wdfResources.SetDictionary("/Font", font);
			font.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);
			// Add the ProcSet

			PDFArray procset = new PDFArray();
			procset.Add(new PDFName("/PDF"));
			procset.Add(new PDFName("/Text"));
			procset.Add(new PDFName("/ImageC"));
			procset.Add(new PDFName("/ImageB"));
			procset.Add(new PDFName("/ImageI"));

			wdfResources.SetArray("/ProcSet", procset);

			// Add the annotation resources to the dictionary
			PDFDictionary annotResources =
				this.RawAnnotation.GetDictionary("/DR",null);
			if (annotResources==null)
			{
				annotResources = new PDFDictionary();
				this.RawAnnotation.SetDictionary("/DR", annotResources);
			}
			PDFDictionary dAnnotFonts = new PDFDictionary();
			annotResources.SetDictionary("/Font", dAnnotFonts);
			dAnnotFonts.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);


			// Rows are spaced at 1.2 times the font size, both for the window size and for the
			// highlight bar height.
			double fRatio = 1.2000000476837158;
			double fLineHeight = Font.Size * fRatio;
			// This reduces to visibleClip.URY minus the font size, which puts the first baseline
			// one font size below the top of the clip; a negative result is clamped to 1.
			double y = logicalRectangle.Height - (logicalRectangle.Height - visibleClip.URY) - Font.Size;
			if (y < 0) y = 1;
			int iMaxLines = (int)(visibleClip.Height / fLineHeight);
			int iFirstToDisplay = 0;
			int iLastToDisplay = ListBoxField.Items.Count-1;
			// The else binds to the inner if. Example: a clip 50 high with font size 10 gives rows
			// of 12 and iMaxLines 4. With 10 items and selection 6, rows 3 to 6 show; with
			// selection 2, rows 0 to 3 show.
			if (iMaxLines < ListBoxField.Items.Count)
				if (ListBoxField.SelectedIndex != -1 && ListBoxField.SelectedIndex >= iMaxLines)
				{
					iLastToDisplay = ListBoxField.SelectedIndex;
					iFirstToDisplay = iLastToDisplay - iMaxLines + 1;
				}
				else
					iLastToDisplay = iMaxLines - 1;

			if (ListBoxField.SelectedIndex!=-1)
			{
				int iRow = ListBoxField.SelectedIndex - iFirstToDisplay;
				// With height 50, URY 49 and line height 12, this gives 36, so row 1 of the window
				// is filled from y 24.
				double yhight = logicalRectangle.Height - (logicalRectangle.Height - visibleClip.URY)*2 - fLineHeight;
				double yrect = yhight - iRow * fLineHeight;
				System.Drawing.Color color = System.Drawing.Color.FromKnownColor(KnownColor.Highlight);
				PDFBrush brush = new PDFBrush(new PDFRgbColor(color));
				appearance.Canvas.DrawRectangle(brush,0,yrect,logicalRectangle.Width,fLineHeight);
			}

			global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "/Tx BMC\nBT\n");
			string sColor = BuildFontAndColorOperators(Font, "", this.TextColor);
			global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, sColor);

			// The first Td is relative to the text origin and places the first row; each later Td
			// moves relative to the previous line, down by one line height with no horizontal
			// shift.
			double x = y;
			// The left indent is twice the clip's left edge, but at least 2.
			double offset = Math.Max(visibleClip.LLX * 2,2);
			for (int i = iFirstToDisplay; i <= iLastToDisplay; i++)
			{
				{
					string stemp = String.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", offset, x);
					global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, stemp);
				}
				byte[] bName = Font.GetEncodedBytes(ListBoxField.Items[i].Name);
				this.appearance.Canvas.RawStream.InternalStream.Write(bName, 0, bName.Length);
				global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, " Tj\n");
				offset = 0;
				x = -Font.Size * fRatio;
			}
			global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "ET\nEMC\n");
			// Compression runs after all writes, and the /Filter entry must match it so readers
			// decode the stream.
			this.appearance.Canvas.RawStream.Stream = global::ByteGrids.CharacterMap.EncodeStream(this.appearance.Canvas.RawStream.Stream);
			this.appearance.Canvas.RawStream.Dictionary.SetName("/Filter", "/FlateDecode");
		}


	}
}

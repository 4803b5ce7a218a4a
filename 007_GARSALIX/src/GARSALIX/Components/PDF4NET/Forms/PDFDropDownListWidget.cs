/*
 * Regenerates the normal appearance stream of a drop-down widget from its field's current
 * selection. The stream is rebuilt from scratch each time. Background and border come from the
 * base widget, and the area inside the border becomes the clip. Then, only when a font is set and
 * an item is selected, the selected item's name is written as one line of text inside a /Tx
 * marked-content block. The font is registered both in the appearance's /Resources and in the
 * annotation's /DR, and the finished stream is passed through CharacterMap.EncodeStream and tagged
 * /FlateDecode.
 */
using System;
using System.Globalization;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using App.Digest;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents the widget object of a drop down list field.
	/// </summary>
	public class PDFDropDownListWidget : PDFFieldWidget
	{
		#region Constructors
		/// <summary>
		/// Initializes a new, non-initialized instance of a PDFDropDownListWidget class.
		/// </summary>
		public PDFDropDownListWidget() : base()
		{
		}

		internal PDFDropDownListWidget(PDFCosObject rawWidget): base(rawWidget)
		{
		}
		#endregion
	
		internal PDFDropDownListField DropDownListField
		{
			get
			{
				return this.Field as PDFDropDownListField;
			}
		}

		internal override void RebuildStandardAppearance()
		{
			// A widget with an empty rectangle gets no new appearance, and any existing one is
			// left as it is.
			if (this.PDFRectangle.IsEmpty == true)
				return;

			PDFRectangle logicalRectangle = this.LogicalRectangle;
			// The appearance object is created once and sized from the logical rectangle; a zero
			// or negative width or height leaves that dimension unset.
			if (this.appearance == null)
			{   
				this.Appearance = new PDFAnnotationAppearance();
				if (logicalRectangle.Width > 0)
					this.Appearance.Width = logicalRectangle.Width;
				if (logicalRectangle.Height > 0)
					this.Appearance.Height = logicalRectangle.Height;
			}
            // Clearing the content stream first makes each rebuild replace the earlier drawing
            // rather than append to it.
            this.appearance.Canvas.ResetContentStream();
            PDFArray matrixArray = this.GetAppearanceMatrix();
            this.appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrixArray);
            base.DrawBackground(this.appearance);
            PDFRectangle newRectangle = base.DrawBorder(this.appearance, false);
            // The rectangle inside the border is set as the clip for the text area.
            ColorSpaceInfo.WriteRectangle(this.appearance.Canvas.RawStream.InternalStream, newRectangle.LLX , newRectangle.LLY, newRectangle.Width, newRectangle.Height, 0);
            ColorSpaceInfo.ClipNonZero(this.appearance.Canvas.RawStream.InternalStream);
			// Without a font, or with SelectedIndex -1, the widget ends up showing only
			// background, border and clip, with no text.
			if (this.Font == null || DropDownListField.SelectedIndex == -1)
				return;
            PDFDictionary pdfResourcesDictionary = this.appearance.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
            if (pdfResourcesDictionary == null)
            {
                pdfResourcesDictionary = new PDFDictionary();
                this.appearance.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", pdfResourcesDictionary);
            }            
            PDFDictionary pdfFontDictionaryContainer = new PDFDictionary();
            // A fresh /Font dictionary replaces any earlier one, so it holds only the current font
            // under its FontName.
            pdfResourcesDictionary.SetDictionary("/Font", pdfFontDictionaryContainer);
            pdfFontDictionaryContainer.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);
            PDFArray procsetArray = new PDFArray();
            procsetArray.Add(new PDFName("/PDF"));
            procsetArray.Add(new PDFName("/Text"));
            procsetArray.Add(new PDFName("/ImageC"));
            procsetArray.Add(new PDFName("/ImageB"));
            procsetArray.Add(new PDFName("/ImageI"));
            pdfResourcesDictionary.SetArray("/ProcSet", procsetArray);
           
            PDFDictionary drDictionary = this.RawAnnotation.GetDictionary("/DR", null);
            if (drDictionary == null)
            {
                drDictionary = new PDFDictionary();
                this.RawAnnotation.SetDictionary("/DR", drDictionary);
            }
            PDFDictionary p2drFontDictionaryContainer = new PDFDictionary();
            drDictionary.SetDictionary("/Font", p2drFontDictionaryContainer);
            p2drFontDictionaryContainer.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);

            global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "/Tx BMC\nBT\n");
            String fontResource = this.BuildFontAndColorOperators(this.Font, "", this.TextColor);
            // For size 0 the operators are rebuilt with a temporary size of 10 and the size is
            // then set back to 0, so the drawn text uses 10 while the stored size stays 0.
            if (Font.Size == 0)
            {
                Font.Size = 10;
                fontResource = this.BuildFontAndColorOperators(this.Font, "", this.TextColor);
                Font.Size = 0;
            }
            global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, fontResource);
			// Centres the text vertically: a 20-unit high rectangle and a 12-unit font height give
			// 4, while a font taller than the box gives a negative value, which is replaced by 1.
			double yposition = (logicalRectangle.Height - this.Font.AbsoluteHeight)/2.0;
			if (yposition < 0)
				yposition = 1.0;
            // The left offset is twice the inner rectangle's LLX, with a floor of 2: LLX 1.5 gives
            // 3 and LLX 0.5 gives 2.
            double xposition = Math.Max(newRectangle.LLX * 2.0, 2.0);
            String tdString = String.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", xposition, yposition);
            global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, tdString);
            byte[] encodeText = this.Font.GetEncodedBytes(DropDownListField.SelectedItem.Name);
			this.appearance.Canvas.RawStream.InternalStream.Write(encodeText, 0, encodeText.Length);
			global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, " Tj\n");
			global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "ET\nEMC\n");
			// The /Filter entry is set right after encoding; the two belong together, since the
			// entry tells readers how to decode the stored bytes.
			this.appearance.Canvas.RawStream.Stream =  CharacterMap.EncodeStream(this.appearance.Canvas.RawStream.Stream);
			this.appearance.Canvas.RawStream.Dictionary.SetName("/Filter", "/FlateDecode");
		}
	}
}

/*
 * Keeps a PDF free text annotation's dictionary and its drawn appearance in step. Each property
 * reads or writes one entry of the raw annotation (/T, /Subj, /Contents, /BS, /MK, /DA, /DR,
 * /Rect), and most setters then call RebuildStandardAppearance to regenerate the appearance stream
 * from the current values: fill, border, then wrapped text. The font lives in a field rather than
 * in the dictionary. When the annotation is loaded from an existing dictionary, LoadAppearance
 * fills that field from the /DA font name and size and the matching font resource. Setting Font
 * writes it back into /DA and /DR.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using System.Globalization;
using App.Digest;
using ByteGrids;
using Content;
using CanvasTextLayout;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Represents the PDF free text annotation object.
  /// </summary>
  [Serializable]
  public class PDFFreeTextAnnotation : PDFAnnotation
  {
    /// <summary>
    /// Current default appearance font. Appearance rebuilds read it, and when it is null they draw
    /// only the fill and border.
    /// </summary>
    PDFFontBase font;
    #region Ctors & destructor
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFFreeTextAnnotation"/> class.
    /// </summary>
    public PDFFreeTextAnnotation()
    {
      this.RawAnnotation.SetName("/Subtype", "/FreeText");
      // The Font assignment below rewrites /DA through __ExportFont, so this string is replaced
      // before the constructor finishes.
      this.RawAnnotation.SetText("/DA", "/Courier 12 Tf 0 0 0 rg");

      this.BorderColor = new PDFRgbColor(0, 0, 0);
      this.BorderWidth = 1;
      this.Font = new PDFFont(PDFFontFace.Courier, 12);

      this.annotationType = PDFAnnotationType.FreeText;
      // Stores the operating system user name of the running process as the /T entry.
      this.Author = Environment.UserName;
    }
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFFreeTextAnnotation"/> class.
    /// </summary>
    /// <param name="rawAnnotation">Annotation dictionary.</param>
    internal PDFFreeTextAnnotation(PDFCosObject rawAnnotation)
      : base(rawAnnotation)
    {
      this.annotationType = PDFAnnotationType.FreeText;
      // Recovers the font field from the stored /DA string, because only the font name and size
      // are kept in the dictionary.
      this.LoadAppearance();
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets or sets the author of the annotation.
    /// </summary>
    public string Author
    {
      get { return this.RawAnnotation.GetText("/T", ""); }
      // The setter writes only when the text differs, so assigning the current value leaves the
      // dictionary untouched.
      set { if (value != this.Author) this.RawAnnotation.SetText("/T", value); }
    }
    /// <summary>
    /// Gets or sets the subject of the annotation.
    /// </summary>
    public string Subject
    {
      get { return this.RawAnnotation.GetText("/Subj", ""); }
      set { if (value != this.Subject) this.RawAnnotation.SetText("/Subj", value); }
    }
    /// <summary>
    /// Gets or sets the free text contents of the annotation.
    /// </summary>
    public override string Contents
    {
      get { return base.Contents; }
      set
      {
        if (value != this.Contents)
        {
          this.RawAnnotation.SetText("/Contents", value);
          this.RebuildStandardAppearance();
        }
      }
    }
    /// <summary>
    /// Gets or sets the border width.
    /// </summary>
    public double BorderWidth
    {
      get
      {
        double width = 0;

        PDFDictionary bsDictionary = this.RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
        if (bsDictionary != null)
          width = bsDictionary.GetDouble("/W", 0.0);

        return width;
      }
      set
      {
        // Negative widths are clamped, so -3 is stored as /W 0, and a zero width makes the rebuild
        // skip the border stroke.
        if (value < 0) value = 0;

        PDFDictionary bsDictionary = this.RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
        if (bsDictionary == null)
        {
          bsDictionary = new PDFDictionary();
          this.RawAnnotation.SetDictionary("/BS", bsDictionary);
        }

        bsDictionary.SetNumber("/W", value);
        this.RebuildStandardAppearance();
      }
    }
    /// <summary>
    /// Gets or sets the border style.
    /// </summary>
    public PDFBorderStyle BorderStyle
    {
      get
      {
        PDFBorderStyle style = PDFBorderStyle.Solid;

        PDFDictionary bsDictionary = this.RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
        if (bsDictionary != null)
        {
          // A missing /S counts as solid, the same as when /BS itself is absent.
          string s = bsDictionary.GetText("/S", "/S");
          switch (s)
          {
            case "/S":
              style = PDFBorderStyle.Solid;
              break;
            case "/D":
              style = PDFBorderStyle.Dashed;
              break;
            case "/U":
              style = PDFBorderStyle.Underline;
              break;
            case "/B":
              style = PDFBorderStyle.Beveled;
              break;
            case "/I":
              style = PDFBorderStyle.Inset;
              break;
          }
        }
        return style;
      }
      set
      {
        PDFDictionary bsDictionary = this.RawAnnotation.GetDictionary("/BS", (PDFDictionary)null);
        if (bsDictionary == null)
        {
          bsDictionary = new PDFDictionary();
          this.RawAnnotation.SetDictionary("/BS", bsDictionary);
        }

        // The PDF style name is the first letter of the enum name (Dashed gives /D, Beveled gives
        // /B), and this matches the names the getter switches on.
        bsDictionary.SetName("/S", "/" + value.ToString().Substring(0, 1));
        if (value == PDFBorderStyle.Dashed)
        {
          // A dashed border gets a dash array of [3], meaning 3 units on and 3 units off.
          // Switching to another style leaves any existing /D in place.
          PDFArray dashArray = new PDFArray(new double[] { 3 });
          bsDictionary.SetArray("/D", dashArray);
        }

        this.RebuildStandardAppearance();
      }
    }
    /// <summary>
    /// Gets or sets the border color.
    /// </summary>
    public PDFDeviceColor BorderColor
    {
      get
      {
        PDFDeviceColor borderColor = null;

        PDFDictionary mkDictionary = this.RawAnnotation.GetDictionary("/MK", (PDFDictionary)null);
        if (mkDictionary != null)
        {
          PDFArray bc = mkDictionary.GetArray("/BC", (PDFArray)null);
          borderColor = PDFDeviceColor.CreateFromArray(bc);
        }

        return borderColor;
      }
      set
      {
        if (value != null)
        {
          PDFDictionary mkDictionary = this.RawAnnotation.GetDictionary("/MK", (PDFDictionary)null);
          if (mkDictionary == null)
          {
            mkDictionary = new PDFDictionary();
            this.RawAnnotation.SetDictionary("/MK", mkDictionary);
          }

          PDFArray bc = new PDFArray(value.GetComponents());
          mkDictionary.SetArray("/BC", bc);
        }
        else
        {
          // Clearing the color removes /BC, and it drops /MK entirely once nothing else is left in
          // it.
          PDFDictionary mkDictionary = this.RawAnnotation.GetDictionary("/MK", (PDFDictionary)null);
          if (mkDictionary != null)
          {
            mkDictionary.RemoveItem("/BC");
            if (mkDictionary.Count == 0)
              this.RawAnnotation.RemoveItem("/MK");
          }
        }

        this.RebuildStandardAppearance();
      }
    }
    /// <summary>
    /// Gets or sets the default appearance font deifinition.
    /// </summary>
    public PDFFontBase Font
    {
      get
      {
        return this.font;
      }
      set
      {
        // There is no equality check here, so every assignment rewrites /DA and /DR and rebuilds
        // the appearance.
        this.font = value;
        this.__ExportFont(this.font, this.TextColor);
        this.RebuildStandardAppearance();
      }
    }
    /// <summary>
    /// Gets or sets the color of the text-font.
    /// </summary>
    public PDFRgbColor TextColor
    {
      get
      {
        PDFRgbColor color = new PDFRgbColor(0, 0, 0);

        // Only the stored /DA string is consulted. With no /DA the result is black.
        string da = this.RawAnnotation.GetText("/DA", "");

        if (da.Length > 0)
        {
          string[] tokens = da.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

          // Tokens are scanned from the end, so the last colour operator in /DA wins. That is why
          // the setter can simply append a new rg.
          for (int i = tokens.Length - 1; i >= 0; i--)
          {

            if (tokens[i] == "rg" || tokens[i] == "k" || tokens[i] == "g" || tokens[i] == "sc")
            {

              List<float> real = new List<float>();

              // Collects the numeric operands that precede the operator, walking back until a
              // token that starts with a letter, such as Tf. The values are gathered in reverse
              // order.
              for (int j = i - 1; j >= 0 && !char.IsLetter(tokens[j][0]); j--)
              {
                float val = 0;
                float.TryParse(tokens[j], NumberStyles.Float, CultureInfo.InvariantCulture, out val);
                real.Add(val);
              }

              switch (real.Count)
              {
                case 1:
                  {
                    byte gray = (byte)(255 * real[0] + 0.5f);
                    color = new PDFRgbColor(gray, gray, gray);
                  }
                  break;
                case 3:
                  {
                    // Because the operands were gathered backwards, real[2] is red. For "1 0 0.5
                    // rg", real is [0.5, 0, 1], which gives r 255, g 0 and b (byte)(127.5 + 0.5) =
                    // 128.
                    byte r = (byte)(255 * real[2] + 0.5f);
                    byte g = (byte)(255 * real[1] + 0.5f);
                    byte b = (byte)(255 * real[0] + 0.5f);
                    color = new PDFRgbColor(r, g, b);
                  }
                  break;
                // Four operands are recognised but not converted, so the result stays black.
                case 4:
                  //cmyk
                  break;
              }

              break;
            }
          }

        }

        return color;
      }
      set
      {
        if (!object.ReferenceEquals(this.Color, value))
        {
          if (value != null)
          {
            string da = this.RawAnnotation.GetText("/DA", "");
            // Appends the colour as an rg operator with components scaled from 0–255 to 0–1. For
            // example, 255, 0, 0 appends " 1 0 0 rg ".
            da += string.Format(CultureInfo.InvariantCulture, " {0} {1} {2} rg ",
              value.R / 255f, value.G / 255f, value.B / 255f);
            this.RawAnnotation.SetText("/DA", da);
          }
          else
            this.RawAnnotation.RemoveItem("/DA");

          this.RebuildStandardAppearance();
        }
      }
    }
    /// <summary>
    /// Gets or sets the annotation rectangle.
    /// </summary>
    public override PDFRectangle PDFRectangle
    {
      get { return base.PDFRectangle; }
      set
      {
        if (value == null)
          throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

        // Corners are swapped in place on the caller's object, so LLX 100 with URX 20 is stored as
        // LLX 20 and URX 100.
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

        // The raw rectangle array is stored directly and then the appearance is rebuilt at the new
        // size.
        this.RawAnnotation["/Rect"] = value.RawRectangle;
        this.RebuildStandardAppearance();
      }
    }
    #endregion
    #region Private methods
    internal override void LoadAppearance()
    {
      base.LoadAppearance();
      string daTokenName = "";
      double fontSize = 0;

      string da = ActionHandler.GetDefaultAppearance(this.RawAnnotation);
      if (da != "")
      {
        string[] tokens = da.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        // The loop runs over every token with no break, so when /DA holds several Tf operators,
        // the values from the first one in the string are the ones kept.
        for (int i = tokens.Length - 1; i >= 0; i--)
        {
          if (tokens[i] == "Tf")
          {
            if (i - 2 >= 0)
              daTokenName = tokens[i - 2];

            // The size is the token just before Tf and the font name the token two before it. In
            // "/Helv 9 Tf", the name is /Helv and the size is 9. An unparsable size leaves 0.
            double.TryParse(tokens[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize);
          }
        }
      }

      if (daTokenName != "")
      {
        PDFCosObject daTokenFont = null;
        // Looks up the named font among the annotation's resources. If it is not found, the font
        // field keeps its previous value.
        daTokenFont = ActionHandler.FindFontResource(this.AnnotationObject, daTokenName);
        if (daTokenFont != null)
        {
          this.font = PDFFontBase.CreateFont(daTokenFont);
          if (this.font != null)
            this.font.Size = fontSize;
        }
      }
    }
    private void __ExportFont(PDFFontBase font, PDFDeviceColor textColor)
    {
      string da = this.__GetContentsDa(font, textColor);

      // /DA is always overwritten, even with a null font, in which case it holds only the colour
      // part or nothing.
      this.RawAnnotation.SetText("/DA", da);
      if (font != null)
      {
        PDFDictionary drDictionary = this.RawAnnotation.GetDictionary("/DR", (PDFDictionary)null);
        if (drDictionary == null)
        {
          drDictionary = new PDFDictionary();
          this.RawAnnotation["/DR"] = drDictionary;
        }

        PDFDictionary fontDictionary = new PDFDictionary();
        // A new /Font dictionary replaces any previous one, so /DR ends up listing just this font.
        fontDictionary[font.FontName] = font.FontDictionaryObject;
        drDictionary["/Font"] = fontDictionary;
      }
    }
    private string __GetContentsDa(PDFFontBase font, PDFDeviceColor textColor)
    {
      string daFont = "";
      if (font != null)
        daFont = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.######} Tf ", font.FontName, font.Size);

      string daColor = "";
      if (textColor != null)
      {
        double[] val = textColor.GetComponents();
        // The number of colour components picks the operator: 1 gives g, 3 gives rg, and 4 gives
        // k. Any other count writes no colour.
        switch (val.Length)
        {
          case 1:
            daColor = string.Format(CultureInfo.InvariantCulture, "{0:0.######} g ",
              val[0]);
            break;
          case 3:
            daColor = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} rg ",
              val[0], val[1], val[2]);
            break;
          case 4:
            daColor = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} {3:0.######} k ",
              val[0], val[1], val[2], val[3]);
            break;
        }
      }

      return daFont + daColor;
    }
    internal override void RebuildStandardAppearance()
    {
      // An empty rectangle leaves the existing appearance as it is.
      if (this.PDFRectangle.IsEmpty)
        return;

      this.Appearance = new PDFAnnotationAppearance();
      PDFRectangle lr = this.LogicalRectangle;
      // The new appearance takes the logical rectangle's size, and non-positive dimensions are not
      // assigned.
      if (lr.Width > 0) this.Appearance.Width = lr.Width;
      if (lr.Height > 0) this.Appearance.Height = lr.Height;

      (this.appearance).Canvas.ResetContentStream();

      PDFArray matrix = GetAppearanceMatrix();
      this.appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrix);

      if (this.Color != null)
      {
        PDFBrush fill = new PDFBrush(this.Color);
        this.appearance.Canvas.DrawRectangle(fill, 0, 0, this.appearance.Width, this.appearance.Height);
      }

      double border = 0;
      if (this.BorderColor != null && this.BorderWidth > 0)
      {
        border = this.BorderWidth;
        PDFPen stroke = new PDFPen(this.BorderColor, border);
        // The stroke is inset by half the pen width so it lies inside the box. A width of 2 on a
        // 100 by 50 box strokes the rectangle from (1, 1) with size 98 by 48.
        this.appearance.Canvas.DrawRectangle(stroke, border / 2, border / 2,
          this.appearance.Width - border, this.appearance.Height - border);
      }

      // A clip path the size of the appearance is written inside a saved graphics state, and that
      // state is restored before any text operators.
      ColorSpaceInfo.SaveState(this.appearance.Canvas.RawStream.InternalStream);
      ColorSpaceInfo.WriteRectangle(this.appearance.Canvas.RawStream.InternalStream,
        0, 0, this.appearance.Width, this.appearance.Height, 0);
      ColorSpaceInfo.ClipNonZero(this.appearance.Canvas.RawStream.InternalStream);


      //Draw text
      ColorSpaceInfo.RestoreState(this.appearance.Canvas.RawStream.InternalStream);

      // Without a font, the appearance keeps only the fill and border.
      if (this.Font == null)
        return;

      PDFDictionary drDictionary = this.RawAnnotation.GetDictionary("/DR", (PDFDictionary)null);
      if (drDictionary == null)
      {
        drDictionary = new PDFDictionary();
        this.RawAnnotation.SetDictionary("/DR", drDictionary);
      }

      // Re-registers the current font in /DR and regenerates /DA from it, so the dictionary
      // matches what is drawn below.
      PDFDictionary fontDictionary = new PDFDictionary();
      drDictionary.SetDictionary("/Font", fontDictionary);
      fontDictionary.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);

      string da = this.__GetContentsDa(this.Font, this.TextColor);
      this.RawAnnotation.SetText("/DA", da);

      // The font used for drawing may be a different object chosen for the contents' characters.
      // When it is, OnTextShown is passed the text so that font can account for it.
      PDFFontBase appearanceFont = CharacterMap.GetEncodedFontForText(this.Font, this.Contents, new Dictionary<string, object>());
      if (!object.ReferenceEquals(appearanceFont, this.Font))
      {
        appearanceFont.OnTextShown(this.Contents);
      }

      PDFDictionary resourcesDictionary = this.appearance.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", (PDFDictionary)null);
      if (resourcesDictionary == null)
      {
        resourcesDictionary = new PDFDictionary();
        this.appearance.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resourcesDictionary);
      }

      PDFDictionary fontsResource = new PDFDictionary();
      resourcesDictionary.SetDictionary("/Font", fontsResource);
      // The appearance stream's own resources name the drawing font, which the Tf in the stream
      // refers to.
      fontsResource.SetCosObject(appearanceFont.FontName, appearanceFont.FontDictionaryObject);

      PDFArray procsetsResource = new PDFArray();
      procsetsResource.Add(new PDFName("/PDF"));
      procsetsResource.Add(new PDFName("/Text"));
      procsetsResource.Add(new PDFName("/ImageC"));
      procsetsResource.Add(new PDFName("/ImageB"));
      procsetsResource.Add(new PDFName("/ImageI"));
      resourcesDictionary.SetArray("/ProcSet", procsetsResource);

      // Text is wrapped in a /Tx marked-content sequence and a single BT/ET text object.
      global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream,
        "/Tx BMC\nBT\n");

      da = this.__GetContentsDa(appearanceFont, this.TextColor);
      // A size of 0 would make the line spacing and wrapping meaningless, so it is replaced by 10
      // and the Tf operator is regenerated.
      if (appearanceFont.Size == 0)
      {
        appearanceFont.Size = 10;
        da = this.__GetContentsDa(appearanceFont, this.TextColor);
      }

      global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, da);
      global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "\n");

      List<string> lines = null;
      double leading = 0;
      double leadingFactor = (float)1.2;

      PDFRectangle text = lr;
      PDFFontBase textFont = appearanceFont;

      // Splits the contents into lines that fit the full appearance width for the drawing font.
      lines = FormField.PartitionText(this.Contents, textFont, text.Width, new PDFTextFormatOptions());
      // The first baseline sits one line height (1.2 × size) below the top, less 2 units of
      // padding. Height 50 at size 12 gives 48 - 14.4 = 33.6. If the box is too short, it falls
      // back to 1.
      leading = (text.Height - 2) - (textFont.Size * leadingFactor);

      if (leading < 0)
        leading = 1;

      double y = leading;
      double prevxadvance = 0;
      double xpos = 2;
      for (int i = 0; i < lines.Count; i++)
      {
        // The left margin is twice the border width, but at least 2. A border of 1 gives 2, and a
        // border of 3 gives 6.
        xpos = Math.Max(border * 2, 2);
        // Td moves relative to the previous line start. The first line moves to (xpos, y), and
        // later lines move by (0, -1.2 × size), since xpos minus prevxadvance is zero.
        string cmd = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n",
          xpos - prevxadvance, y);
        global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, cmd);

        // Line breaks are trimmed, and the text bytes are written as encoded by the drawing font,
        // followed by the Tj operator.
        byte[] lineBytes = textFont.GetEncodedBytes(lines[i].TrimEnd('\r', '\n'));
        this.appearance.Canvas.RawStream.InternalStream.Write(lineBytes, 0, lineBytes.Length);
        global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, " Tj\n");

        prevxadvance = xpos;
        y = -(textFont.Size * leadingFactor);
      }


      global::StreamFilters.StreamDecoder.WriteString(this.appearance.Canvas.RawStream.InternalStream, "ET\nEMC\n");

      // The finished stream is replaced by the output of EncodeStream, and the dictionary declares
      // it as FlateDecode.
      this.appearance.Canvas.RawStream.Stream = CharacterMap.EncodeStream(this.appearance.Canvas.RawStream.Stream);
      this.appearance.Canvas.RawStream.Dictionary.SetName("/Filter", "/FlateDecode");
    }
    #endregion
  }
}

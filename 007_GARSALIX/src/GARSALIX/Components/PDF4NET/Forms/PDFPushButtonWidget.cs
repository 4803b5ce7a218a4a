/*
 * Wraps a push-button widget annotation by reading and writing entries of its raw dictionary: /AP
 * with /R and /D, /H, /MK with /CA, /I and /TP, and /Q. LoadAppearance fills the cached appearance
 * and icon wrappers from the file, and most setters then call RebuildStandardAppearance. That
 * method either hands the whole appearance to the XFA image path, when the document's XFA form
 * registers an image edit field under this field's name, or redraws the normal stream and any
 * existing rollover and down streams through RegenerateWidgetPushButton.
 * RegenerateWidgetPushButton draws, in order, the background, the border, a clip, and then the
 * icon and caption laid out by IconLayoutMode and Align.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Forms.XFA;
using App.Digest;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Class PDFPushButtonWidget.
	/// </summary>
	public class PDFPushButtonWidget : PDFFieldWidget
	{
		#region Private members...
		/// <summary>
		/// Cached wrappers for the /R and /D entries of the /AP dictionary. They are filled from
		/// the file by LoadAppearance, and after that the setters keep them in step with it.
		/// </summary>
		private PDFAnnotationAppearance rolloverAppearance;
		private PDFAnnotationAppearance downAppearance;
		/// <summary>
		/// Wrapper for the /MK /I stream, set by LoadAppearance or by the Icon setter and drawn by
		/// RegenerateWidgetPushButton.
		/// </summary>
		private PDFFormXObject icon;
		/// <summary>
		/// Drawing size of the icon. LoadAppearance never sets it, so a loaded icon keeps size zero
		/// and is not drawn until IconSize is assigned.
		/// </summary>
		private SizeF iconSize;
		#endregion

		#region Public constructors...
		public PDFPushButtonWidget()
		{
		}

		internal PDFPushButtonWidget(PDFCosObject rawWidget) : base(rawWidget)
		{
		}
		#endregion

		#region Internal properties...
		internal PDFPushButtonField PushButtonField
		{
			get
			{	
				// Null when the owning field is not a PDFPushButtonField, because the as cast
				// yields null rather than throwing.
				return this.Field as PDFPushButtonField;
			}
		}
		#endregion

		#region Public properties...

		/// <summary>
		/// Gets or sets the appearance to use when the cursor enters the widget annotation's 
		/// active area (without the mouse button pressed).
		/// </summary>
		/// <value>The rollover appearance.</value>
		public PDFAnnotationAppearance RolloverAppearance
		{
			get
			{
				return rolloverAppearance;
			}

			// Assigning the same reference does nothing. Unlike Caption or Icon, this setter does
			// not rebuild anything; the new stream is only redrawn on the next
			// RebuildStandardAppearance.
			set
			{
				if(rolloverAppearance != value)
				{
					rolloverAppearance = value;
					PDFDictionary apDictionary = null;
					if(rolloverAppearance != null)
					{
						// /AP is created on demand, so /R can be added even when the annotation
						// had no appearances before.
						apDictionary = this.RawAnnotation.GetDictionary("/AP", null);
						if(apDictionary == null)
						{
							apDictionary = new PDFDictionary();
							this.RawAnnotation.SetDictionary("/AP", apDictionary);
						}
						apDictionary.SetCosObject("/R", rolloverAppearance.GraphicsContainerObject);
					}
					else
					{
						apDictionary = this.RawAnnotation.GetDictionary("/AP", null);
						if(apDictionary != null)
						{
							apDictionary.RemoveItem("/R");
							// An /AP left empty after /R is removed is dropped from the annotation
							// instead of staying as an empty dictionary.
							if(apDictionary.Count == 0)
								this.RawAnnotation.RemoveItem("/AP");
						}
					}	
				}
			}
		}

		/// <summary>
		/// Gets or sets the appearance to use when the widget annotation's active area is 
		/// being clicked with the mouse button.
		/// </summary>
		/// <value>The down appearance.</value>
		public PDFAnnotationAppearance DownAppearance
		{
			get
			{
				return downAppearance;
			}
			
			// Follows the same pattern as RolloverAppearance for the /D entry, which
			// RegenerateWidgetPushButton draws with the pressed border.
			set
			{
				if(downAppearance != value)
				{
					downAppearance = value;
					PDFDictionary apDictionary = null;
					if(downAppearance != null)
					{
						apDictionary = this.RawAnnotation.GetDictionary("/AP", null);
						if(apDictionary == null)
						{
							apDictionary = new PDFDictionary();
							this.RawAnnotation.SetDictionary("/AP", apDictionary);
						}
						apDictionary.SetCosObject("/D", downAppearance.GraphicsContainerObject);
					}
					else
					{
						apDictionary = this.RawAnnotation.GetDictionary("/AP", null);
						if(apDictionary != null)
						{
							apDictionary.RemoveItem("/D");
							if(apDictionary.Count == 0)
								this.RawAnnotation.RemoveItem("/AP");
						}
					}        
				}
			}
		}

		/// <summary>
		/// Gets or sets the mode that true on highlightMode will be highlighted when the
		/// button annotation's active area is being pressed or held down.
		/// </summary>
		/// <value>The highlight mode.</value>
		public PDFPushButtonHighlightMode HighlightMode
		{
			get
			{
				PDFPushButtonHighlightMode mode = PDFPushButtonHighlightMode.None;
				// A missing /H reads as the empty string, and that or any name other than /I, /O
				// or /P maps to None.
				string value = this.RawAnnotation.GetText("/H", "");
				switch(value)
				{
					case "/I":
						mode = PDFPushButtonHighlightMode.Invert;
						break;
					case "/O":
						mode = PDFPushButtonHighlightMode.Outline;
						break;
					case "/P":
						mode = PDFPushButtonHighlightMode.Push;
						break;					
				}
				return mode;
			}
			set
			{
				// Writes the first letter of the enum member's name as a name, so Invert gives /I
				// and Push gives /P. None gives /N, which the getter reads back as None.
				this.RawAnnotation.SetName("/H", "/" + value.ToString().Substring(0, 1));
			}
		}

		/// <summary>
		/// Gets or sets caption of push button.
		/// </summary>
		/// <value>The caption.</value>
		public string Caption
		{
			get
			{
				string caption = "";
				// A missing /MK or /CA yields an empty caption rather than null.
				PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
				if (mkDict != null)
					caption = mkDict.GetText("/CA", "");
				return caption;	
			}
			set
			{
				// A null or empty value removes /CA instead of storing an empty string, and drops
				// /MK if nothing else is left in it.
				if(!string.IsNullOrEmpty(value))
				{
					PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
					if(mkDict == null)
					{
						mkDict = new PDFDictionary();
						this.RawAnnotation.SetDictionary("/MK", mkDict);
					}
					mkDict.SetText("/CA", value);
				}
				else
				{
					PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
					if(mkDict != null)
					{
						mkDict.RemoveItem("/CA");
						if(mkDict.Count == 0)
							this.RawAnnotation.RemoveItem("/MK");
					}
				}
				// Unlike the Icon and Align setters, this rebuild runs even when the caption has
				// not changed.
				this.RebuildStandardAppearance();
			}		
		}

		/// <summary>
		/// Gets or sets the form XObject used to draw icon.
		/// </summary>
		/// <value>The icon.</value>
		public PDFFormXObject Icon
		{
			get
			{
				return icon;
			}
			set
			{
				if(icon != value)
				{
					icon = value;
					if(icon != null)
					{
						// Assigning an icon overwrites any earlier IconSize with the icon's own
						// dimensions; for example, a 32 x 16 form gives IconSize 32 x 16.
						iconSize = new SizeF((float)icon.Width, (float)icon.Height);
						PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
						if(mkDict == null)
						{
							mkDict = new PDFDictionary();
							this.RawAnnotation.SetDictionary("/MK", mkDict);
						}
						mkDict.SetCosObject("/I", icon.GraphicsContainerObject);
					}
					else
					{
						// Clearing the icon also zeroes IconSize, so a later icon assignment
						// starts from the icon's own size.
						iconSize = new SizeF(0, 0);
						PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
						if(mkDict != null)
						{
							mkDict.RemoveItem("/I");
							if(mkDict.Count == 0)
								this.RawAnnotation.RemoveItem("/MK");
						}
					}
					this.RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of icon.
		/// </summary>
		/// <value>The size of the icon.</value>
		public SizeF IconSize
		{
			get
			{
				return iconSize;
			}
			set
			{
				// No /MK entry is written here, so the size exists only in this object and is lost
				// when the widget is reloaded.
				if(iconSize != value)
				{
					iconSize = value;
					this.RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets the mode of icon and text layout.
		/// </summary>
		/// <value>The icon layout mode.</value>
		public PDFPushButtonIconLayoutMode IconLayoutMode
		{
			get
			{
				PDFPushButtonIconLayoutMode mode = PDFPushButtonIconLayoutMode.NoIcon;
				PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
				if(mkDict != null)
					mode = (PDFPushButtonIconLayoutMode)mkDict.GetInt("/TP", 0);
				return mode;
			}
			set
			{
				// The current value is compared first, so an unchanged mode neither creates /MK
				// nor triggers a rebuild.
				if(this.IconLayoutMode != value)
				{
					PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
					if(mkDict == null)
					{
						mkDict = new PDFDictionary();
						this.RawAnnotation.SetDictionary("/MK", mkDict);
					}
					mkDict.SetInteger("/TP", (int)value);
					this.RebuildStandardAppearance();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether horizontal alignment of value.
		/// </summary>
		/// <value>The align.</value>
		public PDFFieldTextAlign Align
		{
			get
			{
				// /Q defaults to 1 when absent, and the integer is cast straight to
				// PDFFieldTextAlign.
				return (PDFFieldTextAlign)this.RawAnnotation.GetInt("/Q", 1);	
			}
			set
			{
				if(value != this.Align)
				{
					this.RawAnnotation.SetInteger("/Q", (int)value);
					this.RebuildStandardAppearance();
				}			
			}
		}
		#endregion

		#region Internal methods...
		internal override void LoadAppearance()
		{
			// The base call runs first. After it, /N, /R and /D each replace the cached wrapper
			// only when present, so a missing entry leaves the earlier wrapper in place.
			base.LoadAppearance();

			// read appearance dictionary
			PDFDictionary apDictionary = this.RawAnnotation.GetDictionary("/AP", null);
			if(apDictionary != null)
			{
				PDFCosObject normalAppearance = apDictionary.GetCosObject("/N", null);
				if(normalAppearance != null)
					this.appearance = new PDFAnnotationAppearance(normalAppearance);
				PDFCosObject rolloverAppearance = apDictionary.GetCosObject("/R", null);
				if(rolloverAppearance != null)
					this.rolloverAppearance = new PDFAnnotationAppearance(rolloverAppearance);
				PDFCosObject downAppearance = apDictionary.GetCosObject("/D", null);
				if(downAppearance != null)
					this.downAppearance = new PDFAnnotationAppearance(downAppearance);			
			}

			// read MK dictionary
			PDFDictionary mkDict = this.RawAnnotation.GetDictionary("/MK", null);
			if(mkDict != null)
			{
				// Only the icon stream is read from /MK; the caption, /TP and /Q are read on
				// demand by their properties.
				PDFCosObject iconStreamObject = mkDict.GetCosObject("/I", null);
				if(iconStreamObject != null)
					this.icon = new PDFFormXObject(iconStreamObject);
			}
		}

		internal override PDFCosObject GetNormalAppearance()
		{
			// If an XFA image edit field is registered under this field's name, the appearance is
			// redrawn from its image before the base call returns it. Otherwise the base result is
			// returned unchanged.
			if(this.Field.Form != null && this.Field.Form.XFAForm != null)
			{
				// A missing registration gives null, and the as cast below then also yields null,
				// so the branch is skipped.
				XFAField xfaField = this.Field.Form.XFAForm.GetRegisteredField(this.Field.Name);
				XFAImageEditField xfaImageEditField = xfaField as XFAImageEditField;
				if(xfaImageEditField != null)
				{
					RegenerateWidgetImageEditField(xfaImageEditField);
				}
			}			
			return base.GetNormalAppearance();
		}

		internal override void RebuildStandardAppearance()
		{

			if (this.appearance == null)
				// set default Appearance so field becomes visible
				this.Appearance = new PDFAnnotationAppearance();

			// The XFA image path replaces the whole appearance and returns, so no caption,
			// rollover or down streams are produced for such fields.
			if(this.Field.Form != null && this.Field.Form.XFAForm != null)
			{
				XFAField xfaField = this.Field.Form.XFAForm.GetRegisteredField(this.Field.Name);
				XFAImageEditField xfaImageEditField = xfaField as XFAImageEditField;
				if(xfaImageEditField != null)
				{
					RegenerateWidgetImageEditField(xfaImageEditField);
					return;
				}
			}

			// generate normal appearance
			this.RegenerateWidgetPushButton(this.appearance, "/N");
			// Rollover and down streams are redrawn only if they already exist; this method never
			// creates them.
			if(this.rolloverAppearance != null)
				// generate rollover appearance
				this.RegenerateWidgetPushButton(this.rolloverAppearance, "/R");
			if(this.downAppearance != null)
				// generate appearance while pressed
				this.RegenerateWidgetPushButton(this.downAppearance, "/D");				
		}

		#region Private methods...
		/// <summary>
		/// Rebuilds one appearance stream from scratch in a fixed order: size, matrix, background,
		/// border, clip, and then the optional icon and caption text. Only "/D" changes the border
		/// drawing.
		/// </summary>
		private void RegenerateWidgetPushButton(PDFAnnotationAppearance appearance, string appearanceType)
		{
			// An empty widget rectangle leaves the appearance exactly as it was.
			if(this.PDFRectangle.IsEmpty)
				return;
			PDFRectangle logicalBounds = this.LogicalRectangle;	

			// A non-positive logical width or height keeps the appearance's current value.
			if(logicalBounds.Width > 0)
				appearance.Width = logicalBounds.Width;
			if(logicalBounds.Height > 0)
				appearance.Height = logicalBounds.Height;				

			// clear canvas
			appearance.Canvas.ResetContentStream();

			// set matrix
			PDFArray matrix = this.GetAppearanceMatrix();
			// Replaces any earlier /Matrix on the stream dictionary with the one from
			// GetAppearanceMatrix.
			appearance.GraphicsContainerObject.Dictionary.SetArray("/Matrix", matrix);

			// draw background
			this.DrawBackground(appearance);

			// draw border
			PDFRectangle clipRect = this.DrawBorder(appearance, appearanceType == "/D");

			// Writes the clip rectangle straight to the raw stream, so the caption stays inside the
			// border.
			ColorSpaceInfo.WriteRectangle(appearance.Canvas.RawStream.InternalStream, clipRect.LLX, clipRect.LLY, clipRect.Width, clipRect.Height, 0);
			// Because the clip is set after the border, the border is not affected, while
			// everything drawn later, including the icon, is limited to clipRect.
			ColorSpaceInfo.ClipNonZero(appearance.Canvas.RawStream.InternalStream);

			// draw caption
			string caption = this.Caption;
			// With no font, or with neither caption nor icon, the appearance keeps only background
			// and border.
			if(this.Font == null || (string.IsNullOrEmpty(caption) && this.icon == null))
				return;
			// The document's shared object cache is passed only when the field belongs to a form;
			// otherwise null is passed.
			Dictionary<string, object> sharedFonts = this.Field.Form != null ? this.Field.Form.Document.SharedObjectsCache : null;
			PDFFontBase textFont = CharacterMap.GetEncodedFontForText(this.Font, caption, sharedFonts);
			// GetEncodedFontForText may return a different font object that covers the caption's characters.
			// That font is told which text it must be able to show.
			if(textFont != this.Font)
				textFont.OnTextShown(caption);
			PDFDictionary resources = appearance.GraphicsContainerObject.Dictionary.GetDictionary("/Resources", null);
			if(resources == null)
			{
				resources = new PDFDictionary();
				appearance.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resources);
			}
			// A fresh /Font dictionary holding only the text font replaces the previous one, so
			// fonts from earlier rebuilds do not pile up.
			PDFDictionary fontDict = new PDFDictionary();
			resources.SetDictionary("/Font", fontDict);
			fontDict.SetCosObject(textFont.FontName, textFont.FontDictionaryObject);
			PDFArray procSet = new PDFArray();
			procSet.Add(new PDFName("/PDF"));
			procSet.Add(new PDFName("/Text"));
			procSet.Add(new PDFName("/ImageC"));
			procSet.Add(new PDFName("/ImageB"));
			procSet.Add(new PDFName("/ImageI"));			
			resources.SetArray("/ProcSet", procSet);
			// The annotation's /DR gets a new /Font holding the widget's own Font, not textFont,
			// again replacing any earlier /Font there.
			PDFDictionary dr = this.RawAnnotation.GetDictionary("/DR", null);
			if(dr == null)
			{
				dr = new PDFDictionary();
				this.RawAnnotation.SetDictionary("/DR", dr);
			}
			PDFDictionary drFontDict = new PDFDictionary();
			dr.SetDictionary("/Font", drFontDict);
			drFontDict.SetCosObject(this.Font.FontName, this.Font.FontDictionaryObject);
			global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, "BT\n");
			string fontCommand = BuildFontAndColorOperators(textFont, "", this.TextColor);
			// A size of 0 is replaced with 10 and the operators are rebuilt. The change is made on
			// textFont itself, so it persists after this call.
			if(textFont.Size == 0.0)
			{
				textFont.Size = 10.0F;
				fontCommand = BuildFontAndColorOperators(textFont, "", this.TextColor);
			}
			global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, fontCommand + "\n");
			// Centres the font height vertically: a height of 20 and an AbsoluteHeight of 8 give y
			// = 6. A font taller than the box gives a negative value, which becomes 1.
			double y = (logicalBounds.Height - this.Font.AbsoluteHeight) / 2;
			if(y < 0)
				y = 1;
			// This value is kept only if Align is none of Left, Center or Right.
			double x = (logicalBounds.Width - clipRect.LLX - 2 - clipRect.LLY - 2 - this.Font.MeasureString(caption)) / 2;
			switch(this.Align)
			{
				case PDFFieldTextAlign.Left:
					// Uses twice the clip's left edge, but never less than 2: LLX 1 gives 2, and
					// LLX 3 gives 6.
					x = Math.Max(clipRect.LLX * 2, 2);
					break;
				case PDFFieldTextAlign.Center:
					// Ignores the border, so a width of 100 and a caption width of 40 give x = 30.
					x = (logicalBounds.Width - this.Font.MeasureString(caption)) / 2;
					break;
				case PDFFieldTextAlign.Right:
					// Subtracts clipRect.LLY, 2 and the caption width from the width: 100 - 1 - 2
					// - 40 gives x = 57.
					x = logicalBounds.Width - clipRect.LLY - 2 - this.Font.MeasureString(caption);
					break;
			}
			// An icon is only drawn if it has a positive size. Setting IconSize to zero hides it
			// while keeping /MK /I. The appearance stream has its origin at the bottom left, so the
			// icon is mirrored about the x axis to stand upright, its bottom edge at the given y.
			if(this.icon != null && this.iconSize.Width > 0 && this.iconSize.Height > 0)
			{
				switch(this.IconLayoutMode)
				{
					case PDFPushButtonIconLayoutMode.NoIcon:
						break;
					case PDFPushButtonIconLayoutMode.IconBottom:
						// Stacks the icon below the text line and centres both together. With
						// height 40, font height 10 and icon height 16, the icon sits at 7 and the
						// text at 24.
						double tempY = (logicalBounds.Height - this.Font.AbsoluteHeight - this.iconSize.Height) / 2;
						appearance.Canvas.DrawFormXObject(this.icon, (appearance.Width - this.iconSize.Width) / 2, tempY, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
						y = tempY + this.iconSize.Height + 1;
						break;
					case PDFPushButtonIconLayoutMode.IconTop:
						// With the same numbers, the icon sits at 7 + 10 + 1 = 18 and the text at
						// 18 - 10 = 8.
						double tempY1 = (logicalBounds.Height - this.Font.AbsoluteHeight - this.iconSize.Height) / 2 + this.Font.AbsoluteHeight + 1;
						appearance.Canvas.DrawFormXObject(this.icon, (appearance.Width - this.iconSize.Width) / 2, tempY1, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
						y = tempY1 - this.Font.AbsoluteHeight;
						break;
					case PDFPushButtonIconLayoutMode.IconLeft:
						// IconLeft and IconRight centre only the icon vertically, and the text
						// keeps the y computed from the font.
						double tempY2 = (logicalBounds.Height - this.iconSize.Height) / 2;
						switch(this.Align)
						{
							case PDFFieldTextAlign.Left:
								appearance.Canvas.DrawFormXObject(this.icon, x, tempY2, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
								// The icon takes the text's starting point, and the text moves
								// right by the icon width plus 1.
								x = x + this.iconSize.Width + 1;
								break;
							case PDFFieldTextAlign.Center:
								// With x 30 and icon width 16, the icon is drawn at 22 and the
								// text moves to 39.
								appearance.Canvas.DrawFormXObject(this.icon, x - this.iconSize.Width / 2, tempY2, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
								x = x + this.iconSize.Width / 2 + 1;
								break;
							case PDFFieldTextAlign.Right:
								// The icon is drawn just left of the right-aligned text, which
								// keeps its position.
								appearance.Canvas.DrawFormXObject(this.icon, x - this.iconSize.Width - 1, tempY2, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);								
								break;
						}
						break;
					case PDFPushButtonIconLayoutMode.IconRight:
						double tempY3 = (logicalBounds.Height - this.iconSize.Height) / 2;
						switch(this.Align)
						{
							case PDFFieldTextAlign.Left:
								// The icon follows the end of the caption, with a gap of 1.
								appearance.Canvas.DrawFormXObject(this.icon, x + this.Font.MeasureString(caption) + 1, tempY3, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);								
								break;
							case PDFFieldTextAlign.Center:
								// The text shifts left by half the icon width, so the text and
								// icon stay centred together.
								x -= this.iconSize.Width / 2;
								appearance.Canvas.DrawFormXObject(this.icon, x + this.Font.MeasureString(caption) + 1, tempY3, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);								
								break;
							case PDFFieldTextAlign.Right:
								// The text shifts left by the full icon width. From x 57 with icon
								// width 16 and caption width 40, the text starts at 41 and the
								// icon at 82.
								x -= this.iconSize.Width;
								appearance.Canvas.DrawFormXObject(this.icon, x + this.Font.MeasureString(caption) + 1, tempY3, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
								break;
						}
						break;
					case PDFPushButtonIconLayoutMode.IconOnly :
                    case PDFPushButtonIconLayoutMode.IconOverlay:
						// Centred in the whole appearance. With IconOverlay the caption is written
						// afterwards, so it lies on top of the icon.
						appearance.Canvas.DrawFormXObject(this.icon, (appearance.Width - this.iconSize.Width) / 2, (appearance.Height - this.iconSize.Height) / 2, this.iconSize.Width, this.iconSize.Height, 0, PDFContentMirroring.XAxisMirroring);
						break;
				}
			}
			// IconOnly suppresses the caption; every other mode, NoIcon included, positions it
			// with Td and shows it with Tj.
			if(this.IconLayoutMode != PDFPushButtonIconLayoutMode.IconOnly)
			{
				// Invariant culture and at most six decimals keep the operands valid PDF numbers
				// under any culture, so 12.5 is never written as 12,5.
				string textPoint = string.Format(CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", x, y);
				global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, textPoint);				
				// The bytes come from textFont, the font named in the operator string, and go into
				// the raw stream between Td and Tj.
				byte[] captionBuffer = textFont.GetEncodedBytes(caption);
				appearance.Canvas.RawStream.InternalStream.Write(captionBuffer, 0, captionBuffer.Length);				
				global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, " Tj\n");
				global::StreamFilters.StreamDecoder.WriteString(appearance.Canvas.RawStream.InternalStream, "ET\n");
			}
		}

		/// <summary>
		/// Replaces the normal appearance with a new one that holds only the XFA field's image,
		/// sized according to its aspect setting.
		/// </summary>
		private void RegenerateWidgetImageEditField(XFAImageEditField imageEdit)
		{	
			byte[] data = imageEdit.GetImageBytes();
			// Without image data, the current appearance is left untouched.
			if (data == null)
				return;

			// A new appearance discards any earlier drawing, the caption included.
			this.Appearance = new PDFAnnotationAppearance();

			PDFRectangle logicalBounds = this.LogicalRectangle;	

			if(logicalBounds.Width > 0)
				this.appearance.Width = logicalBounds.Width;
			if(logicalBounds.Height > 0)
				this.appearance.Height = logicalBounds.Height;				

			MemoryStream stream = new MemoryStream(data);
			// GDI+ needs the source stream to stay open while the Bitmap is in use, so the stream
			// is closed only after drawing.
			Bitmap bitmap = (Bitmap)Image.FromStream(stream);

			// Every mode except Actual clips to the appearance box. Actual is not clipped, so a
			// large image can extend past the widget.
			if (imageEdit.ImageAspect != XFAImageAspect.Actual)
			{
				PDFPath path = new PDFPath();
				path.Rectangle(0, 0, this.appearance.Width, this.appearance.Height);
				this.appearance.Canvas.SetClipRegion(path);
			}

			PDFImage image = new PDFImage(bitmap);
			
			// KeepBoth applies to any aspect value not tested below.
			PDFKeepAspectRatio ratio = PDFKeepAspectRatio.KeepBoth;

			double w = this.appearance.Width;
			double h = this.appearance.Height;
			if (imageEdit.ImageAspect == XFAImageAspect.None)
				ratio = PDFKeepAspectRatio.KeepNone;
			if (imageEdit.ImageAspect == XFAImageAspect.Actual)
			{
				// Actual converts pixels to points at 72 per inch, using 96 when the bitmap
				// reports a resolution of 0: 200 pixels at 96 dpi give 150.
				double hres = bitmap.HorizontalResolution;
				if (hres == 0)
					hres = 96;
				double vres = bitmap.VerticalResolution;
				if (vres == 0)
					vres = 96;

				w = (72*bitmap.Width)/hres;
				h = (72*bitmap.Height)/vres;
				ratio = PDFKeepAspectRatio.KeepNone;
			}
			if (imageEdit.ImageAspect == XFAImageAspect.Width)
				ratio = PDFKeepAspectRatio.KeepWidth;
			if (imageEdit.ImageAspect == XFAImageAspect.Height)
				ratio = PDFKeepAspectRatio.KeepHeight;

			// The image is drawn from the origin, with width, height and aspect handling chosen
			// above.
			this.appearance.Canvas.DrawImage(image, 0, 0, w, h, 0, ratio);

			// The bitmap is disposed before the stream is closed, because it depends on that
			// stream.
			bitmap.Dispose();
			stream.Close();
			stream = null;
			data = null;

			// Undoes the clip set above, which also applied only when the aspect was not Actual.
			if (imageEdit.ImageAspect != XFAImageAspect.Actual)
				this.appearance.Canvas.ResetClipRegion();
		}
		#endregion
		#endregion
	}
}

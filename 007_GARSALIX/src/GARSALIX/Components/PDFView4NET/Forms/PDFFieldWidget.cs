/*
 * Wraps a form-field widget annotation and keeps each property in step with entries of its PDF
 * dictionary: /BS for border width and style, /MK for border color, background color and rotation,
 * /DA for the default text font and color, /AP for the normal appearance, and /AA for focus and
 * blur actions. Loading from an existing object parses /DA for the font name and size and resolves
 * that font in the resources, then reads the actions. TextColor and Font both rebuild /DA through
 * SetDefaultAppearance, each passing along the other's current value. DrawBackground and
 * DrawBorder paint into an appearance, and DrawBorder returns the area left for content. The
 * nested subclass keeps rotation in the widget's own /Rotate entry instead of /MK /R.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Actions;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using PdfContent;
using PdfFormInternals;

namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents a field widget annotation.
	/// </summary>
	/// <remarks>
	/// An interactive form (sometimes referred to as an AcroForm) is a 
	/// collection of fields for gathering information interactively from the
	/// user.
	/// </remarks>
	public class PDFFieldWidget : PDFAnnotation
	{
		/// <summary>
		/// The owning form field, set from inside the assembly only.
		/// </summary>
		PDFField field;
		/// <summary>
		/// Focus and blur actions are cached here, loaded from /AA by LoadActions and written back
		/// through SetAction by their setters.
		/// </summary>
		PDFAction focus;
		PDFAction blur;
		/// <summary>
		/// Cached font, filled by LoadAppearance from /DA; the Font getter returns this copy
		/// without reading the dictionary again.
		/// </summary>
		PDFFontBase font;

		/// <summary>
		/// A new widget has only its subtype set here; no font or actions are loaded, so Font,
		/// Focus and Blur start as null.
		/// </summary>
		public PDFFieldWidget()
		{
			this.GetDictionary().SetName("/Subtype", "/Widget");
			this.annotationType = PDFAnnotationType.Widget;
		}

		internal PDFFieldWidget(PdfStreamObject annotationObject) : base(annotationObject)
		{
			this.annotationType = PDFAnnotationType.Widget;
			// The font is parsed from /DA here, before the /Fo and /Bl actions are read from /AA.
			this.LoadAppearance();
			this.LoadActions();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the widget field can be resized in the user interface.
		/// </summary>
		public bool AllowResize
		{
			get
			{
				return this.isResizable;
			}
			set
			{
				this.isResizable = value;
			}
		}

		/// <summary>
		/// Gets the field.
		/// </summary>
		public PDFField Field
		{
			get
			{
				return this.field;
			}
			internal set
			{
				this.field = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PDFAction"/> to be performed when the annotation receives the input focus.
		/// </summary>
		public PDFAction Focus
		{
			get
			{
				return this.focus;
			}
			set
			{
				this.focus = value;
				this.SetAction("/Fo", this.focus);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PDFAction"/> to be performed when the annotation loses the input focus.
		/// </summary>
		public PDFAction Blur
		{
			get
			{
				return this.blur;
			}
			set
			{
				this.blur = value;
				this.SetAction("/Bl", this.blur);
			}
		}

		/// <summary>
		/// Gets or sets the appearance of the annotation.
		/// </summary>
		public override PDFAnnotationAppearance Appearance
		{
			get
			{
				return this.appearance;
			}
			
			// Stores the appearance as the /N entry of /AP and creates /AP if needed; clearing it
			// removes /N and drops /AP once it is empty.
			set
			{
				if (this.appearance != value)
				{
					this.appearance = value;
					if (this.appearance != null)
					{
						PdfDictionary apd = this.GetDictionary().GetSubDictionary("/AP", null);
						if (apd == null)
						{
							apd = new PdfDictionary();
							this.GetDictionary().SetDictionaryValue("/AP", apd);
						}
						apd.SetStreamObject("/N", this.appearance.GetAnnotationDictionary());

						PDFImageAppearance iappearance = this.appearance as PDFImageAppearance;
						// An image appearance takes the widget's current rotation so it is drawn
						// turned the same way.
						if (iappearance != null)
							iappearance.Rotation = this.Rotation;
					}
					else
					{
						PdfDictionary apd = this.GetDictionary().GetSubDictionary("/AP", null);
						if (apd != null)
						{
							apd.Remove("/N");
							if (apd.GetCount() == 0)
								this.GetDictionary().Remove("/AP");
						}
					}

					// The changed flag and notification happen only while appearance-change
					// notification is enabled.
					if (this.enableAppearanceChangedNotification)
					{
						this.hasAppearanceChanged = true;
						this.NotifyPropertyChanged("Appearance");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the border of the widget.
		/// </summary>
		/// <remarks>
		/// The value is specified in PDF user units (<see cref="PDFDocument.Unit"/>).
		/// </remarks>
		public double BorderWidth
		{
			get
			{
				// Returns -1 when /BS is missing and 0 when /BS has no /W; DrawBorder treats -1 as
				// "not set" and switches to a width of 1 if there is a border color.
				double w = -1.0;
				PdfDictionary bs = this.GetDictionary().GetSubDictionary("/BS", null);
				if (bs != null)
					w = bs.GetNumber("/W", 0.0);
				return w;
			}
			set
			{
				// Negative widths are stored as 0.
				if (value < 0.0)
					value = 0.0;

				PdfDictionary bs = this.GetDictionary().GetSubDictionary("/BS", null);
				if (bs == null)
				{
					bs = new PdfDictionary();
					this.GetDictionary().SetDictionaryValue("/BS", bs);
				}
				bs.SetNumber("/W", value);
				
				this.NotifyPropertyChanged("BorderWidth", true);
			}
		}

		/// <summary>
		/// Gets or sets the border style of the widget.
		/// </summary>
		public PDFBorderStyle BorderStyle
		{
			get
			{
				PDFBorderStyle style = PDFBorderStyle.Solid;
				PdfDictionary bs = this.GetDictionary().GetSubDictionary("/BS", null);
				if (bs != null)
				{
					// A missing /S reads as "/S", and any name not listed below also leaves the
					// style Solid.
					string sname = bs.GetObjectText("/S", "/S");
					switch (sname)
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
				PdfDictionary bs = this.GetDictionary().GetSubDictionary("/BS", null);
				if (bs == null)
				{
					bs = new PdfDictionary();
					this.GetDictionary().SetDictionaryValue("/BS", bs);
				}
				// Writes a slash plus the first letter of the enum name, e.g. Dashed gives "/D"
				// and Beveled gives "/B", matching the names the getter recognizes.
				bs.SetName("/S", "/" + value.ToString().Substring(0, 1));
				if (value == PDFBorderStyle.Dashed)
				{
					// A dashed border gets a /D dash array of a single 3, meaning equal dashes and
					// gaps of 3 units.
					PdfArray array = new PdfArray(new double[1] { 3.0 });
					bs.SetArray("/D", array);
				}
				
				this.NotifyPropertyChanged("BorderStyle", true);
			}
		}

		/// <summary>
		/// Gets or sets the color of the border of the widget.
		/// </summary>
		public PDFDeviceColor BorderColor
		{
			get
			{
				PDFDeviceColor color = null;
				PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
				if (mk != null)
				{
					PdfArray carray = mk.GetArray("/BC", null);
					color = PDFDeviceColor.FromPdfColor(carray);
				}
				return color;
			}
			set
			{
				if (value != null)
				{
					PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
					if (mk == null)
					{
						mk = new PdfDictionary();
						this.GetDictionary().SetDictionaryValue("/MK", mk);
					}
					double[] components = value.GetComponents();
					// RGB colors hold 0-255 values and are scaled to the 0-1 range PDF uses, e.g.
					// (255, 128, 0) becomes (1, 0.50196, 0); gray and CMYK components are written
					// unchanged.
					if (components.Length == 3)
					{
						components[0] /= 255.0;
						components[1] /= 255.0;
						components[2] /= 255.0;
					}
					PdfArray array = new PdfArray(components);
					mk.SetArray("/BC", array);
				}
				else
				{
					// A null color removes /BC and also removes /MK once nothing else is left in
					// it.
					PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
					if (mk != null)
					{
						mk.Remove("/BC");
						if (mk.GetCount() == 0)
							this.GetDictionary().Remove("/MK");
					}
				}
				this.NotifyPropertyChanged("BorderColor", true);
			}
		}

		/// <summary>
		/// Gets or sets the background color of the widget.
		/// </summary>
		public PDFDeviceColor BackColor
		{
			get
			{
				PDFDeviceColor color = null;
				PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
				if (mk != null)
				{
					PdfArray carray = mk.GetArray("/BG", null);
					color = PDFDeviceColor.FromPdfColor(carray);
				}
				return color;
			}
			set
			{
				if (value != null)
				{
					PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
					if (mk == null)
					{
						mk = new PdfDictionary();
						this.GetDictionary().SetDictionaryValue("/MK", mk);
					}
					double[] components = value.GetComponents();
					// Same scaling as BorderColor: three components are converted from 0-255 to
					// 0-1 before being stored in /BG.
					if (components.Length == 3)
					{
						components[0] /= 255.0;
						components[1] /= 255.0;
						components[2] /= 255.0;
					}
					PdfArray array = new PdfArray(components);
					mk.SetArray("/BG", array);
				}
				else
				{
					// A null color removes /BG, and /MK is dropped if it is then empty.
					PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
					if (mk != null)
					{
						mk.Remove("/BG");
						if (mk.GetCount() == 0)
							this.GetDictionary().Remove("/MK");
					}
				}
				this.NotifyPropertyChanged("BackColor", true);
			}
		}

		/// <summary>
		/// Gets or sets the color of the text of the widget.
		/// </summary>
		public PDFDeviceColor TextColor
		{
			get
			{
				PDFDeviceColor color = null;
				string[] components;
				// /DA may be inherited from a parent field, so it is looked up through the field
				// hierarchy.
				string da = FormFieldHelper.GetInheritedDefaultAppearance(this.GetDictionary());
				if (da != "")
				{
					// Splitting on spaces, slashes and line breaks turns "/Helv 12 Tf 0 0 1 rg"
					// into Helv, 12, Tf, 0, 0, 1, rg, so operands sit just before their operator.
					components = da.Split(new char[] { ' ', '/', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

					// Scanning from the end makes the last color operator in /DA decide the color.
					for (int i = components.Length - 1; i >= 0; i--)
					{
						switch (components[i])
						{
							case "g":
								double gray = double.Parse(components[i - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								color = new PDFGrayColor(gray);
								break;
							case "rg":
								double blue = double.Parse(components[i - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								double green = double.Parse(components[i - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								double red = double.Parse(components[i - 3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								// Each 0-1 channel becomes a byte with rounding, e.g. 0.5 gives
								// 127.5 + 0.5 = 128.
								color = new PDFRgbColor((byte)((red * 255.0) + 0.5), (byte)((green * 255.0) + 0.5), (byte)((blue * 255.0) + 0.5));
								break;
							case "k":
								double black = double.Parse(components[i - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								double yellow = double.Parse(components[i - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								double magenta = double.Parse(components[i - 3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								double cyan = double.Parse(components[i - 4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
								color = new PDFCmykColor(cyan, magenta, yellow, black);
								break;
							// Collects every numeric token directly before "sc"; 1, 3 or 4 values
							// choose gray, RGB or CMYK, and any other count leaves color null so
							// the scan goes on to earlier tokens.
							case "sc":
								List<double> comps = new List<double>();
								int jdx = i - 1;
								while (jdx >= 0)
								{
									double comp = 0.0;
									if (!double.TryParse(components[jdx], out comp))
									{
										break;
									}
									else
									{
										comps.Insert(0, comp);
										jdx--;
									}
								}

								switch (comps.Count)
								{
									case 1:
										color = new PDFGrayColor(comps[0]);
										break;
									case 3:
										color = new PDFRgbColor((byte)((comps[0] * 255.0) + 0.5), (byte)((comps[1] * 255.0) + 0.5), (byte)((comps[2] * 255.0) + 0.5));
										break;
									case 4:
										color = new PDFCmykColor(comps[0], comps[1], comps[2], comps[3]);
										break;
								}
								break;
						}
						if (color != null)
							break;
					}
				}
				// With no usable color operator the text color is black gray (0).
				if (color == null)
					color = new PDFGrayColor(0.0);
				return color;
			}
			set
			{
				// /DA is rebuilt with the cached font, so the font part is kept while the color
				// changes.
				this.SetDefaultAppearance(this.font, value);
				this.NotifyPropertyChanged("TextColor", true);
			}
		}

		/// <summary>
		/// Gets or sets the rotation of the widget.
		/// </summary>
		public override PDFRotationMode Rotation
		{
			get
			{
				// Rotation comes from /MK /R, and a stored -90 is read as 270.
				int r = 0;
				PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
				if (mk != null)
					r = mk.GetInt("/R", 0);

				if (r == -90)
					r = 270;

				return (PDFRotationMode)r;
			}
			set
			{
				// Nothing is written and no notification is raised when the rotation is unchanged.
				if (value != this.Rotation)
				{
					PdfDictionary mk = this.GetDictionary().GetSubDictionary("/MK", null);
					if (mk == null)
					{
						mk = new PdfDictionary();
						this.GetDictionary().SetDictionaryValue("/MK", mk);
					}
					mk.SetInt("/R", (int)value);

					this.NotifyPropertyChanged("Rotation", true);
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of the text of the widget.
		/// </summary>
		public PDFFontBase Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
				// /DA is regenerated with the current text color, so changing the font keeps the
				// color.
				this.SetDefaultAppearance(this.font, this.TextColor);
				this.NotifyPropertyChanged("Font", true);
			}
		}

		/// <summary>
		/// Gets or sets the visibility status of the widget.
		/// </summary>
		public PDFFieldWidgetVisibilityStatus VisibilityStatus
		{
			get
			{
				PDFFieldWidgetVisibilityStatus status = PDFFieldWidgetVisibilityStatus.Visible;
				// Bit 2 means shown on screen and bit 1 means printed. Hidden or NoView clears the
				// screen bit; a missing Print flag clears the print bit. With Print set and Hidden
				// clear the value stays 3 (Visible); with Hidden and Print set it becomes 1
				// (HiddenPrintable).
				int value = 3;
				
				if ((this.Flags & PDFAnnotationFlags.Hidden) == PDFAnnotationFlags.Hidden ||
					(this.Flags & PDFAnnotationFlags.NoView) == PDFAnnotationFlags.NoView)
					value &= 1;

				if ((this.Flags & PDFAnnotationFlags.Print) != PDFAnnotationFlags.Print)
					value &= 2;

				switch (value)
				{
					case 3:
						status = PDFFieldWidgetVisibilityStatus.Visible;
						break;
					case 2:
						status = PDFFieldWidgetVisibilityStatus.VisibleNonPrintable;
						break;
					case 1:
						status = PDFFieldWidgetVisibilityStatus.HiddenPrintable;
						break;
					case 0:
						status = PDFFieldWidgetVisibilityStatus.Hidden;
						break;
				}

				return status;
			}
			set
			{
				// The status's numeric value is assigned directly as the whole flag set, replacing
				// every other annotation flag.
				this.Flags = (PDFAnnotationFlags)value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="PDFRectangle"/> of the annotation.
		/// </summary>
		public override PDFRectangle PDFRectangle
		{
			get
			{
				return base.PDFRectangle;
			}
			set
			{
				// Corners are swapped so that LLX <= URX and LLY <= URY; the rectangle passed in
				// is itself changed.
				if (value == null)
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

				if (value.LLX > value.URX)
				{
					double tmp = value.LLX;
					value.LLX = value.URX;
					value.URX = tmp;
				}

				if (value.LLY > value.URY)
				{
					double tmp = value.LLY;
					value.LLY = value.URY;
					value.URY = tmp;
				}
				this.GetDictionary()["/Rect"] = value.GetBoundsArray();
				this.NotifyPropertyChanged("PDFRectangle", true);
			}
		}

		/// <summary>
		/// Gets or sets the tab order of the widget.
		/// </summary>
		public int TabOrder
		{
			get
			{
				// Counts widget annotations up to and including this one; starting at -1 gives the
				// first widget order 0. A widget without a page reports -1.
				int order = -1;
				if (this.page != null)
				{
					for (int idx = 0; idx < this.page.Annotations.Count; idx++)
					{
						if (this.page.Annotations[idx].Type == PDFAnnotationType.Widget)
							order++;

						if (this.page.Annotations[idx] == this)
							break;
					}
				}
				return order;
			}
			set
			{
				// Negative orders are treated as 0.
				if (value < 0)
					value = 0;

				int order = this.TabOrder;
				if (order != value && this.page != null)
				{
					// incr is how many widgets this one must pass. The loop walks toward the
					// target, adding one step to rindex per annotation, and stops once that many
					// widgets are passed. Example: going from order 2 to 0 across a non-widget and
					// two widgets gives incr -2 and rindex -3.
					int incr = value - order;
					int rindex = 0;
					int aindex = this.page.Annotations.IndexOf(this);
					if (incr < 0)
					{
						for (int idx = aindex - 1; idx >= 0; idx--)
						{
							rindex--;
							if (this.page.Annotations[idx].Type == PDFAnnotationType.Widget)
								incr++;

							if (incr == 0)
								break;
						}
					}
					else
					{
						for (int idx = aindex + 1; idx < this.page.Annotations.Count; idx++)
						{
							rindex++;
							if (this.page.Annotations[idx].Type == PDFAnnotationType.Widget)
								incr--;

							if (incr == 0)
								break;
						}
					}

					// rindex is an offset from the current position, not an absolute index; if too
					// few widgets exist, the walk ends at the end of the list.
					this.page.Annotations.MoveItem(this, rindex);
				}
			}
		}

		internal override void LoadActions()
		{
			base.LoadActions();

			// Focus and blur come from the /Fo and /Bl entries of the additional-actions
			// dictionary, if there is one.
			PdfDictionary adict = this.GetDictionary().GetSubDictionary("/AA", null);
			if (adict != null)
			{
				this.LoadAction(adict, "/Fo", ref this.focus);
				this.LoadAction(adict, "/Bl", ref this.blur);
			}
		}

		internal override void LoadAppearance()
		{
			base.LoadAppearance();

			string fname = "";
			double fsize = 0.0;

			string da = FormFieldHelper.GetInheritedDefaultAppearance(this.GetDictionary());
			if (da != "")
			{
				// Uses the same tokenization as TextColor, so the font name arrives without its
				// leading slash.
				string[] tokens = da.Split(new char[] { ' ', '/', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				// The loop does not stop at a match, so the last Tf processed, which is the
				// earliest one in /DA, sets the name and size.
				for (int idx = tokens.Length - 1; idx >= 0; idx--)
				{
					if (tokens[idx] == "Tf")
					{
						if (idx - 2 >= 0)
							fname = tokens[idx - 2];
						double.TryParse(tokens[idx - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fsize);
					}
				}
			}

			if (fname != "")
			{
				// The slash removed by the split is restored before the name is looked up in the
				// font resources.
				if (!fname.StartsWith("/"))
					fname = "/" + fname;
				PdfStreamObject fobj = FormFieldHelper.FindFontResource(this.GetPdfObject(), fname);
				if (fobj == null)
				{
					// When the font resource cannot be found, Helvetica at size 10 is used and the
					// parsed size is ignored.
					this.font = new PDFFont(PDFFontFace.Helvetica, 10);
					return;
				}

				this.font = PDFFontBase.CreatePDFFont(fobj);
				// The size parsed from /DA is applied; if parsing failed it is 0.
				if (this.font != null)
					this.font.Size = fsize;
			}
		}

		internal virtual string BuildDefaultAppearance(PDFFontBase font, PDFDeviceColor color)
		{
			string s1 = "";
			if (font != null)
			{
				// The font name is written as is with up to six decimals for the size, e.g. size
				// 12 gives "<name> 12 Tf ".
				s1 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1:0.######} Tf ", font.FontName, font.Size);
			}

			string s2 = "";
			if (color != null)
			{
				double[] components = color.GetComponents();
				switch (components.Length)
				{
					case 1:
						s2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} g ", components[0]);
						break;
					case 3:
						// RGB components are scaled from 0-255 to 0-1, e.g. (255, 0, 0) gives "1 0
						// 0 rg ". The result ends with a space and is empty when font and color
						// are both null.
						s2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} rg ", components[0] / 255.0, components[1] / 255.0, components[2] / 255.0);
						break;
					case 4:
						s2 = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} {2:0.######} {3:0.######} k ", components[0], components[1], components[2], components[3]);
						break;
				}
			}

			return s1 + s2;
		}

		internal void SetDefaultAppearance(PDFFontBase font, PDFDeviceColor color)
		{
			string da = this.BuildDefaultAppearance(font, color);
			// /DA is set on the widget's own dictionary and overrides any inherited value.
			this.GetDictionary().SetString("/DA", da);
			if (font != null)
			{
				PdfDictionary rdict = this.GetDictionary().GetSubDictionary("/DR", null);
				if (rdict == null)
				{
					rdict = new PdfDictionary();
					this.GetDictionary()["/DR"] = rdict;
				}
				// /DR /Font is replaced by a new dictionary holding only this font, so other font
				// entries there are dropped.
				PdfDictionary fdict = new PdfDictionary();
				fdict[font.FontName] = font.GetFontObject();
				rdict["/Font"] = fdict;
			}
		}

		internal virtual void DrawBackground(PDFAnnotationAppearance appearance)
		{
			// No background is painted when /MK has no /BG entry.
			PDFDeviceColor color = this.BackColor;
			if (color != null)
			{
				PaintSource brush = new PaintSource(color);
				appearance.GetAppearanceData().DrawLine(brush, 0.0, 0.0, appearance.Width, appearance.Height);
			} 
		}

		internal virtual PDFRectangle DrawBorder(PDFAnnotationAppearance appearance, bool isPressed)
		{
			PDFDeviceColor color = this.BorderColor;
			double width = this.BorderWidth;
			PDFBorderStyle style = this.BorderStyle;

			// With no /BS entry but a border color, a default width of 1 is used.
			if (width == -1.0 && color != null)
				width = 1.0;

			double left = 0.0;
			double right = 0.0;
			double bottom = 0.0;
			double top = 0.0;
			// The stroked border needs both a positive width and a color.
			if (width > 0.0 && color != null)
			{
				StrokeStyle pen = new StrokeStyle(color, width);
				if (style == PDFBorderStyle.Underline)
				{
					// The underline is stroked half a width above y = 0 so it stays inside the
					// box, and only the inset at that edge (kept in top) grows.
					appearance.GetAppearanceData().DrawLine(pen, 0.0, width / 2.0, appearance.Width, width / 2.0);
					top = width;
				}
				else
				{
					if (style == PDFBorderStyle.Dashed)
					{
						pen.SetDashStyle(StrokeDashStyle.Custom);
						// Dash length scales with width, e.g. width 2 gives 6-unit dashes.
						pen.SetDashArray(new double[1] { 3.0 * width });
					}
					// The stroke is centered on its path, so moving in by half a width keeps it
					// inside: a 100 x 20 box with width 2 gives a rectangle at (1, 1) of size 98 x
					// 18.
					appearance.GetAppearanceData().DrawRectangle(pen, width / 2.0, width / 2.0, appearance.Width - width, appearance.Height - width);
					left = top = right = bottom = width;
				}
			}

			// Beveled and inset styles add a second shaded band of the same width inside the
			// stroked border.
			if (style == PDFBorderStyle.Beveled || style == PDFBorderStyle.Inset)
			{
				PaintSource lgray = null;
				PaintSource dgray = null;
				switch (style)
				{
					// Beveled puts the lighter gray on the first polygon and the darker on the
					// second; pressing swaps them, and Inset uses the reverse pairing.
					case PDFBorderStyle.Beveled:
						if (!isPressed)
						{
							lgray = new PaintSource(new PDFGrayColor(0.75293));
							dgray = new PaintSource(new PDFGrayColor(0.501953));
						}
						else
						{
							lgray = new PaintSource(new PDFGrayColor(0.501953));
							dgray = new PaintSource(new PDFGrayColor(0.75293));
						}
						break;
					case PDFBorderStyle.Inset:
						if (!isPressed)
						{
							lgray = new PaintSource(new PDFGrayColor(0.501953));
							dgray = new PaintSource(new PDFGrayColor(0.75293));
						}
						else
						{
							lgray = new PaintSource(new PDFGrayColor(0.75293));
							dgray = new PaintSource(new PDFGrayColor(0.501953));
						}
						break;
				}
				// This polygon covers the band along the x = left edge and the y = Height edge,
				// closing with a diagonal at each end corner.
				PDFPoint[] lpoints = new PDFPoint[6] 
				{
					new PDFPoint(left, top),
					new PDFPoint(left, appearance.Height - bottom),
                    new PDFPoint(appearance.Width - right, appearance.Height - bottom),
					new PDFPoint(appearance.Width - right - width, appearance.Height - bottom - width), 
					new PDFPoint(left + width, appearance.Height - bottom - width), 
					new PDFPoint(left+ width, top + width)
				};
				appearance.GetAppearanceData().DrawPolygon(null, lgray, lpoints, PaintMode.Winding);

				// The second polygon covers the band along the y = top edge and the right edge,
				// meeting the first along the same diagonals.
				PDFPoint[] dpoints = new PDFPoint[6] 
				{
					new PDFPoint(left, top),
					new PDFPoint(appearance.Width - right, top), 
					new PDFPoint(appearance.Width - right, appearance.Height - bottom), 
					new PDFPoint(appearance.Width - right - width, appearance.Height - bottom - width),
					new PDFPoint(appearance.Width - right - width, top + width),
					new PDFPoint(left + width, top + width)
				};
				appearance.GetAppearanceData().DrawPolygon(null, dgray, dpoints, PaintMode.Winding);

				// Each inset grows by one more width for the shaded band.
				left += width; top += width; right += width; bottom += width;
			}

			// Returns the inner area after borders, e.g. a 100 x 20 beveled widget with a width-1
			// colored border gives (2, 2, 98, 18).
			return new PDFRectangle(left, top, appearance.Width - right, appearance.Height - bottom);
		}
	}
}

namespace PdfFormsCompat
{
	/// <summary>
	/// Differs from PDFFieldWidget only in where rotation is stored: the widget dictionary's own
	/// /Rotate entry, not /MK /R.
	/// </summary>
	internal class DirectRotationFieldWidget : GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget
	{
		internal DirectRotationFieldWidget(PdfStreamObject annotationObject) : base(annotationObject)
		{
		}

		/// <summary>
		/// Gets or sets the rotation of the widget.
		/// </summary>
		public override GARSALIX.Components.PDFView4NET.PDFRotationMode Rotation
		{
			get
			{
				// A stored -90 is read as 270, as in the base getter.
				int r = this.GetDictionary().GetInt("/Rotate", 0);
				if (r == -90)
					r = 270;

				return (GARSALIX.Components.PDFView4NET.PDFRotationMode)r;
			}
			set
			{
				// /Rotate is written, and a notification raised, only when the value changes.
				if (value != this.Rotation)
				{
					this.GetDictionary().SetInt("/Rotate", (int)value);

					this.NotifyPropertyChanged("Rotation", true);
				}
			}
		}
	}
}

/*
 * Models a PDF free text annotation by reading and writing entries of its annotation dictionary
 * (/T, /Q, /Subj, /Contents, /BS, /MK, /DA, /DR, /Rect), with setters raising property-changed
 * notifications. Font and text color meet in the /DA default appearance string: the Font setter
 * and CreateAppearance rebuild it through GetTextTemplateAppereance, and LoadAppearance parses it
 * back into the font field when an annotation is loaded or deserialized. CreateAppearance builds
 * the visible stream: it sizes a new appearance to the rotated rectangle, draws the border through
 * DrawBorder, clips, registers font resources, then writes wrapped text lines as Td/Tj operators
 * and compresses the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;

using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;

using PdfContent;
using PdfFormGraphics;
using PdfFormInternals;


namespace GARSALIX.Components.PDFView4NET.Annotations
{
	/// <summary>
	/// A PDF free text annotation.
	/// </summary>
	[Serializable]
	public class PDFFreeTextAnnotation : PDFAnnotation, ISerializable
	{
		/// <summary>
		/// When true, the Contents setter stores the new text in /Contents without raising a
		/// property-changed notification.
		/// </summary>
		private bool disablePDFMsgs;

		#region constructors

		/// <summary>
		/// Initializes a new instance of the PDFFreeTextAnnotation class.
		/// </summary>
		public PDFFreeTextAnnotation()
		{
			GetDictionary().SetName( "/Subtype", "/FreeText" );
			// /DA must exist before the Font setter below runs, because that setter reads
			// TextColor, which parses this string (black here).
			GetDictionary().SetString( "/DA", "/Courier 12 Tf 0 0 0 rg" );

			this.BorderColor = new PDFRgbColor( 0, 0, 0 );
			this.BorderWidth = 1.0;
			// The Font setter rewrites /DA from this font plus TextColor and places the font
			// object in /DR.
			this.Font = new PDFFont( PDFFontFace.Courier, 12.0 );

			annotationType = PDFAnnotationType.FreeText;
			// The OS user name becomes the default author, stored under /T.
			this.Author = System.Environment.UserName;
		}

		internal PDFFreeTextAnnotation( PdfStreamObject reference ):base( reference )
		{
			annotationType = PDFAnnotationType.FreeText;

			// The font field is not kept in the dictionary, so it is rebuilt from the /DA string
			// here.
			LoadAppearance();
		}

		/// <summary>
		/// Initializes a new instance of the PDFFreeTextAnnotation class from serialized data.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The serialization streaming context.</param>
		protected PDFFreeTextAnnotation( SerializationInfo info, StreamingContext context )
			:
			base( info, context )
		{
			annotationType = PDFAnnotationType.FreeText;

			// Deserialization restores only dictionary data, so the font is rebuilt from /DA just
			// as for a loaded annotation.
			LoadAppearance();
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the annotation author.
		/// </summary>
		public string Author
		{
			get
			{
				return GetDictionary().GetObjectText( "/T", "" );
			}
			set
			{
				// Comparing first means assigning the current value raises no notification.
				if( value != this.Author )
				{
					GetDictionary().SetString( "/T", value );
					this.NotifyPropertyChanged( "Author" );
				}
			}
		}

		/// <summary>
		/// Gets or sets the alignment of the free text.
		/// </summary>
		public PDFFieldTextAlign Align
		{
			get
			{
				// A missing /Q reads as 0 and is cast straight to the alignment enum.
				return( PDFFieldTextAlign )GetDictionary().GetInt( "/Q", 0 );
			}
			set
			{
				if( value != this.Align )
				{
					GetDictionary().SetInt( "/Q", ( int )value );
					this.NotifyPropertyChanged( "Align", true );
				}
			}
		}

		/// <summary>
		/// Gets or sets the subject of the annotation.
		/// </summary>
		public string Subject
		{
			get
			{
				return GetDictionary().GetObjectText( "/Subj", "" );
			}
			set
			{
				if( value != this.Subject )
				{
					GetDictionary().SetString( "/Subj", value );
					this.NotifyPropertyChanged( "Subject" );
				}
			}
		}

		/// <summary>
		/// Gets or sets the text of the annotation.
		/// </summary>
		public override string Contents
		{
			get
			{
				return base.Contents;
			}
			set
			{
				if( value != this.Contents )
				{
					GetDictionary().SetString( "/Contents", value );
					if( !disablePDFMsgs ) this.NotifyPropertyChanged( "Contents", true );
				}
			}
		}

		/// <summary>
		/// Gets or sets the border width of the annotation.
		/// </summary>
		public double BorderWidth
		{
			get
			{
				// Reads 0 when /BS is absent or has no /W.
				double bw = 0;
				PdfDictionary borderStyle = GetDictionary().GetSubDictionary( "/BS", null );
				if( borderStyle != null ) bw = borderStyle.GetNumber( "/W", 0 );
				return bw;
			}
			set
			{
				// Negative widths are clamped to 0; /BS is created on demand. Unlike Author, this
				// notifies even when the value is unchanged.
				if( value < 0 ) value = 0;

				PdfDictionary borderStyle = GetDictionary().GetSubDictionary( "/BS", null );
				if( borderStyle == null )
				{
					borderStyle = new PdfDictionary();
					GetDictionary().SetDictionaryValue( "/BS", borderStyle );
				}
				borderStyle.SetNumber( "/W", value );
				this.NotifyPropertyChanged( "BorderWidth", true );
			}
		}

		/// <summary>
		/// Gets or sets the border style of this annotation.
		/// </summary>
		public PDFBorderStyle BorderStyle
		{
			get
			{
				PDFBorderStyle bs = PDFBorderStyle.Solid;
				PdfDictionary borderStyle = GetDictionary().GetSubDictionary( "/BS", null );
				if( borderStyle != null )
				{
					// A missing /S defaults to "/S", and any name not matched below also leaves
					// the style Solid.
					string style = borderStyle.GetObjectText( "/S", "/S" );
					switch( style )
					{
						case "/S":
							bs = PDFBorderStyle.Solid;
							break;
						case "/D":
							bs = PDFBorderStyle.Dashed;
							break;
						case "/U":
							bs = PDFBorderStyle.Underline;
							break;
						case "/B":
							bs = PDFBorderStyle.Beveled;
							break;
						case "/I":
							bs = PDFBorderStyle.Inset;
							break;
					}
				}
				return bs;
			}
			set
			{
				PdfDictionary borderStyle = GetDictionary().GetSubDictionary( "/BS", null );
				if( borderStyle == null )
				{
					borderStyle = new PdfDictionary();
					GetDictionary().SetDictionaryValue( "/BS", borderStyle );
				}
				// Writes the enum name's first letter as a PDF name, e.g. Dashed becomes "/D" and
				// Inset "/I", which is what the getter's switch reads back.
				borderStyle.SetName( "/S", "/" + value.ToString().Substring( 0, 1 ) );
				if( value == PDFBorderStyle.Dashed )
				{
					// A dashed style also gets a /D dash array of one 3-unit entry.
					PdfArray dash = new PdfArray( new double[] { 3.0 } );
					borderStyle.SetArray( "/D", dash );
				}
				this.NotifyPropertyChanged( "BorderStyle", true );
			}
		}

		/// <summary>
		/// Gets or sets the border color of the annotation.
		/// </summary>
		public PDFDeviceColor BorderColor
		{
			get
			{
				// Returns null when /MK is absent.
				PDFDeviceColor bc = null;
				PdfDictionary mk = GetDictionary().GetSubDictionary( "/MK", null );
				if( mk != null )
				{
					PdfArray borderColor = mk.GetArray( "/BC", null );
					bc = PDFDeviceColor.FromPdfColor( borderColor );
				}
				return bc;
			}
			set
			{
				if( value != null )
				{
					PdfDictionary mk = GetDictionary().GetSubDictionary( "/MK", null );
					if( mk == null )
					{
						mk = new PdfDictionary();
						GetDictionary().SetDictionaryValue( "/MK", mk );
					}
					double []components = value.GetComponents();
					// Three components are taken as 0–255 RGB and scaled to the 0–1 range PDF
					// expects, e.g. (255, 51, 0) becomes (1, 0.2, 0); other lengths are written
					// unchanged.
					if( components.Length == 3 )
					{
						components[0] = components[0] / 255;
						components[1] = components[1] / 255;
						components[2] = components[2] / 255;
					}
					PdfArray borderColor = new PdfArray( components );
					mk.SetArray( "/BC", borderColor );
				}
				else
				{
					// Null removes /BC and also drops /MK once it holds nothing else.
					PdfDictionary mk = GetDictionary().GetSubDictionary( "/MK", null );
					if( mk != null )
					{
						mk.Remove( "/BC" );
						if( mk.GetCount() == 0 ) GetDictionary().Remove( "/MK" );
					}
				}
				this.NotifyPropertyChanged( "BorderColor", true );
			}
		}

		/// <summary>
		/// Gets or sets the text font of the annotation.
		/// </summary>
		public PDFFontBase Font
		{
			get
			{
				return font;
			}
			set
			{
				font = value;
				// A TrueType font gets ApplySubsetting(false) before its font object is placed in
				// /DR by SetFont.
				TrueTypeFont ttFont = font as TrueTypeFont;
				if( ttFont != null ) ttFont.ApplySubsetting( false );
				this.SetFont( font, this.TextColor );

				this.NotifyPropertyChanged( "Font", true );
			}
		}

		/// <summary>
		/// Backing field set by the Font setter or LoadAppearance; it may stay null for a loaded
		/// annotation whose /DA has no Tf.
		/// </summary>
		private PDFFontBase font;

		/// <summary>
		/// Gets or sets the font color of the free text.
		/// </summary>
		public PDFRgbColor TextColor
		{
			get
			{
				// Black is returned whenever /DA is missing, empty, or does not end with a
				// recognised color operator.
				PDFRgbColor color = new PDFRgbColor( 0, 0, 0 );

				string da = GetDictionary().GetObjectText( "/DA", "" );
				if( da.Length > 0 )
				{
					string[] arr_da = da.Split( new char[]{ ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );

					int i = arr_da.Length - 1;
					// Only the final token is checked, so a color operator earlier in /DA is
					// ignored.
					if( i >= 0 && ( arr_da[i] == "rg" || arr_da[i] == "k" || arr_da[i] == "g" || arr_da[i] == "sc" ) )
					{
						List<double> comps = new List<double>();
						// Walks back from the operator collecting numbers until a token starting
						// with a letter (such as "Tf"), so the list holds them right to left. For
						// "/Courier 12 Tf 0 0 0 rg" the walk takes three zeros and stops at "Tf".
						for( int j = i - 1; j >= 0 && !char.IsLetter( arr_da[j][0] ); j-- )
						{
							double comp = 0;
							// A token that fails to parse counts as 0.
							double.TryParse( arr_da[j], NumberStyles.Float, CultureInfo.InvariantCulture, out comp );
							comps.Add( comp );
						}

						switch( comps.Count )
						{
							case 1:
							{
								// Rounds to a byte, e.g. "0.5 g" gives 255 × 0.5 + 0.5 = 128 for
								// all three channels.
								byte gray = ( byte )( 255 * comps[0] + 0.5 );
								color = new PDFRgbColor( gray, gray, gray );
								break;
							}
							case 3:
							{
								// Since the list is reversed, comps[2] is the first number
								// written; the constructor thus receives the three values in the
								// order they appear in /DA.
								byte blue = ( byte )( 255 * comps[2] + 0.5 );
								byte green = ( byte )( 255 * comps[1] + 0.5 );
								byte red = ( byte )( 255 * comps[0] + 0.5 );
								color = new PDFRgbColor( blue, green, red );
								break;
							}
							case 4:
							{
								break;
							}
						}
					}
				}

				return color;
			}
			set
			{
				if( this.Color != value )
				{
					if( value != null )
					{
						string da = GetDictionary().GetObjectText( "/DA", "" );

						// Appends an rg operator with channels scaled to 0–1, e.g. R = 255 writes
						// 1. The appended operator ends the string, so it is the one the getter
						// reads back.
						da +=
							string.Format( CultureInfo.InvariantCulture, " {0} {1} {2} rg ",
							value.R / 255F, value.G / 255F, value.B / 255F );

						GetDictionary().SetString( "/DA", da );
					}
					else
						GetDictionary().Remove( "/DA" );
					this.NotifyPropertyChanged( "TextColor", true );
				}
			}
		}
	

		/// <summary>
		/// Gets or sets the annotation rectangle.
		/// </summary>
		public override PDFRectangle PDFRectangle
		{
			get
			{
				return base.PDFRectangle;
			}
			set
			{
				// Corners are reordered so lower-left never exceeds upper-right, e.g. LLX 100 and
				// URX 50 become 50 and 100. The swap modifies the passed object itself.
				if( value == null ) throw new ArgumentNullException( "PDFRectangle", "The annotation rectangle cannot be null." );

				if( value.LLX > value.URX )
				{
					double copy = value.LLX;
					value.LLX = value.URX;
					value.URX = copy;
				}

				if( value.LLY > value.URY )
				{
					double copy = value.LLY;
					value.LLY = value.URY;
					value.URY = copy;
				}

				GetDictionary()[ "/Rect" ] = value.GetBoundsArray();
				this.NotifyPropertyChanged( "PDFRectangle", true );
			}
		}

		#endregion
		#region methods

		internal override void LoadAppearance()
		{
			// /DA may be inherited from a parent, as resolved by FormFieldHelper. The scan runs
			// from the last token to the first and overwrites on each "Tf", so the first Tf in the
			// string decides the name (two tokens back) and size (one back).
			base.LoadAppearance();

			string fontName = "";
			double fontSize = 0;

			string da = FormFieldHelper.GetInheritedDefaultAppearance( GetDictionary() );
			if( da != "" )
			{
				string [] arr_da = da.Split( new char[]{ ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );

				for( int i = arr_da.Length - 1; i >= 0; i-- )
				{
					if( arr_da[i] == "Tf" )
					{
						if( i - 2 >= 0 ) fontName = arr_da[ i - 2 ];
						double.TryParse( arr_da[ i - 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize );
					}		
				}
			}

			if( fontName != "" )
			{
				// A matching font resource is preferred; the name checks below apply only when
				// none is found.
				PdfStreamObject fontReference = FormFieldHelper.FindFontResource( GetPdfObject(), fontName );
				if( fontReference != null )
					font = PDFFontBase.CreatePDFFont( fontReference );
				else
				{
					// Name matching is by substring, and later checks win: a name holding both
					// "Helv" and "/Courier" ends up Courier. "/Bold" sets bold on whichever face
					// was chosen.
					if( fontName.IndexOf( "Arial" ) != -1 || fontName.IndexOf( "Helv" ) != -1 ) 
						font = new PDFFont( PDFFontFace.Helvetica, 10.0 );
					if( fontName.IndexOf( "/Times" ) != -1 || fontName.IndexOf( "/TiRo" ) != -1 ) 
						font = new PDFFont( PDFFontFace.TimesRoman, 10.0 );
					if( fontName.IndexOf( "/Courier" ) != -1 ) 
						font = new PDFFont( PDFFontFace.Courier, 10.0 );
					
					if( font != null && fontName.IndexOf( "/Bold" ) != -1 ) font.Bold = true;

					// Any unmatched name falls back to Helvetica.
					if( font == null ) font = new PDFFont( PDFFontFace.Helvetica, 10.0 );
				}

				// The size parsed from /DA replaces the 10.0 default; a size that fails to parse
				// sets 0.
				if( font != null ) font.Size = fontSize;
			}
		}

		/// <summary>
		/// Writes /DA for the font and color, then replaces /DR's /Font with a new dictionary
		/// holding only this font, keyed by its FontName, so earlier font entries are dropped.
		/// </summary>
		private void SetFont( PDFFontBase ft, PDFDeviceColor cl )
		{
			string da = GetTextTemplateAppereance( ft, cl );
			GetDictionary().SetString( "/DA", da );

			if( ft != null )
			{
				PdfDictionary docResources = GetDictionary().GetSubDictionary( "/DR", null );
				if( docResources == null )
				{
					docResources = new PdfDictionary();
					GetDictionary()[ "/DR" ] = docResources;
				}
				PdfDictionary docResourcesFonts = new PdfDictionary();
				docResourcesFonts[ ft.FontName ] = ft.GetFontObject();
				docResources[ "/Font" ] = docResourcesFonts;
			}
		}

		/// <summary>
		/// Joins a "name size Tf " part and a color part chosen by component count: 1 gives g, 3
		/// gives rg after dividing by 255, 4 gives k unscaled. For example FontName "/Courier",
		/// size 12 and RGB (255, 0, 0) give "/Courier 12 Tf 1 0 0 rg ". Other counts add no color
		/// operator.
		/// </summary>
		private string GetTextTemplateAppereance( PDFFontBase ft, PDFDeviceColor cl )
		{
			string da = "";

			if( ft != null ) da = string.Format( CultureInfo.InvariantCulture, 
				"{0} {1:0.######} Tf ", ft.FontName, ft.Size );

			string da_cl = "";

			if( cl != null )
			{
				double []comps = cl.GetComponents();

				switch( comps.Length )
				{
					case 1:
						da_cl = string.Format( CultureInfo.InvariantCulture,
							"{0:0.######} g ", comps[0] );
						break;

					case 3:
						da_cl = string.Format( CultureInfo.InvariantCulture,
							"{0:0.######} {1:0.######} {2:0.######} rg ", 
							comps[0]/255, comps[1]/255, comps[2]/255 );
						break;

					case 4:
						da_cl = string.Format( CultureInfo.InvariantCulture,
							"{0:0.######} {1:0.######} {2:0.######} {3:0.######} k ",
							comps[0], comps[1], comps[2], comps[3] );
						break;
				}
			}

			return da + da_cl;
		}

		/// <summary>
		/// Creates the annotation appearance.
		/// </summary>
		internal override void CreateAppearance()
		{
			// An empty rectangle gets no new appearance.
			if( this.PDFRectangle.IsEmpty() ) return;

			// The previous appearance's metafile is cleared before it is replaced.
			if( appearance != null )
			{
				appearance.GetAnnotationDictionary().SetMetafile( null );
				appearance = null;
			}
			
			enableAppearanceChangedNotification = false;
			this.Appearance = new PDFAnnotationAppearance();
			enableAppearanceChangedNotification = true;

			// The rotated rectangle supplies width and height; a zero dimension leaves the new
			// appearance's default.
			PDFRectangle rect = GetRotatedRectangle();

			if( rect.Width > 0 ) this.Appearance.Width = rect.Width;
			if( rect.Height > 0 ) this.Appearance.Height = rect.Height;

			appearance.GetAppearanceData().Reset();
			
			// /Matrix carries the rotation so the form is drawn in unrotated coordinates.
			PdfArray bbox = GetRotationMatrix();
			appearance.GetAnnotationDictionary().GetDictionary().SetArray( "/Matrix", bbox );

			if( this.Color != null )
			{
				PaintSource brush = new PaintSource( this.Color );
				appearance.GetAppearanceData().DrawLine( brush, 0, 0, appearance.Width, appearance.Height );
			}

			double borderWidth = 0;

			DrawBorder( appearance );

			// A rectangle path followed by a no-paint clip confines everything drawn after it,
			// including the text, to the appearance box.
			PdfWriter.WriteRotatedRectangle( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), 0, 0, 
				appearance.Width, appearance.Height, 0 );

			PdfWriter.WriteClipNoPaint( appearance.GetAppearanceData().GetContent().GetStreamBuffer() );
			
			// Without a font the appearance holds only the border.
			if( font == null ) return;
			
			PdfDictionary resources = GetDictionary().GetSubDictionary( "/DR", null );
			if( resources == null )
			{
				resources = new PdfDictionary();
				GetDictionary().SetDictionaryValue( "/DR", resources );
			}

			// /DR's /Font is replaced by a dictionary holding only the current font, and /DA is
			// regenerated to match.
			PdfDictionary font_resources = new PdfDictionary();
			resources.SetDictionaryValue( "/Font", font_resources );
			font_resources.SetStreamObject( font.FontName, font.GetFontObject() );

			string da = GetTextTemplateAppereance( font, this.TextColor );
			GetDictionary().SetString( "/DA", da );

			// A font built for the Contents text, with glyph widths added so wrapping and
			// MeasureString can size each line.
			PDFFontBase txt_font = PDFFontBase.CreatePDFFont( font, this.Contents, null );
			txt_font.AddGlyphWidths( this.Contents );

			// The appearance stream's own /Resources must name the text font used by the Tf
			// operator written below.
			PdfDictionary resources1 = appearance.GetAnnotationDictionary().GetDictionary().GetSubDictionary( "/Resources", null );
			if( resources1 == null )
			{
				resources1 = new PdfDictionary();
				appearance.GetAnnotationDictionary().GetDictionary().SetDictionaryValue( "/Resources", resources1 );
			}

			PdfDictionary resources1_fonts = new PdfDictionary();
			resources1.SetDictionaryValue( "/Font", resources1_fonts );
			resources1_fonts.SetStreamObject( txt_font.FontName, txt_font.GetFontObject() );

			PdfArray procset = new PdfArray();
			procset.Add( new PdfName( "/PDF" ) );
			procset.Add( new PdfName( "/Text" ) );
			procset.Add( new PdfName( "/ImageC" ) );
			procset.Add( new PdfName( "/ImageB" ) );
			procset.Add( new PdfName( "/ImageI" ) );
			resources1.SetArray( "/ProcSet", procset );

			// The text sits in a /Tx marked-content block with one BT/ET text object.
			StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "/Tx BMC\nBT\n" );
			da = GetTextTemplateAppereance( txt_font, this.TextColor );
			// A zero-size font would write "0 Tf"; size 10 is used instead and the operator string
			// is rebuilt.
			if( txt_font.Size == 0 )
			{
				txt_font.Size = 10;
				da = GetTextTemplateAppereance( txt_font, this.TextColor );
			}
			StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), da );
			StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "\n" );

			List<string> text_lines = null;
			double text_vertical_pos = 0;
			double lineLeadMul = 1.2f;

			text_lines = TextLayoutHelper.WrapTextLines( this.Contents, txt_font,
			                                      	rect.Width, new TextOptions() );
			// First baseline is the height minus 2 minus 1.2 × size, e.g. height 50 and size 10
			// give 36; a negative result is set to 1.
			text_vertical_pos = rect.Height - 2 - txt_font.Size * lineLeadMul;
			if( text_vertical_pos < 0 ) text_vertical_pos = 1;

			double ty = text_vertical_pos;
			// The local borderWidth is 0, so left-aligned text starts 2 units from the edge.
			double tx = borderWidth + 2;
			double previousTx = 0;
				
			for( int i = 0; i < text_lines.Count; i++ )
			{
				switch( this.Align )
				{
					case PDFFieldTextAlign.Left:
						tx = borderWidth + 2;
						break;

					case PDFFieldTextAlign.Center:
						// Centered lines start half of the unused width in, e.g. width 100 and a
						// 40-wide line give tx 30.
						tx = ( rect.Width - txt_font.MeasureString( text_lines[i] ) ) / 2;
						break;

					case PDFFieldTextAlign.Right:
						tx = rect.Width - txt_font.MeasureString( text_lines[i] ) - borderWidth - 2;
						break;
				}

				string s = string.Format( CultureInfo.InvariantCulture, "{0:0.######} {1:0.######} Td\n", tx - previousTx, ty );
				StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), s );

				// Trailing CR/LF are trimmed so line breaks left by wrapping are not encoded as
				// glyphs.
				byte[] b = txt_font.EncodeText( text_lines[i].TrimEnd( '\r', '\n' ) );
				appearance.GetAppearanceData().GetContent().GetStreamBuffer().Write( b, 0, b.Length );

				StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), " Tj\n" );

				previousTx = tx;
				ty = -txt_font.Size * lineLeadMul;
			}

			StreamFilters.StreamDecoder.WriteString( appearance.GetAppearanceData().GetContent().GetStreamBuffer(), "ET\nEMC\n" );

			appearance.GetAppearanceData().GetContent().SetRawStream( 
				StreamFilters.StreamDecoder.Encode( appearance.GetAppearanceData().GetContent().GetRawStream(), null, 0 ) );

			// Encode is called with these arguments to produce Flate-compressed data, so
			// the filter name must match it.
			appearance.GetAppearanceData().GetContent().GetDictionary().SetName( "/Filter", "/FlateDecode" );
		}

		internal PDFRectangle DrawBorder( PDFAnnotationAppearance appearance )
		{
			PDFDeviceColor borderColor = this.BorderColor;
			double borderWidth = this.BorderWidth;
			PDFBorderStyle borderStyle = this.BorderStyle;

			// A width of -1 with a color set is drawn as 1.
			if( borderWidth == -1 && borderColor != null ) borderWidth = 1;

			double minX = 0;
			double minY = 0;
			double maxX = 0;
			double maxY = 0;

			// The stroke is drawn only when the width is positive and a color exists; the min/max
			// values become the insets of the returned inner area.
			if( borderWidth > 0 && borderColor != null )
			{
				StrokeStyle pen = new StrokeStyle( borderColor, borderWidth );

				if( borderStyle == PDFBorderStyle.Underline )
				{
					// An underline is centred half a width above the bottom and reserves only the
					// bottom inset.
					appearance.GetAppearanceData().DrawLine( pen, 0, borderWidth / 2, appearance.Width, borderWidth / 2 );
					minY = borderWidth;
				}
				else
				{
					if( borderStyle == PDFBorderStyle.Dashed )
					{
						pen.SetDashStyle( StrokeDashStyle.Dash );
						// The dash length is three times the border width, e.g. width 2 gives
						// dashes of 6.
						pen.SetDashArray( new double[] { 3 * borderWidth } );
					}

					// The rectangle is inset by half the width so the stroke lies inside the box,
					// e.g. width 2 strokes at (1, 1) with size Width − 2 by Height − 2.
					appearance.GetAppearanceData().DrawRectangle( pen, borderWidth / 2, borderWidth / 2,
						appearance.Width - borderWidth, appearance.Height - borderWidth );

					double b = borderWidth;
					maxX = maxY = minY = minX = b;
				}
			}

			// Beveled and Inset add two filled bands inside any stroke: the first polygon runs
			// along the left and top edges, the second along the bottom and right. The two styles
			// swap which gray shade each band uses.
			if( borderStyle == PDFBorderStyle.Beveled || borderStyle == PDFBorderStyle.Inset )
			{
				PaintSource brushDark = null;
				PaintSource brushLight = null;

				switch( borderStyle )
				{
					case PDFBorderStyle.Beveled:
						brushDark = new PaintSource( new PDFGrayColor( 0.75293 ) );
						brushLight = new PaintSource( new PDFGrayColor( 0.501953 ) );
						break;

					case PDFBorderStyle.Inset:
						brushDark = new PaintSource( new PDFGrayColor( 0.501953 ) );
						brushLight = new PaintSource( new PDFGrayColor( 0.75293 ) );
						break;
				}

				PDFPoint[] pdfPoints = new PDFPoint[]
				{
					new PDFPoint( minX, minY ),
					new PDFPoint( minX, appearance.Height - maxY ),
					new PDFPoint( appearance.Width - maxX, appearance.Height - maxY ),
					new PDFPoint( appearance.Width - maxX - borderWidth, appearance.Height - maxY - borderWidth ),
					new PDFPoint( minX + borderWidth, appearance.Height - maxY - borderWidth ),
					new PDFPoint( minX + borderWidth, minY + borderWidth )
				};

				appearance.GetAppearanceData().DrawPolygon( null, brushDark, pdfPoints, PaintMode.Winding );
				
				pdfPoints = new PDFPoint[]
				{
					new PDFPoint( minX, minY ),
					new PDFPoint( appearance.Width - maxX, minY ),
					new PDFPoint( appearance.Width - maxX, appearance.Height - maxY ),
					new PDFPoint( appearance.Width - maxX - borderWidth, appearance.Height - maxY - borderWidth ),
					new PDFPoint( appearance.Width - maxX - borderWidth, minY + borderWidth ),
					new PDFPoint( minX + borderWidth, minY + borderWidth )
				};

				appearance.GetAppearanceData().DrawPolygon( null, brushLight, pdfPoints, PaintMode.Winding );

				// Each inset grows by another border width, e.g. a width-1 beveled border ends
				// with insets of 2 on every side.
				minX += borderWidth;
				minY += borderWidth;
				maxX += borderWidth;
				maxY += borderWidth;
			}

			// The returned rectangle is built from minX, minY, Width − maxX and Height − maxY, the
			// area left inside the border.
			return new PDFRectangle( minX, minY,
				appearance.Width - maxX,
				appearance.Height - maxY );
		}
		#endregion

		#region ISerializable Members

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The Serialization info.</param>
		/// <param name="context">The serialization stream context.</param>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Adds nothing beyond the base data: the properties here live in the annotation
			// dictionary, and the deserialization constructor rebuilds the font from /DA.
			base.GetObjectData( info, context );
		}

		#endregion
	}
}

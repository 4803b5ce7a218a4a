/*
 * Builds one radio button widget of a radio button list. The public constructor writes a fresh
 * widget annotation dictionary with a zero placeholder rectangle and a normal appearance entry,
 * then sets default colors, font, border and circle style through inherited properties, while the
 * internal constructor adopts an existing object as it is. DrawBackground and DrawBorder override
 * the base drawing steps: each draws an ellipse when CheckSymbolStyle is Circle and straight-edged
 * shapes otherwise, and DrawBorder returns the inner rectangle left after every border band.
 */
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.Fonts;
using PdfContent;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// <i>PDFRadioButtonItem</i> represents one radio button of <see cref="PDFRadioButtonListField">PDFRadioButtonListField</see>.
    /// </summary>
    public class PDFRadioButtonItem : PDFCheckWidget
	{
        #region constructors
		#region public
		/// <summary>
		/// Initialize new instance of <b>PDFRadioButtonItem</b> class.
		/// The button looks like a white circle with a black border.
		/// </summary>
		public PDFRadioButtonItem()
		{
			GetDictionary().SetName("/Type", "/Annot");
			GetDictionary().SetName("/Subtype", "/Widget");
			
			// highlight mode inverted
			GetDictionary().SetName("/H", "/I");

			// state off
			GetDictionary().SetName("/AS", "/Off");
			
			PdfArray rect = new PdfArray(new double[] { 0,0,0,0 });
			GetDictionary().SetArray("/Rect", rect);

			// print flag
			GetDictionary().SetInt("/F", (int)PDFAnnotationFlags.Print);

			// The normal appearance subdictionary gets one entry named after the current
			// ExportValue with a null placeholder value.
			PdfDictionary on = new PdfDictionary();
			on.SetObject("/" + ExportValue, new PdfNull());
			PdfDictionary n = new PdfDictionary();
			n.SetDictionaryValue("/N", on);
			GetDictionary().SetDictionaryValue("/AP", n);

			// Both the checked and unchecked normal appearances start empty.
			CheckedNormalAppearance = new PDFAnnotationAppearance();
			UncheckedNormalAppearance = new PDFAnnotationAppearance();
						
			//use ZapfDingbats by default			
			Font = new PDFFont(PDFFontFace.ZapfDingbats, 0);
			TextColor = new PDFRgbColor(0, 0, 0);

			// Defaults give a white face with a black 1-unit border.
			BackColor = new PDFRgbColor(255, 255, 255);
			BorderColor = new PDFRgbColor(0, 0, 0);
			BorderWidth	= 1;
			ExportValue = "Yes";
			CheckSymbolStyle = PDFCheckSymbolStyle.Circle;
		}
		#endregion

		#region internal
		/// <summary>
		/// Loading from an existing object applies none of the defaults above.
		/// </summary>
		internal PDFRadioButtonItem(PdfStreamObject obj)
			: base(obj)
		{

		}
		#endregion
		#endregion

        #region methods
		#region internal
		/// <summary>
		/// When BackColor is null nothing is painted; with the Circle style the ellipse fills the
		/// whole appearance box.
		/// </summary>
		internal override void DrawBackground(PDFAnnotationAppearance ap)
		{
			PDFDeviceColor bc = BackColor;
			if (bc != null)
			{
				PaintSource fc = new PaintSource(bc);

				if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
				{
					ap.GetAppearanceData().DrawEllipse(fc, 0, 0, ap.Width, ap.Height);
				}
				else
				{
					ap.GetAppearanceData().DrawLine(fc, 0, 0, ap.Width, ap.Height);
				}
			}
		}
        
		/// <summary>
		/// Border color and width are normalized so that either one alone still produces a border:
		/// width 0 with a color becomes 1, and a width with no color becomes black. For a 20x20 box
		/// with a solid 1-unit border, the stroke is drawn at offset 0.5 with size 19, so its outer
		/// edge meets the box edge, and the result is (1, 1, 19, 19).
		/// </summary>
		internal override PDFRectangle DrawBorder(PDFAnnotationAppearance ap, bool push)
		{
			PDFDeviceColor bc = BorderColor;
			double bw = BorderWidth;
			PDFBorderStyle bs = BorderStyle;
			//if there is borderColor then border width can't be 0 - set it to 1
			if (bw == 0 && bc != null)
				bw = 1;

			//if there is a borderWidth then border Color need to be black 
			if (bw != 0 && bc == null)
				bc = new PDFRgbColor(0, 0, 0);

			double mw, mh, mllx, mlly;
			mw = mh = mllx = mlly = 0;
			if (bc != null)
			{
				StrokeStyle sc = new StrokeStyle(bc, bw);
				if (bs == PDFBorderStyle.Underline)
				{
                    // The underline is centered at bw / 2 so its lower edge sits on the box
                    // bottom; only the bottom margin grows.
                    ap.GetAppearanceData().DrawLine(sc, 0, bw / 2, ap.Width, bw / 2);
					mlly = bw;
				}
				else
				{
					if (bs == PDFBorderStyle.Dashed)
					{
						sc.SetDashStyle(StrokeDashStyle.Dash);
						// Dash length is three border widths, for example 6 for a 2-unit border.
						sc.SetDashArray(new double[]{3*bw});
					}
						
					if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
                        ap.GetAppearanceData().DrawEllipse(sc, bw / 2, bw / 2, ap.Width - bw, ap.Height - bw);
					else
                        ap.GetAppearanceData().DrawRectangle(sc, bw / 2, bw / 2, ap.Width - bw, ap.Height - bw);
					mllx = mlly = mw = mh = bw;
				}
			}

			// Beveled and Inset add a two-tone band of width bw inside any stroked border. The
			// push flag swaps the two gray levels, so a pressed Beveled button looks like an
			// unpressed Inset one.
			if (bs == PDFBorderStyle.Beveled || bs == PDFBorderStyle.Inset)
			{
				PDFGrayColor color1 = null;
				PDFGrayColor color2 = null;
				switch (bs)
				{
					case PDFBorderStyle.Beveled:
						if (!push)
						{
							color1 = new PDFGrayColor(0.75293);
							color2 = new PDFGrayColor(0.501953);
						}
						else
						{
							color1 = new PDFGrayColor(0.501953);
							color2 = new PDFGrayColor(0.75293);
						}
						break;
					case PDFBorderStyle.Inset:
						if (push)
						{
							color1 = new PDFGrayColor(0.75293);
							color2 = new PDFGrayColor(0.501953);
						}
						else
						{
							color1 = new PDFGrayColor(0.501953);
							color2 = new PDFGrayColor(0.75293);
						}
						break;
				}

				if (CheckSymbolStyle == PDFCheckSymbolStyle.Circle)
				{
					StrokeStyle sc1 = new StrokeStyle(color1, bw);
					StrokeStyle sc2 = new StrokeStyle(color2, bw);
                    // Each arc spans 180 degrees, so together the two arcs close the ellipse,
                    // inset by the margins already taken.
                    ap.GetAppearanceData().DrawArc(sc1, bw / 2 + mllx, bw / 2 + mlly, ap.Width - bw - mllx - mw, ap.Height - bw - mlly - mh, 45, 180);
                    ap.GetAppearanceData().DrawArc(sc2, bw / 2 + mllx, bw / 2 + mlly, ap.Width - bw - mllx - mw, ap.Height - bw - mlly - mh, 225, 180);
				}
				else
				{
					PaintSource fc1 = new PaintSource(color1);
					PaintSource fc2 = new PaintSource(color2);

					PDFPoint[] pts = new PDFPoint[] { new PDFPoint(mllx, mlly),
														new PDFPoint(mllx, ap.Height - mh),
														new PDFPoint(ap.Width - mw, ap.Height - mh),
														new PDFPoint(ap.Width - mw - bw, ap.Height - mh - bw),
														new PDFPoint(mllx + bw, ap.Height - mh - bw),
														new PDFPoint(mllx + bw, mlly + bw)};

                    // Only the fill is drawn. This first polygon covers the left and top edges
                    // with color1.
                    ap.GetAppearanceData().DrawPolygon(null, fc1, pts, PaintMode.Alternate);

					// This second polygon covers the bottom and right edges with color2.
					pts = new PDFPoint[] { new PDFPoint(mllx, mlly),
											new PDFPoint(ap.Width - mw, mlly),
											new PDFPoint(ap.Width - mw, ap.Height - mh),
											new PDFPoint(ap.Width - mw - bw, ap.Height - mh - bw),
											new PDFPoint(ap.Width - mw - bw, mlly + bw),
											new PDFPoint(mllx + bw, mlly + bw)};

                    ap.GetAppearanceData().DrawPolygon(null, fc2, pts, PaintMode.Alternate);
				}

				// The margins grow by bw so that the returned rectangle excludes the bevel band.
				// In the 20x20 example it becomes (2, 2, 18, 18).
				mlly += bw;
				mw += bw;
				mh += bw;
				mllx += bw;
			}

			return new PDFRectangle(mllx, mlly, ap.Width - mw, ap.Height - mh);
		}
		#endregion
		#endregion
	}
}

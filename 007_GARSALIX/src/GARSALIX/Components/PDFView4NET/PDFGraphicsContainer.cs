/*
 * Base for objects that hold a PDF stream and add resources to it. FindEquivalentFont looks in a
 * resource dictionary for an existing font that matches a given one. RegisterColorSpace makes sure
 * a non-device colour space is listed in the stream's /Resources /ColorSpace dictionary.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using ColorSpaceResources;
using System;

namespace GARSALIX.Components.PDFView4NET
{
	public abstract class PDFGraphicsContainer
	{
		internal PdfObject PdfObject;

		internal PDFGraphicsContainer(PdfStreamObject content)
		{
			this.PdfObject = content;
		}

		internal PdfStreamObject GetPdfObject()
		{
			return PdfObject as PdfStreamObject;
		}

		internal virtual PdfStreamObject FindEquivalentFont(PdfDictionary resDict, PdfStreamObject res)
		{
			if (resDict != null)
			{
				PdfDictionary fonts = resDict.GetSubDictionary("/Font", null);
				// A missing /Font dictionary means there are no candidates, so the passed font is
				// returned.
				string[] fontNames = fonts != null ? fonts.GetKeys() : new string[0];
				foreach (string fontName in fontNames)
				{
					PdfStreamObject font = fonts.GetStreamObject(fontName, null);
					string subtype = font.GetDictionary().GetObjectText("/Subtype", "");
					string subtype2 = res.GetDictionary().GetObjectText("/Subtype", "");
					string baseFont = font.GetDictionary().GetObjectText("/BaseFont", "");
					string baseFont2 = res.GetDictionary().GetObjectText("/BaseFont", "");
					string encoding = font.GetDictionary().GetObjectText("/Encoding", "");
					string encoding2 = res.GetDictionary().GetObjectText("/Encoding", "");
					// Fonts match when their /Subtype, /BaseFont and /Encoding texts are equal.
					// The first match found is returned, and its resource key is recorded in
					// /ResName if that entry is not yet set.
					if (subtype == subtype2 && baseFont == baseFont2 && encoding == encoding2)
					{
						if (font.GetDictionary()["/ResName"] == null)
						{
							font.GetDictionary().SetName("/ResName", fontName);
						}
						return font;
					}
				}
			}
			return res;
		}

		internal virtual PdfObject RegisterColorSpace(ColorSpaceResource colorSpace, out string colorSpaceName)
		{
			colorSpaceName = null;
			// Device gray, RGB and CMYK need no resource entry and are returned without touching
			// /Resources.
			if (colorSpace.Type == ColorSpaceKind.DeviceGray)
			{
				return colorSpace.GetColorSpaceObject();
			}
			if (colorSpace.Type == ColorSpaceKind.DeviceRgb)
			{
				return colorSpace.GetColorSpaceObject();
			}
			if (colorSpace.Type == ColorSpaceKind.DeviceCmyk)
			{
				return colorSpace.GetColorSpaceObject();
			}
			// /Resources and /ColorSpace are created when missing. An entry already stored under
			// the colour space's name is kept, not replaced. The out name stays null on every
			// path.
			PdfDictionary resDict = GetPdfObject().GetDictionary().GetSubDictionary("/Resources", null);
			if (resDict == null)
			{
				resDict = new PdfDictionary();
				GetPdfObject().GetDictionary().SetDictionaryValue("/Resources", resDict);
			}
			PdfDictionary csDict = resDict.GetSubDictionary("/ColorSpace", null);
			if (csDict == null)
			{
				csDict = new PdfDictionary();
				resDict.SetDictionaryValue("/ColorSpace", csDict);
			}
			if (csDict.GetObject(colorSpace.Name) != null)
			{
				return colorSpace.GetColorSpaceObject();
			}
			csDict.SetObject(colorSpace.Name, colorSpace.GetColorSpaceObject());
			return colorSpace.GetColorSpaceObject();
		}
	}
}

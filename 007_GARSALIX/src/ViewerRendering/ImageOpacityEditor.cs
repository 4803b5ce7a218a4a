using System;
using System.Drawing;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	/// <summary>
	/// Builds the image XObject of a bitmap on the viewer's object model (8-bit DeviceRGB,
	/// Flate compressed, the alpha channel as a soft mask) and changes the opacity of such an
	/// image through its soft mask.
	/// </summary>
	internal static class ImageOpacityEditor
	{
		internal static PdfStreamObject CreateImageObject(Bitmap bitmap)
		{
			int width = bitmap.Width, height = bitmap.Height;
			byte[] rgb = new byte[width * height * 3];
			byte[] alpha = new byte[width * height];
			bool transparent = false;
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color c = bitmap.GetPixel(x, y);
					int i = y * width + x;
					rgb[3 * i] = c.R;
					rgb[3 * i + 1] = c.G;
					rgb[3 * i + 2] = c.B;
					alpha[i] = c.A;
					transparent |= c.A != 255;
				}
			PdfStreamObject image = CreateImageStream(width, height, "/DeviceRGB", rgb);
			if (transparent)
				image.GetDictionary().SetStreamObject("/SMask", CreateImageStream(width, height, "/DeviceGray", alpha));
			return image;
		}

		private static PdfStreamObject CreateImageStream(int width, int height, string colorSpace, byte[] samples)
		{
			PdfStreamObject image = new PdfStreamObject();
			PdfDictionary dictionary = image.GetDictionary();
			dictionary.SetName("/Type", "/XObject");
			dictionary.SetName("/Subtype", "/Image");
			dictionary.SetInt("/Width", width);
			dictionary.SetInt("/Height", height);
			dictionary.SetName("/ColorSpace", colorSpace);
			dictionary.SetInt("/BitsPerComponent", 8);
			dictionary.SetName("/Filter", "/FlateDecode");
			image.SetRawStream(ByteGrids.CharacterMap.EncodeStream(samples));
			return image;
		}

		/// <summary>
		/// Gives the image the opacity (0 to 1) through its soft mask: pixels that the mask
		/// leaves fully transparent stay so, every other pixel gets the opacity. An image without
		/// a mask gets one of its size.
		/// </summary>
		internal static void SetImageOpacity(PdfStreamObject image, double opacity)
		{
			PdfDictionary dictionary = image.GetDictionary();
			int width = dictionary.GetInt("/Width", 0), height = dictionary.GetInt("/Height", 0);
			PdfStreamObject mask = dictionary.GetStreamObject("/SMask", null);
			byte[] alpha = mask != null ? mask.GetDecodedData() : null;
			bool masked = alpha != null && alpha.Length >= width * height;
			if (!masked)
				alpha = new byte[width * height];
			byte value = (byte)Math.Max(1, Math.Min(255, Math.Round(opacity * 255)));
			for (int i = 0; i < width * height; i++)
				if (!masked || alpha[i] != 0)
					alpha[i] = value;
			dictionary.SetStreamObject("/SMask", CreateImageStream(width, height, "/DeviceGray", alpha));
		}
	}
}

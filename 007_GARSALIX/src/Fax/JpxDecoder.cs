using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenJpeg;

namespace Fax
{
	/// <summary>
	/// Decodes a JPEG 2000 image (a JP2 file or a bare codestream) to a bitmap; the decoding is
	/// done by the OpenJpeg port of the PdfPig JPX filter package.
	/// </summary>
	internal class JpxDecoder
	{
		/// <summary>
		/// A CMYK image is turned into RGB; with invert the colours are inverted. Null when the
		/// data can't be decoded.
		/// </summary>
		internal Bitmap Decode(byte[] data, bool cmyk, bool invert)
		{
			// A JP2 file starts with its signature box, a codestream with the SOC marker FF 4F.
			CodecFormat format = data.Length > 1 && data[0] == 0xFF && data[1] == 0x4F ? CodecFormat.Jpeg2K : CodecFormat.Jpeg2P;
			CompressionInfo info = new CompressionInfo(true, format);
			CIO input = info.OpenCIO(new MemoryStream(data), true);
			JPXImage image;
			if (!info.SetupDecoder(input, new DecompressionParameters()) || !info.ReadHeader(out image) || !info.Decode(image))
				return null;
			info.EndDecompress();
			if (cmyk)
				image.CMYKtoRGB(info);
			MemoryStream bmp = new MemoryStream();
			if (!image.ConvertToBMP(bmp, info))
				return null;
			bmp.Position = 0;
			Bitmap bitmap = new Bitmap(new Bitmap(bmp));
			if (invert)
			{
				for (int y = 0; y < bitmap.Height; y++)
					for (int x = 0; x < bitmap.Width; x++)
					{
						Color c = bitmap.GetPixel(x, y);
						bitmap.SetPixel(x, y, Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
					}
			}
			return bitmap;
		}
	}
}

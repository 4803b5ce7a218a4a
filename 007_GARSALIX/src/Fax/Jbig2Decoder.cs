using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using JBig2Decoder.NETStandard;

namespace Fax
{
	/// <summary>
	/// Decodes a JBIG2 image (with the /JBIG2Globals segments of its stream) to packed rows of one
	/// bit a pixel, 1 for black; the decoding is done by the JBig2Decoder package.
	/// </summary>
	internal class Jbig2Decoder
	{
		private byte[] globals;

		internal Jbig2Decoder(byte[] globals)
		{
			this.globals = globals;
		}

		/// <summary>
		/// The packed rows of the first page; with invert each bit is flipped.
		/// </summary>
		internal MemoryStream Decode(Stream data, bool invert)
		{
			MemoryStream input = new MemoryStream();
			data.CopyTo(input);
			JBIG2StreamDecoder decoder = new JBIG2StreamDecoder();
			if (globals != null)
				decoder.SetGlobalData(globals);
			int width, height;
			decoder.DecodeJBIG2(input.ToArray(), out width, out height);
			byte[] rows = decoder.FindPageSegement(1).GetPageBitmap().GetData(false);
			if (invert)
				for (int i = 0; i < rows.Length; i++)
					rows[i] = (byte)~rows[i];
			return new MemoryStream(rows);
		}

		/// <summary>
		/// A one-bit bitmap of the rows: index 0 is white and index 1 black.
		/// </summary>
		internal Bitmap ToBitmap(MemoryStream rows, int width, int height)
		{
			byte[] data = rows.ToArray();
			int rowLength = (width + 7) / 8;
			Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
			BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			for (int row = 0; row < height && (row + 1) * rowLength <= data.Length; row++)
				Marshal.Copy(data, row * rowLength, bits.Scan0 + row * bits.Stride, rowLength);
			bitmap.UnlockBits(bits);
			ColorPalette palette = bitmap.Palette;
			palette.Entries[0] = Color.White;
			palette.Entries[1] = Color.Black;
			bitmap.Palette = palette;
			return bitmap;
		}
	}
}

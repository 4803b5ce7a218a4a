using System.IO;
using BitMiracle.LibTiff.Classic;
using LibTiff = BitMiracle.LibTiff.Classic.Tiff;
using TiffCompression = BitMiracle.LibTiff.Classic.Compression;

namespace Fax
{
	/// <summary>
	/// Decodes CCITT fax data (group 3 one- or two-dimensional, or group 4 when K is negative) to
	/// packed rows of one bit a pixel, 1 for white as PDF's BlackIs1 false gives, or 1 for black
	/// with blackIs1. The data is wrapped in a one-strip TIFF that LibTiff.NET decodes.
	/// </summary>
	internal class FaxDecoder
	{
		private byte[] data;
		private int k;
		private bool byteAlign;
		private bool endOfLine;
		private bool lsbFirst;
		private int width;
		private int height;
		private bool blackIs1;

		internal FaxDecoder(byte[] data, int k, bool byteAlign, bool lsbFirst, int width, int height, bool endOfLine, bool blackIs1)
		{
			this.data = data;
			this.k = k;
			this.byteAlign = byteAlign;
			this.endOfLine = endOfLine;
			this.lsbFirst = lsbFirst;
			this.width = width;
			this.height = height;
			this.blackIs1 = blackIs1;
		}

		/// <summary>
		/// The decoded rows, (width + 7) / 8 bytes each; a row the data doesn't reach throws
		/// ImageDecodeException.
		/// </summary>
		internal byte[] Run()
		{
			MemoryStream file = new MemoryStream();
			using (LibTiff writer = LibTiff.ClientOpen("fax", "w", file, new TiffStream()))
			{
				writer.SetField(TiffTag.IMAGEWIDTH, width);
				writer.SetField(TiffTag.IMAGELENGTH, height);
				writer.SetField(TiffTag.BITSPERSAMPLE, 1);
				writer.SetField(TiffTag.SAMPLESPERPIXEL, 1);
				writer.SetField(TiffTag.ROWSPERSTRIP, height);
				writer.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
				writer.SetField(TiffTag.FILLORDER, lsbFirst ? FillOrder.LSB2MSB : FillOrder.MSB2LSB);
				if (k < 0)
					writer.SetField(TiffTag.COMPRESSION, TiffCompression.CCITTFAX4);
				// One-dimensional rows that start on byte boundaries without end-of-line codes are TIFF's modified Huffman.
				else if (k == 0 && byteAlign && !endOfLine)
					writer.SetField(TiffTag.COMPRESSION, TiffCompression.CCITTRLE);
				else
				{
					writer.SetField(TiffTag.COMPRESSION, TiffCompression.CCITTFAX3);
					Group3Opt options = k > 0 ? Group3Opt.ENCODING2D : 0;
					if (byteAlign)
						options |= Group3Opt.FILLBITS;
					writer.SetField(TiffTag.GROUP3OPTIONS, options);
				}
				writer.WriteRawStrip(0, data, data.Length);
				writer.WriteDirectory();
			}
			int rowLength = (width + 7) / 8;
			byte[] rows = new byte[rowLength * height];
			// Closing the writer closes its stream; the bytes written are read back from a copy.
			using (LibTiff reader = LibTiff.ClientOpen("fax", "r", new MemoryStream(file.ToArray()), new TiffStream()))
			{
				byte[] line = new byte[reader.ScanlineSize()];
				for (int row = 0; row < height; row++)
				{
					if (!reader.ReadScanline(line, row))
						throw new ImageDecodeException("CCITT data ends before the last row");
					System.Array.Copy(line, 0, rows, row * rowLength, rowLength);
				}
			}
			// The TIFF rows have 1 for black.
			if (!blackIs1)
				for (int i = 0; i < rows.Length; i++)
					rows[i] = (byte)~rows[i];
			return rows;
		}
	}
}

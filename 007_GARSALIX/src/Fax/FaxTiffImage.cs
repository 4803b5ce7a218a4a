/*
 * Turns raw fax-coded (CCITT) strip data, with its set dimensions and coding flags, into a 1-bit
 * GDI+ Bitmap. ToBitmap first runs FaxDecoder and copies its packed rows into a bitmap with a
 * black-0, white-1 palette. If decoding throws ImageDecodeException or IndexOutOfRangeException,
 * it instead writes a single-strip little-endian TIFF around the same data into the caller's
 * stream and lets GDI+ decode that. ImageData and the dimensions must be set before ToBitmap is
 * called.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Fax
{
	internal class FaxTiffImage
	{
		private byte[] data;
		private Int32 width;
		private Int32 height;
		private  FaxCompression compression;
		private  bool invertColors;
		private  bool lsbFirst;
		private  bool padRows;
		private  bool eolPresent;
		private  int blackXmarg;
		private  int dpih;
 
		/// <summary>
		/// Starts with 1D coding and 96 for both resolution numerators written into the TIFF; every
		/// flag starts false.
		/// </summary>
		public FaxTiffImage()
		{
			compression = FaxCompression.ONEDIMENSIONAL;
			blackXmarg = 96;
			dpih = 96;
		}
		
		public Bitmap ToBitmap(MemoryStream ms)
		{
			// Runs outside the try, so bad dimensions reach the caller as ImageDecodeException
			// rather than triggering the TIFF fallback.
			CheckDimensions();
			Bitmap b = null;
			try
			{	
				FaxDecoder dec = new FaxDecoder(this.data, (int)compression, padRows,
					lsbFirst, width, height, eolPresent, invertColors);
			
				byte[] pixels = dec.Run();
			
				// Decoded rows are padded to whole bytes and bitmap rows to 4 bytes; for example,
				// width 10 gives 2 bytes per decoded row and 4 per bitmap row.
				int bytesWidth = (width+7)/8;
				int actualBytesWidth = (bytesWidth+3)/4*4; 
				if(pixels == null || pixels.Length < (long)bytesWidth*height)
					throw new ImageDecodeException("Decoded data is shorter than the image dimensions");
				if(actualBytesWidth != bytesWidth/4)
				{
					// Copies each decoded row to the start of its padded row, leaving the pad
					// bytes zero.
					byte[] pixelsOfSameWidth = new byte[actualBytesWidth*height];
					for(int i=0; i<height; i++)
						System.Array.Copy(pixels, i*bytesWidth, pixelsOfSameWidth, i*actualBytesWidth, bytesWidth);
					pixels = pixelsOfSameWidth;
				}
 				b = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
 
				
				BitmapData data = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
				System.Runtime.InteropServices.Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
 				b.UnlockBits(data);
 				// Palette returns a copy, so the edited palette must be assigned back before the
 				// black and white entries take effect.
 				System.Drawing.Imaging.ColorPalette grayPalette = b.Palette;
 				grayPalette.Entries[0] = Color.Black;
 				grayPalette.Entries[1] = Color.White;
 				b.Palette = grayPalette;
 			}
			catch(ImageDecodeException)
			{			
			}
			catch(System.IndexOutOfRangeException)
			{
			}

            //if the TIFF could not be opened, construct one manually
            if (b == null)
            {
                // Writes at the stream's current position but reads back from position 0, so ms is
                // expected to be empty; failures in this path are not caught.
                WriteTiffHeader(ms);
                ms.Position = 0;
                b = new Bitmap(ms);
                System.Drawing.Imaging.ColorPalette grayPalette = b.Palette;
                // A Bitmap loaded from a stream depends on that stream, so the bits are copied out
                // into a new bitmap that owns its memory, keeping the loaded palette.
                BitmapData data = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
                byte[] bits = new byte[data.Stride * height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bits, 0, bits.Length);
                b.UnlockBits(data);
                b.Dispose();
                b = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
                data = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
                System.Runtime.InteropServices.Marshal.Copy(bits, 0, data.Scan0, bits.Length);
                b.UnlockBits(data);
                b.Palette = grayPalette;
            }
			return b;
		}
		
		public void WriteTiffHeader(MemoryStream ms)
		{
			BinaryWriter bw = new BinaryWriter(ms);

			// Written as tag 292; stays 0 for the default compression 4 (CCITT T.6).
			int photometricInterp = 0;
			int comp = 4;
			// 1D G3 is written as compression 3 with T4Options 4; mixed (2D) G3 sets bit 0 too,
			// giving 5. Byte-aligned 1D rows without EOL codes are modified Huffman, compression 2.
			if((int)compression == (int)FaxCompression.ONEDIMENSIONAL || compression == FaxCompression.MIXEDDIMENSIONAL)
			{
				comp = 3;
				photometricInterp = 4;
				if(compression == FaxCompression.MIXEDDIMENSIONAL) photometricInterp++;
				else if(padRows && !eolPresent) { comp = 2; photometricInterp = 0; }
			}

			// "II" marks little-endian order, matching BinaryWriter. The 8-byte header, 2-byte
			// count, 15 entries of 12 bytes and 4-byte next-IFD offset end at 194. The rationals
			// follow at 194 and 202 and the data at 210, so changing the entry count shifts all
			// three offsets.
			bw.Write((Int16)0x4949);
	
			//the version (should come after the byteorder)
			bw.Write((Int16)42);
			
			// offset to first IFD (0x0008)
			bw.Write((int)8);
	
			// # of directory entries
			bw.Write((short)15);
		
			// Entries stay in ascending tag order; SHORT values sit in the low bytes of the 4-byte
			// field, which in a little-endian file is where readers look.
			writeTiffDirectoryEntry(bw, unchecked((short)256), (short)4, (int)width);
			writeTiffDirectoryEntry(bw, unchecked((short)257), (short)4, (int)height);
			writeTiffDirectoryEntry(bw, unchecked((short)258), (short)3, (int)1);
			writeTiffDirectoryEntry(bw, unchecked((short)259), (short)3, comp);
			// PhotometricInterpretation is 1 (BlackIsZero) when inverting and 0 (WhiteIsZero)
			// otherwise.
			writeTiffDirectoryEntry(bw, unchecked((short)262), (short)3, invertColors == true ? 1 : 0);
			writeTiffDirectoryEntry(bw, unchecked((short)266), (short)3, (int)1);
			// StripOffsets 210 with RowsPerStrip equal to height makes one strip holding all of
			// data.
			writeTiffDirectoryEntry(bw, unchecked((short)273), (short)4, (int)210);
			writeTiffDirectoryEntry(bw, unchecked((short)277), (short)3, (int)1);
			writeTiffDirectoryEntry(bw, unchecked((short)278), (short)4, (int)height);
			writeTiffDirectoryEntry(bw, unchecked((short)279), (short)4, (int)data.Length);
			// Type 5 (RATIONAL) entries hold offsets to the values written after the zero next-IFD
			// offset.
			writeTiffDirectoryEntry(bw, unchecked((short)282), (short)5, (int)194);
			writeTiffDirectoryEntry(bw, unchecked((short)283), (short)5, (int)202);
			writeTiffDirectoryEntry(bw, unchecked((short)292), (short)4, photometricInterp);	//T4Options
			writeTiffDirectoryEntry(bw, unchecked((short)293), (short)4, (int)0);
			writeTiffDirectoryEntry(bw, unchecked((short)296), (short)3, (int)2);
		
			bw.Write((Int32)0);

			// XResolution numerator and denominator, then YResolution, in inches because
			// ResolutionUnit is 2.
			bw.Write((int)blackXmarg);
			bw.Write((int)1);
			bw.Write((int)dpih);
			bw.Write((int)1);

			bw.Write(data);
		}

		private void CheckDimensions()
		{
			// Computes the padded row bytes as a long so the size check cannot overflow; width
			// 1728 gives 216 bytes, and height 2200 then needs 475200 bytes.
			long rowBytes = ((width + 7L) / 8 + 3) / 4 * 4;
			if (width <= 0 || height <= 0 || rowBytes * height > int.MaxValue)
				throw new ImageDecodeException("Invalid image dimensions");
		}

		private void writeTiffDirectoryEntry(BinaryWriter bw, Int16 tag, Int16 type, int value)
		{
			// Each entry is 12 bytes: tag, type, count 1 and a 4-byte value.
			bw.Write(tag);
			bw.Write(type);
			bw.Write((Int32)1);
			bw.Write(value);
		}

		public byte[] ImageData
		{
			set { this.data = value; }
		}

		public Int32 Width
		{
			get { return this.width; }
			set { this.width = value; }
		}

		public Int32 Height
		{
			get { return this.height; }
			set { this.height = value; }
		}

		public FaxCompression Compression
		{
			set { this.compression = value; }
		}

		public bool InvertColors
		{
			get { return this.invertColors; }
			set { this.invertColors = value; }
		}

		internal bool LsbFirst
		{
			set { this.lsbFirst = value; }
		}

		internal bool PadRows
		{
			set { this.padRows = value; }
		}

		internal bool EolPresent
		{
			set { this.eolPresent = value; }
		}
	}
}

/*
 * Reads a binary PFM file into an AfmFontMetrics. Parse reads the fixed header and then seeks to
 * the offsets it holds for the extension table, face name and width table. It closes the file
 * before converting the values, derives the bounding box, and leaves everything else PFM lacks,
 * such as the encoding scheme, at the AfmFontMetrics defaults.
 */
using System;
using System.IO;
using System.Text;

namespace FontFileParsers
{
	internal class PfmFileParser
	{
		#region Methods

		internal PfmFileParser(string fileName)
		{
			this.filePath = fileName;
		}

		internal AfmFontMetrics Parse()
		{
			FileStream pfmfs;
			BinaryReader stream;

			try
			{
				pfmfs = new FileStream(this.filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
				stream = new BinaryReader(pfmfs, System.Text.Encoding.ASCII);
			}
			catch (Exception ex)
			{
				throw new System.Exception("Can not open file '" + this.filePath + "' for reading. Error: " + ex.Message);
			}

			// ReadHeader must run first because it reads from the current position, which is the
			// file start only right after opening; every later reader seeks to an offset from that
			// header.
			PfmHeader header = this.ReadHeader(stream);
			PfmExtensionHeader extension = this.ReadExtensionHeader(stream, header.ExtentTableOffset);

			string faceName = this.ReadFaceName(stream, header.FaceNameOffset);
			// An empty face name falls back to the file name between the last backslash and the
			// last dot, so fonts\abc.pfm gives abc.
			if (faceName == "")
			{
				int start = this.filePath.LastIndexOf("\\");
				start = (start == -1) ? 0 : start + 1;
				int end = this.filePath.LastIndexOf(".");
				end = (end == -1) ? this.filePath.Length : end;

				faceName = this.filePath.Substring(start, end - start);
			}

			int[] arrWidths = this.ReadCharWidths(stream, header.DriverInfoOffset, header.FirstChar, header.LastChar);
			pfmfs.Close();

			AfmFontMetrics fm = new AfmFontMetrics();

			fm.SetFontName(faceName);
			// The font counts as fixed pitch if bit 0 of PitchAndFamily is clear or if its average
			// and maximum widths are equal.
			fm.SetIsFixedPitch((((header.PitchAndFamily & 1) == 0) || (header.AverageWidth == header.MaximumWidth)) ? true : false);

			fm.SetAscender(header.Ascent);
			fm.SetCapHeight(extension.CapHeight);
			fm.SetDescender(-extension.LowerCaseDescent);
			// For a proportional font with Ascent 900, descent 200 and maximum width 1000, this
			// gives -100, -205, 1010, 905; a fixed-pitch font starts at -20 instead.
			fm.SetFontBBox(new double[] { (fm.IsFixedPitch()) ? -20 : -100, -(extension.LowerCaseDescent + 5), header.MaximumWidth + 10, header.Ascent + 5 });
			// Slant is divided by 10, so -120 becomes an italic angle of -12.
			fm.SetItalicAngle(extension.Slant / 10.0f);

			fm.SetStdVw(80);

			fm.SetXHeight(extension.XHeight);

			fm.SetFirstChar(header.FirstChar);
			fm.SetLastChar(header.LastChar);
			double spaceWidth = 0;
			// Widths are stored only for FirstChar through LastChar, at array index i - FirstChar;
			// the missing width is code 32's width when it lies in that range, else 0.
			for (int i = header.FirstChar; i <= header.LastChar; i++)
			{
				fm.GetCharWidths()[i] = arrWidths[i - header.FirstChar];
				if (i == 32) spaceWidth = arrWidths[i - header.FirstChar];
			}

			fm.SetMissingWidth(spaceWidth);

			return fm;
		}

		/// <summary>
		/// Fields are read in file order as little-endian values, 143 bytes in all, so changing any
		/// read shifts every field after it.
		/// </summary>
		private PfmHeader ReadHeader(BinaryReader stream)
		{
 			PfmHeader metric = new PfmHeader();

			metric.Version = stream.ReadUInt16();
			metric.FileSize = stream.ReadUInt32();
			metric.Copyright = stream.ReadBytes(60);
			metric.FontType = stream.ReadUInt16();
			metric.Points = stream.ReadUInt16();
			metric.VerticalResolution = stream.ReadUInt16();
			metric.HorizontalResolution = stream.ReadUInt16();
			metric.Ascent = stream.ReadUInt16();
			metric.InternalLeading = stream.ReadUInt16();
			metric.ExternalLeading = stream.ReadUInt16();
			metric.Italic = stream.ReadByte();
			metric.Underline = stream.ReadByte();
			metric.Strikeout = stream.ReadByte();
			metric.WeightClass = stream.ReadUInt16();
			metric.CharSet = stream.ReadByte();
			metric.PixelWidth = stream.ReadUInt16();
			metric.PixelHeight = stream.ReadUInt16();
			metric.PitchAndFamily = stream.ReadByte();
			metric.AverageWidth = stream.ReadUInt16();
			metric.MaximumWidth = stream.ReadUInt16();
			metric.FirstChar = stream.ReadByte();
			metric.LastChar = stream.ReadByte();
			metric.DefaultChar = stream.ReadByte();
			metric.BreakChar = stream.ReadByte();
			metric.WidthBytes = stream.ReadUInt16();
			metric.Device = stream.ReadUInt32();
			metric.Face = stream.ReadUInt32();
			metric.BitsPointer = stream.ReadUInt32();
			metric.BitsOffset = stream.ReadUInt32();
			metric.Reserved = stream.ReadUInt16();
			metric.ExtentTableOffset = stream.ReadUInt32();
			metric.DriverInfoOffset = stream.ReadUInt32();
			metric.PfbOffset = stream.ReadUInt32();
			metric.KerningTableOffset = stream.ReadUInt32();
			metric.GlyphOffset = stream.ReadUInt32();
			metric.FaceNameOffset = stream.ReadUInt32();

			return metric;
		}

		/// <summary>
		/// Reads 36 bytes from the given offset; Slant and the fields after it are signed.
		/// </summary>
		private PfmExtensionHeader ReadExtensionHeader(BinaryReader stream, ulong offset)
		{
			stream.BaseStream.Seek((long)offset, SeekOrigin.Begin);
			PfmExtensionHeader extra = new PfmExtensionHeader();

			extra.Size = stream.ReadUInt16();
			extra.ScaleData = stream.ReadBytes(12);
			extra.CapHeight = stream.ReadUInt16();
			extra.XHeight = stream.ReadUInt16();
			extra.LowerCaseAscent = stream.ReadUInt16();
			extra.LowerCaseDescent = stream.ReadUInt16();
			extra.Slant = stream.ReadInt16();
			extra.SuperScript = stream.ReadInt16();
			extra.SubScript = stream.ReadInt16();
			extra.SuperScriptSize = stream.ReadInt16();
			extra.SubScriptSize = stream.ReadInt16();
			extra.UnderlineOffset = stream.ReadInt16();
			extra.UnderlineWidth = stream.ReadInt16();

			return extra;
		}

		/// <summary>
		/// Stops at the first zero byte within 256; an offset at or past the end reads nothing and
		/// yields an empty string.
		/// </summary>
		private string ReadFaceName(BinaryReader stream, ulong offset)
		{
			stream.BaseStream.Seek((long)offset, SeekOrigin.Begin);

			byte[] buff = stream.ReadBytes(256);

			int i;
			for (i = 0; i < buff.Length; i++)
				if (buff[i] == 0) break;

			return System.Text.Encoding.ASCII.GetString(buff, 0, i);
		}

		/// <summary>
		/// Reads one unsigned 16-bit width per code from firstChar to lastChar inclusive, so 32 to
		/// 255 reads 224 widths.
		/// </summary>
		private int[] ReadCharWidths(BinaryReader stream, ulong offset, byte firstChar, byte lastChar)
		{
			int[] widths = new int[lastChar - firstChar + 1];

			stream.BaseStream.Seek((long)offset, SeekOrigin.Begin);
			for (int i = 0; i < widths.Length; i++)
				widths[i] = stream.ReadUInt16();

			return widths;
		}

		#endregion

		#region Private Members

		protected string filePath;

		#endregion
	}
}

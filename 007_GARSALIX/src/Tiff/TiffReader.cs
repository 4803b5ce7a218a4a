using System.Collections.Generic;
using ByteGrids;

namespace Tiff
{
	/// <summary>
	/// TIFF reader
	/// </summary>
	partial class TiffReader
	{		
		private string fileName;
		private System.IO.BinaryReader reader;
		private bool swapBytes;
		private List<TiffDirectory> directories = null;

		/// <summary>
		/// Initializes a new instance of the TiffReader class
		/// </summary>
		/// <param name="tiffFileName">Name of source file</param>
		internal TiffReader(string tiffFileName)
		{
			fileName=tiffFileName;
			// Opened read-only with FileShare.Read so other readers can open the file at the same
			// time; the stream goes to Open and is not closed here.
			System.IO.Stream input=new System.IO.FileStream(tiffFileName,
						System.IO.FileMode.Open,System.IO.FileAccess.Read,
                        System.IO.FileShare.Read);
            Open(input);
		}

		/// <summary>
		/// Initializes a new instance of the TiffReader class
		/// </summary>
		/// <param name="tiffStream">TIFF stream</param>
        internal TiffReader(System.IO.Stream tiffStream)
        {
            // The caller's stream is used as is; fileName stays null on this path.
            Open(tiffStream);
        }

		/// <summary>
		/// The image file directories, one for each page, in file order.
		/// </summary>
		internal List<TiffDirectory> IFDEntries
		{
			get { return directories; }
		}

		/// <summary>
		/// Reads the header ("II" little-endian or "MM" big-endian, 42) and every directory of the
		/// chain.
		/// </summary>
		private void Open(System.IO.Stream input)
		{
			reader = new System.IO.BinaryReader(input);
			input.Position = 0;
			byte[] order = reader.ReadBytes(2);
			if (order.Length < 2 || order[0] != order[1] || (order[0] != 'I' && order[0] != 'M'))
				throw new System.IO.InvalidDataException("Not a TIFF file.");
			swapBytes = order[0] == 'M';
			if (ReadInt16() != 42)
				throw new System.IO.InvalidDataException("Not a TIFF file.");
			directories = new List<TiffDirectory>();
			long offset = (uint)ReadInt32();
			while (offset != 0 && offset < input.Length)
			{
				input.Position = offset;
				TiffDirectory directory = new TiffDirectory();
				int count = ReadInt16();
				for (int i = 0; i < count; i++)
				{
					int tag = ReadInt16();
					int type = ReadInt16();
					int valueCount = ReadInt32();
					// A single SHORT lies in the first two bytes of the value field.
					int value = (type == 3 && valueCount == 1) ? ReadInt16() : ReadInt32();
					if (type == 3 && valueCount == 1) ReadInt16();
					directory.AddEntry(new ErrorCorrection.TiffTagEntry(tag, type, valueCount, value));
				}
				directories.Add(directory);
				offset = (uint)ReadInt32();
			}
		}

		/// <summary>
		/// Reads the encoded data of each strip of the page (StripOffsets and StripByteCounts).
		/// </summary>
		internal byte[][] ReadCcittStrips(TiffDirectory directory)
		{
			int[] offsets = ReadValues(directory.GetEntry(273));
			int[] counts = ReadValues(directory.GetEntry(279));
			byte[][] strips = new byte[offsets.Length][];
			for (int i = 0; i < offsets.Length; i++)
			{
				reader.BaseStream.Position = (uint)offsets[i];
				strips[i] = reader.ReadBytes(counts[i]);
			}
			return strips;
		}

		internal void Close()
		{
			reader.Close();
		}

		private int[] ReadValues(ErrorCorrection.TiffTagEntry entry)
		{
			if (entry == null)
				throw new System.IO.InvalidDataException("A strip tag is missing.");
			int[] values = new int[entry.Count];
			int size = entry.Type == 3 ? 2 : 4;
			if (entry.Count * size <= 4)
			{
				// The values lie in the value field itself.
				if (entry.Count == 1)
					values[0] = entry.ValueOffset;
				else
					for (int i = 0; i < entry.Count; i++)
						values[i] = swapBytes ? (entry.ValueOffset >> (16 - 16 * i)) & 0xFFFF : (entry.ValueOffset >> (16 * i)) & 0xFFFF;
				return values;
			}
			reader.BaseStream.Position = (uint)entry.ValueOffset;
			for (int i = 0; i < entry.Count; i++)
				values[i] = size == 2 ? ReadInt16() : ReadInt32();
			return values;
		}

		/// <summary>An unsigned 16-bit value in the file's byte order.</summary>
		private int ReadInt16()
		{
			byte[] b = reader.ReadBytes(2);
			return swapBytes ? (b[0] << 8) | b[1] : b[0] | (b[1] << 8);
		}

		private int ReadInt32()
		{
			byte[] b = reader.ReadBytes(4);
			return swapBytes ? (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3] : b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24);
		}
	}
}

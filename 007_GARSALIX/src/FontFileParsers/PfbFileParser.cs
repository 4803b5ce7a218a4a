/*
 * Reads a PFB font file's three segments, checks each segment header and concatenates the segment
 * data in memory. It returns those bytes, passed through ByteGrids.CharacterMap.EncodeStream, in a
 * new stream, and puts each segment's declared length in sectionLengths.
 */
using System;
using System.IO;
using System.Text;

namespace FontFileParsers
{
	internal class PfbFileParser
	{
		#region Constructors

		internal PfbFileParser()
		{
		}

		#endregion

		#region Methods

		internal static MemoryStream Parse(string fileName, out int[] sectionLengths)
		{
			if (!fileName.ToLower().EndsWith(".pfb")) throw new Exception("The '" + fileName + "' file does not have .pfb extension.");

			FileStream pfbfs;
			BinaryReader stream;

			try
			{
				pfbfs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				stream = new BinaryReader(pfbfs, System.Text.Encoding.ASCII);
			}
			catch (Exception ex)
			{
				throw new System.Exception("Can not open file '" + fileName + "' for reading. Error: " + ex.Message);
			}

			// Each segment header is six bytes, so the data totals the file length less 18; the
			// third segment's read size is taken from that remainder, not from its declared
			// length.
			int r = (int)pfbfs.Length;
			int i;

			int length = 0;
			MemoryStream streamRead = new MemoryStream(r - 18);
			sectionLengths = new int[3];
			byte[] buff = new byte[] { 1, 2, 1 };

			try
			{
				for (i = 0; i < 3; i++)
				{
					// Every segment must start with byte 128 followed by the type from buff: 1,
					// then 2, then 1.
					if (stream.ReadByte() != 128)
						throw new Exception("Section " + i + " identifier is invalid in file '" + fileName + "'");
					if (stream.ReadByte() != buff[i])
						throw new Exception("Section " + i + " type is onvalid in file '" + fileName + "'");

					// The four length bytes are little-endian, so 16 39 0 0 gives 16 + 39 * 256 =
					// 10000.
					length = stream.ReadByte();
					length += stream.ReadByte() << 8;
					length += stream.ReadByte() << 16;
					length += stream.ReadByte() << 24;

					sectionLengths[i] = length;

					int length2 = length;
					if (i == 2) length2 = r - 18 - sectionLengths[0] - sectionLengths[1];

					byte[] chunk = stream.ReadBytes(length2);
					streamRead.Write(chunk, 0, length2);
				}

				pfbfs.Close();

				MemoryStream encodedStream = new MemoryStream();
				byte[] deflated = ByteGrids.CharacterMap.EncodeStream(streamRead.ToArray());
				encodedStream.Write(deflated, 0, deflated.Length);

				return encodedStream;
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
			finally
			{
				try
				{
					pfbfs.Close();
				}
				catch { }
			}
		}

		#endregion
	}
}

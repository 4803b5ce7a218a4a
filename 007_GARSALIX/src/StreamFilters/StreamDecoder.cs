using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using Cryptography;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace StreamFilters
{
	/// <summary>
	/// The stream filters of the PDF object models: decodes a stream through the filters its
	/// /Filter entry names, compresses written streams, encrypts and decrypts them, and escapes
	/// names.
	/// </summary>
	internal static class StreamDecoder
	{
		/// <summary>
		/// Applies the filters named in filter ("/FlateDecode" or "[/ASCII85Decode /FlateDecode]")
		/// in order. Image filters (DCT, JPX, CCITT, JBIG2) are left to the image decoder: the data
		/// is returned as it stands from there on.
		/// </summary>
		internal static byte[] Decode(byte[] data, string filter)
		{
			if (data == null || string.IsNullOrEmpty(filter))
				return data;
			foreach (string name in filter.Split(new char[] { '[', ']', ' ', '/', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				switch (name)
				{
					case "FlateDecode":
					case "Fl":
						data = FlateDecode(data);
						break;
					case "LZWDecode":
					case "LZW":
						data = LzwDecode(data, null);
						break;
					case "ASCIIHexDecode":
					case "AHx":
						data = AsciiHexDecode(data);
						break;
					case "ASCII85Decode":
					case "A85":
						data = Ascii85Decode(data);
						break;
					case "RunLengthDecode":
					case "RL":
						data = RunLengthDecode(data);
						break;
					case "Crypt":
						break;
					default:
						return data;
				}
			}
			return data;
		}

		/// <summary>
		/// Inflates zlib data. A damaged or cut stream gives the bytes inflated before the fault.
		/// </summary>
		internal static byte[] FlateDecode(byte[] data)
		{
			if (data == null || data.Length < 2)
				return data;
			// The two-byte zlib header is skipped when present; raw deflate data is taken as is.
			int start = ((data[0] & 0x0F) == 8 && ((data[0] << 8) | data[1]) % 31 == 0) ? 2 : 0;
			MemoryStream output = new MemoryStream();
			using (DeflateStream inflater = new DeflateStream(new MemoryStream(data, start, data.Length - start), CompressionMode.Decompress))
			{
				byte[] buffer = new byte[8192];
				try
				{
					int count;
					while ((count = inflater.Read(buffer, 0, buffer.Length)) > 0)
						output.Write(buffer, 0, count);
				}
				catch (InvalidDataException)
				{
				}
				catch (IOException)
				{
				}
			}
			return output.ToArray();
		}

		/// <summary>
		/// Compresses a stream's data with Flate, and encrypts it for objectNumber when a security
		/// handler is given.
		/// </summary>
		internal static byte[] Encode(byte[] data, StandardSecurityHandler security, int objectNumber)
		{
			if (data == null)
				return null;
			return Encrypt(security, objectNumber, 0, ByteGrids.CharacterMap.EncodeStream(data));
		}

		internal static byte[] LzwDecode(byte[] data, PdfDictionary parameters)
		{
			if (data == null)
				return null;
			return new Codec.Lzw.LzwDecoder(parameters).Decode(new MemoryStream(data)).ToArray();
		}

		/// <summary>
		/// Pairs of hex digits up to '&gt;'; white space is skipped and an odd last digit counts as
		/// followed by 0.
		/// </summary>
		internal static byte[] AsciiHexDecode(byte[] data)
		{
			MemoryStream output = new MemoryStream();
			int high = -1;
			foreach (byte value in data)
			{
				if (value == '>')
					break;
				int digit = HexValue(value);
				if (digit < 0)
					continue;
				if (high < 0)
					high = digit;
				else
				{
					output.WriteByte((byte)((high << 4) | digit));
					high = -1;
				}
			}
			if (high >= 0)
				output.WriteByte((byte)(high << 4));
			return output.ToArray();
		}

		/// <summary>
		/// Groups of five base-85 digits ('!' to 'u') give four bytes, 'z' four zeros; '~&gt;' ends
		/// the data and a last short group gives one byte less than its digits.
		/// </summary>
		internal static byte[] Ascii85Decode(byte[] data)
		{
			MemoryStream output = new MemoryStream();
			uint tuple = 0;
			int count = 0;
			foreach (byte value in data)
			{
				if (value == '~')
					break;
				if (value == 'z' && count == 0)
				{
					output.Write(new byte[4], 0, 4);
					continue;
				}
				if (value < '!' || value > 'u')
					continue;
				tuple = tuple * 85 + (uint)(value - '!');
				if (++count == 5)
				{
					output.WriteByte((byte)(tuple >> 24));
					output.WriteByte((byte)(tuple >> 16));
					output.WriteByte((byte)(tuple >> 8));
					output.WriteByte((byte)tuple);
					tuple = 0;
					count = 0;
				}
			}
			if (count > 1)
			{
				for (int i = count; i < 5; i++)
					tuple = tuple * 85 + 84;
				for (int i = 0; i < count - 1; i++)
					output.WriteByte((byte)(tuple >> (24 - 8 * i)));
			}
			return output.ToArray();
		}

		/// <summary>
		/// A length byte n of 0 to 127 copies the next n + 1 bytes, 129 to 255 repeats the next
		/// byte 257 - n times, and 128 ends the data.
		/// </summary>
		internal static byte[] RunLengthDecode(byte[] data)
		{
			MemoryStream output = new MemoryStream();
			int i = 0;
			while (i < data.Length)
			{
				int length = data[i++];
				if (length == 128)
					break;
				if (length < 128)
				{
					int count = Math.Min(length + 1, data.Length - i);
					output.Write(data, i, count);
					i += count;
				}
				else if (i < data.Length)
				{
					for (int k = 0; k < 257 - length; k++)
						output.WriteByte(data[i]);
					i++;
				}
			}
			return output.ToArray();
		}

		/// <summary>
		/// Undoes the TIFF (2) and PNG (10 to 15) predictors. rowLength is the number of data bytes
		/// of a row; with PNG predictors each row starts with its own predictor byte.
		/// </summary>
		internal static byte[] ApplyPredictor(byte[] data, int predictor, int bitsPerComponent, int rows, int columns, int colors, int rowLength)
		{
			if (data == null || predictor < 2)
				return data;
			int pixelBytes = Math.Max(1, (colors * bitsPerComponent + 7) / 8);
			if (rowLength <= 0)
				rowLength = (colors * bitsPerComponent * columns + 7) / 8;
			if (predictor == 2)
			{
				byte[] result = (byte[])data.Clone();
				if (bitsPerComponent == 8)
					for (int row = 0; row + rowLength <= result.Length; row += rowLength)
						for (int i = pixelBytes; i < rowLength; i++)
							result[row + i] += result[row + i - pixelBytes];
				return result;
			}
			MemoryStream output = new MemoryStream();
			byte[] previous = new byte[rowLength];
			byte[] current = new byte[rowLength];
			for (int pos = 0; pos < data.Length; pos += rowLength + 1)
			{
				int type = data[pos];
				int available = Math.Min(rowLength, data.Length - pos - 1);
				Array.Clear(current, 0, rowLength);
				Array.Copy(data, pos + 1, current, 0, Math.Max(0, available));
				for (int i = 0; i < rowLength; i++)
				{
					int left = i >= pixelBytes ? current[i - pixelBytes] : 0;
					int up = previous[i];
					int upLeft = i >= pixelBytes ? previous[i - pixelBytes] : 0;
					switch (type)
					{
						case 1:
							current[i] = (byte)(current[i] + left);
							break;
						case 2:
							current[i] = (byte)(current[i] + up);
							break;
						case 3:
							current[i] = (byte)(current[i] + (left + up) / 2);
							break;
						case 4:
							int p = left + up - upLeft;
							int pa = Math.Abs(p - left), pb = Math.Abs(p - up), pc = Math.Abs(p - upLeft);
							current[i] = (byte)(current[i] + (pa <= pb && pa <= pc ? left : pb <= pc ? up : upLeft));
							break;
					}
				}
				output.Write(current, 0, Math.Max(0, available));
				byte[] swap = previous;
				previous = current;
				current = swap;
			}
			return output.ToArray();
		}

		/// <summary>
		/// Encrypts data for object objectNumber; without a security handler it stays as it is.
		/// </summary>
		internal static byte[] Encrypt(StandardSecurityHandler security, int objectNumber, int generation, byte[] data)
		{
			if (security == null || data == null)
				return data;
			return security.EncryptData(data, objectNumber, generation);
		}

		internal static byte[] Decrypt(StandardSecurityHandler security, int objectNumber, int generation, byte[] data)
		{
			if (security == null || data == null)
				return data;
			return security.DecryptData(data, objectNumber, generation);
		}

		/// <summary>
		/// Appends text to a stream, one byte a character.
		/// </summary>
		internal static void WriteString(Stream stream, string text)
		{
			byte[] bytes = DateFormatter.StringToBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Writes a name without its slash as PDF wants it: bytes outside '!' to '~', delimiters
		/// and '#' become #xx.
		/// </summary>
		internal static string EncodeName(string name)
		{
			StringBuilder result = new StringBuilder();
			foreach (byte value in System.Text.Encoding.UTF8.GetBytes(name))
			{
				if (value < 0x21 || value > 0x7E || "#()<>[]{}/%".IndexOf((char)value) >= 0)
					result.Append('#').Append(value.ToString("X2"));
				else
					result.Append((char)value);
			}
			return result.ToString();
		}

		/// <summary>
		/// Turns the #xx escapes of a name back into characters.
		/// </summary>
		internal static string DecodeName(string name)
		{
			if (name == null || name.IndexOf('#') < 0)
				return name;
			List<byte> bytes = new List<byte>();
			for (int i = 0; i < name.Length; i++)
			{
				if (name[i] == '#' && i + 2 < name.Length && HexValue((byte)name[i + 1]) >= 0 && HexValue((byte)name[i + 2]) >= 0)
				{
					bytes.Add((byte)((HexValue((byte)name[i + 1]) << 4) | HexValue((byte)name[i + 2])));
					i += 2;
				}
				else
					bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(name[i].ToString()));
			}
			return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
		}

		/// <summary>
		/// Reads a big-endian unsigned field of width bytes (a cross-reference stream entry).
		/// </summary>
		internal static long ReadLong(byte[] data, int index, int width)
		{
			long value = 0;
			for (int i = 0; i < width && index + i < data.Length; i++)
				value = (value << 8) | data[index + i];
			return value;
		}

		internal static int ReadInt(byte[] data, int index, int width)
		{
			return (int)ReadLong(data, index, width);
		}

		/// <summary>
		/// Follows a path of element names ("Meta/Values") by local name, whatever the namespace.
		/// </summary>
		internal static XmlNode SelectSingleNode(XmlNode node, string path)
		{
			foreach (string name in path.Split('/'))
			{
				XmlNode found = null;
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.NodeType == XmlNodeType.Element && child.LocalName == name)
					{
						found = child;
						break;
					}
				}
				if (found == null)
					return null;
				node = found;
			}
			return node;
		}

		internal static int HexValue(byte value)
		{
			if (value >= '0' && value <= '9')
				return value - '0';
			if (value >= 'a' && value <= 'f')
				return value - 'a' + 10;
			if (value >= 'A' && value <= 'F')
				return value - 'A' + 10;
			return -1;
		}
	}
}

using System.IO;
using System.IO.Compression;
using System.Text;

namespace ByteGrids
{
	/// <summary>
	/// Conversions between text and the bytes of PDF files: the byte-per-character text encoding
	/// and Flate streams. The class is partial so that the other conversions of this name can live
	/// in their own files.
	/// </summary>
	internal static partial class CharacterMap
	{
		/// <summary>
		/// Maps each character 0 to 255 to the byte of the same value and back (ISO-8859-1).
		/// </summary>
		internal static readonly System.Text.Encoding TextEncoding = System.Text.Encoding.GetEncoding(28591);

		/// <summary>
		/// Compresses data for the FlateDecode filter: a zlib stream (RFC 1950) around the deflate
		/// data.
		/// </summary>
		internal static byte[] EncodeStream(byte[] data)
		{
			MemoryStream output = new MemoryStream();
			output.WriteByte(0x78);
			output.WriteByte(0x9C);
			if (data.Length == 0)
				output.Write(new byte[] { 3, 0 }, 0, 2); // an empty final block: Mono's DeflateStream writes none for no input
			else using (DeflateStream deflate = new DeflateStream(output, CompressionMode.Compress, true))
				deflate.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte d in data)
			{
				a = (a + d) % 65521;
				b = (b + a) % 65521;
			}
			uint adler = (b << 16) | a;
			output.WriteByte((byte)(adler >> 24));
			output.WriteByte((byte)(adler >> 16));
			output.WriteByte((byte)(adler >> 8));
			output.WriteByte((byte)adler);
			return output.ToArray();
		}

		/// <summary>
		/// Writes the characters that HTML text escapes as entities (&amp;, &lt;, &gt; and &quot;)
		/// in their entity form when escape is true, and back when it is false.
		/// </summary>
		internal static string RegExp(string text, bool escape)
		{
			string[,] entities = { { "&", "&amp;" }, { "<", "&lt;" }, { ">", "&gt;" }, { "\"", "&quot;" } };
			for (int i = 0; i < entities.GetLength(0); i++)
				text = escape ? text.Replace(entities[i, 0], entities[i, 1]) : text.Replace(entities[i, 1], entities[i, 0]);
			return text;
		}
	}
}

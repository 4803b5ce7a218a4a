using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace StreamFilters
{
	/// <summary>
	/// Text forms of PDF values: numbers of content operands, dates ("D:YYYYMMDDHHmmSSOHH'mm'"),
	/// hex strings, and text strings in PDFDocEncoding or UTF-16BE.
	/// </summary>
	internal static class DateFormatter
	{
		// PDFDocEncoding 0x80 to 0x9F; the rest of the upper half is Latin-1.
		private const string PdfDocHigh = "\u2022\u2020\u2021\u2026\u2014\u2013\u0192\u2044\u2039\u203A\u2212\u2030\u201E\u201C\u201D\u2018\u2019\u201A\u2122\uFB01\uFB02\u0141\u0152\u0160\u0178\u017D\u0131\u0142\u0153\u0161\u017E\uFFFD";

		/// <summary>
		/// Parses a number operand ("12", "-.5", "3."); what is not a number gives 0.
		/// </summary>
		internal static double ParseNumber(byte[] data)
		{
			if (data == null)
				return 0;
			double value;
			string text = System.Text.Encoding.ASCII.GetString(data).Trim();
			// Two leading minus signs, as some writers emit, count as one.
			if (text.StartsWith("--"))
				text = text.Substring(1);
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
		}

		internal static string FormatDate(DateTime date)
		{
			TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(date);
			string zone = offset == TimeSpan.Zero ? "Z" : string.Format(CultureInfo.InvariantCulture, "{0}{1:00}'{2:00}'", offset < TimeSpan.Zero ? "-" : "+", Math.Abs(offset.Hours), Math.Abs(offset.Minutes));
			return "D:" + date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + zone;
		}

		/// <summary>
		/// Reads a PDF date; the parts after the year are optional. The time is taken as written,
		/// without its zone. A text that is no date gives DateTime.MinValue.
		/// </summary>
		internal static DateTime ParseDate(string text)
		{
			if (text == null)
				return DateTime.MinValue;
			text = text.Trim().Trim('(', ')');
			if (text.StartsWith("D:"))
				text = text.Substring(2);
			int[] parts = { 0, 1, 1, 0, 0, 0 };
			int[] widths = { 4, 2, 2, 2, 2, 2 };
			int pos = 0;
			for (int i = 0; i < parts.Length && pos + widths[i] <= text.Length; i++)
			{
				int value;
				if (!int.TryParse(text.Substring(pos, widths[i]), NumberStyles.None, CultureInfo.InvariantCulture, out value))
					break;
				parts[i] = value;
				pos += widths[i];
			}
			try
			{
				return new DateTime(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]);
			}
			catch (ArgumentOutOfRangeException)
			{
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Upper-case hex digits, two a byte.
		/// </summary>
		internal static string ToHex(byte[] data)
		{
			StringBuilder result = new StringBuilder();
			if (data != null)
				foreach (byte value in data)
					result.Append(value.ToString("X2"));
			return result.ToString();
		}

		/// <summary>
		/// A hex string as it is written in a file: the digits between angle brackets.
		/// </summary>
		internal static string ToHexString(byte[] data)
		{
			return "<" + ToHex(data) + ">";
		}

		/// <summary>
		/// One byte a character (the low byte).
		/// </summary>
		internal static byte[] StringToBytes(string text)
		{
			byte[] result = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				result[i] = (byte)text[i];
			return result;
		}

		/// <summary>
		/// Reads a text string: UTF-16BE after FE FF, UTF-8 after EF BB BF, else PDFDocEncoding.
		/// </summary>
		internal static string DecodeText(byte[] data)
		{
			if (data == null)
				return null;
			if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
				return System.Text.Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2);
			if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
				return System.Text.Encoding.UTF8.GetString(data, 3, data.Length - 3);
			StringBuilder result = new StringBuilder(data.Length);
			foreach (byte value in data)
				result.Append(value >= 0x80 && value <= 0x9F ? PdfDocHigh[value - 0x80] : (char)value);
			return result.ToString();
		}

		/// <summary>
		/// Writes a text string: one byte a character when every character is ASCII or Latin-1
		/// above 0xA0, else UTF-16BE after FE FF.
		/// </summary>
		internal static byte[] EncodeText(string text)
		{
			if (text == null)
				return new byte[0];
			foreach (char c in text)
			{
				if (c >= 0x80 && (c <= 0xA0 || c > 0xFF))
				{
					byte[] unicode = System.Text.Encoding.BigEndianUnicode.GetBytes(text);
					byte[] result = new byte[unicode.Length + 2];
					result[0] = 0xFE;
					result[1] = 0xFF;
					Array.Copy(unicode, 0, result, 2, unicode.Length);
					return result;
				}
			}
			return StringToBytes(text);
		}

		/// <summary>
		/// The bytes of a string token as the tokenizer cuts it, delimiters included: a hex string
		/// "&lt;...&gt;" or a literal string "(...)" with its escapes.
		/// </summary>
		internal static byte[] UnescapeString(byte[] token)
		{
			if (token == null || token.Length == 0)
				return token;
			if (token[0] == '<')
				return StreamDecoder.AsciiHexDecode(Slice(token, 1, token.Length - 1));
			int end = token.Length;
			if (token[0] == '(' && end > 1 && token[end - 1] == ')')
				end--;
			MemoryStream output = new MemoryStream();
			for (int i = token[0] == '(' ? 1 : 0; i < end; i++)
			{
				byte value = token[i];
				if (value == '\r')
				{
					// An end of line in a literal string reads as a single line feed.
					output.WriteByte((byte)'\n');
					if (i + 1 < end && token[i + 1] == '\n')
						i++;
					continue;
				}
				if (value != '\\' || i + 1 >= end)
				{
					output.WriteByte(value);
					continue;
				}
				value = token[++i];
				switch ((char)value)
				{
					case 'n': output.WriteByte((byte)'\n'); break;
					case 'r': output.WriteByte((byte)'\r'); break;
					case 't': output.WriteByte((byte)'\t'); break;
					case 'b': output.WriteByte((byte)'\b'); break;
					case 'f': output.WriteByte((byte)'\f'); break;
					case '\r':
						if (i + 1 < end && token[i + 1] == '\n')
							i++;
						break;
					case '\n':
						break;
					default:
						if (value >= '0' && value <= '7')
						{
							int code = value - '0';
							for (int k = 0; k < 2 && i + 1 < end && token[i + 1] >= '0' && token[i + 1] <= '7'; k++)
								code = code * 8 + (token[++i] - '0');
							output.WriteByte((byte)code);
						}
						else
							output.WriteByte(value);
						break;
				}
			}
			return output.ToArray();
		}

		private static byte[] Slice(byte[] data, int start, int end)
		{
			byte[] result = new byte[Math.Max(0, end - start)];
			Array.Copy(data, start, result, 0, result.Length);
			return result;
		}
	}
}

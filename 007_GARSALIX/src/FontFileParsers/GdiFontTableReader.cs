/*
 * Pulls font table bytes from a System.Drawing Font through GDI rather than from a file. Load
 * selects the font's HFONT into a display device context and runs the inherited ReadFontTables. It
 * then fetches five outline and hinting tables explicitly, before restoring the previous font and
 * deleting both handles. GetTable fetches missing tables via GetFontData and caches them by tag,
 * so uncached lookups need the device context that Load sets up.
 */
namespace FontFileParsers
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Runtime.InteropServices;

	internal class GdiFontTableReader : FontProgram
	{
		private Font font;
		private IntPtr deviceContext;
		private IntPtr fontHandle;

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateDC(string param0, string param1, string param2, IntPtr param3);

		[DllImport("gdi32.dll")]
		public static extern int DeleteDC(IntPtr param0);

		[DllImport("gdi32.dll")]
		public static extern int DeleteObject(IntPtr param0);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr param0, IntPtr param1);

		[DllImport("gdi32.dll")]
		public static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset, [In] [Out] byte[] lpvBuffer, uint cbData);

		internal GdiFontTableReader(Font param0)
		{
			this.font = param0;
		}

		protected override void Load()
		{
			IntPtr previousFont = IntPtr.Zero;
			try
			{
				this.deviceContext = GdiFontTableReader.CreateDC("DISPLAY", null, null, IntPtr.Zero);
				this.fontHandle = this.font.ToHfont();
				previousFont = GdiFontTableReader.SelectObject(this.deviceContext, this.fontHandle);
				this.Tables = new Dictionary<string, TableEntry>();
				this.ReadFontTables();
				// A table absent from the font is stored in Tables as null under its tag.
				this.Tables["loca"] = this.GetTable("loca");
				this.Tables["glyf"] = this.GetTable("glyf");
				this.Tables["cvt "] = this.GetTable("cvt ");
				this.Tables["fpgm"] = this.GetTable("fpgm");
				this.Tables["prep"] = this.GetTable("prep");
				this.Reader = null;
			}
			finally
			{
				// The old font is restored only if SelectObject returned one. The HFONT and DC are
				// deleted on every path, including when reading throws.
				if (previousFont != IntPtr.Zero)
				{
					GdiFontTableReader.SelectObject(this.deviceContext, previousFont);
				}
				GdiFontTableReader.DeleteObject(this.fontHandle);
				GdiFontTableReader.DeleteDC(this.deviceContext);
			}
		}

		protected override TableEntry GetTable(string param0)
		{
			TableEntry item = null;
			if (this.GetTables().ContainsKey(param0))
			{
				item = this.GetTables()[param0];
			}
			else
			{
				byte[] buffer = this.ReadTableData(param0);
				if (buffer != null)
				{
					// Points FontStream and Reader at offset zero of this table's bytes, so reads
					// through Reader after this call parse this table. A cache hit leaves them
					// unchanged.
					this.FontStream = new MemoryStream(buffer);
					this.Reader = new BinaryReader(this.FontStream);
					item = new TableEntry();
					item.Length = (uint) buffer.Length;
					item.Data = buffer;
					this.GetTables()[param0] = item;
				}
			}
			return item;
		}

		private byte[] ReadTableData(string param0)
		{
			uint table = this.TagToUInt32(param0);
			// Passing a null buffer with size zero asks GetFontData for the table's size.
			// GDI_ERROR (0xFFFFFFFF) means the table is unavailable, and null is returned.
			uint num2 = GdiFontTableReader.GetFontData(this.deviceContext, table, 0, null, 0);
			if (num2 != 0xffffffff)
			{
				byte[] lpvBuffer = new byte[(long) num2 + 1];
				GdiFontTableReader.GetFontData(this.deviceContext, table, 0, lpvBuffer, num2);
				return lpvBuffer;
			}
			return null;
		}
	}
}

/*
 * One character-to-glyph table: code range, length, format, language and a char-to-index
 * dictionary that starts empty.
 */
using System;
using System.Collections.Generic;

namespace FontFileParsers
{
	internal class GlyphCodeMap
	{
		#region Private Members

		public ushort MinCode;

		public ushort MaxCode;

		public int Length;

		public ushort Format;

		public ushort Language;

		internal Dictionary<Char, int> CodeToGlyph = new System.Collections.Generic.Dictionary<char, int>();

		#endregion
	}
}

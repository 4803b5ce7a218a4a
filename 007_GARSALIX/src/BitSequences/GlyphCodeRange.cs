/*
 * Holds a glyph code range: its start and end as bytes and numbers, plus arrays of codes and
 * values.
 */
namespace BitSequences 
{
	using System;
	using System.Runtime.CompilerServices;
	
	internal class GlyphCodeRange
	{
		private byte[] startBytes;
		private int start;
		private byte[] endBytes;
		private int end;
		private int[] codes;
		private int[] values;

		internal GlyphCodeRange()
		{
		}

		public override string ToString()
		{
			// The first code is shown twice, once as a number and once cast to a char.
			return string.Format("Start: {0}; End: {1}; Code: {2}; Char: {3}", new object[] { start, end, codes[0], (char)codes[0] });
		}
	}
}

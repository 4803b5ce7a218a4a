/*
 * Splits a string into tokens separated by any character in the delimiter set, and wraps this in
 * an enumerator-style interface.
 */
namespace Grouping
{
	internal partial class OptionParser
	{
		public OptionParser()
		{
		}

		internal class ParseState
		{
			public ParseState()
			{
			}
		}

		internal partial class TokenEnumerator
		{
			private string delimiters;
			private char[] chars;
			private bool zpq;
			private int position;
			private string current;

			/// <summary>
			/// Reads from position without moving it, so repeated calls give the same answer.
			/// </summary>
			internal bool HasMoreTokens()
			{
				int i = position;
				while (i < chars.Length && delimiters.IndexOf(chars[i]) >= 0)
					i++;
				return i < chars.Length;
			}

			internal string NextToken()
			{
				// Example: with delimiter ' ' and the text " t0 5", the first call returns "t0"
				// and leaves position at 3.
				while (position < chars.Length && delimiters.IndexOf(chars[position]) >= 0)
					position++;
				if (position >= chars.Length)
					throw new System.InvalidOperationException("No more tokens");
				int start = position;
				while (position < chars.Length && delimiters.IndexOf(chars[position]) < 0)
					position++;
				return new string(chars, start, position - start);
			}

			public object Current
			{
				get { return current; }
			}

			public bool MoveNext()
			{
				if (!HasMoreTokens())
					return false;
				current = NextToken();
				return true;
			}

			/// <summary>
			/// Goes back to the first character, and Current stays null until MoveNext succeeds.
			/// </summary>
			public void Reset()
			{
				position = 0;
				current = null;
			}
		}
	}
}

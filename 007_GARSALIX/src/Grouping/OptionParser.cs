namespace Grouping
{
	internal partial class OptionParser
	{
		public OptionParser()
		{
		}

		/// <summary>
		/// Nested type with no members; instances carry no state.
		/// </summary>
		internal class ParseState
		{
			public ParseState()
			{
			}
		}

		internal partial class TokenEnumerator
		{
			private string zpp;
			private char[] zpn;
			private bool zpq;
			private int position;
			private string current;

			internal bool HasMoreTokens()
			{
				int i = position;
				while (i < zpn.Length && zpp.IndexOf(zpn[i]) >= 0)
					i++;
				return i < zpn.Length;
			}

			internal string NextToken()
			{
				while (position < zpn.Length && zpp.IndexOf(zpn[position]) >= 0)
					position++;
				if (position >= zpn.Length)
					throw new System.InvalidOperationException("No more tokens");
				int start = position;
				while (position < zpn.Length && zpp.IndexOf(zpn[position]) < 0)
					position++;
				return new string(zpn, start, position - start);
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

			public void Reset()
			{
				position = 0;
				current = null;
			}
		}
	}
}

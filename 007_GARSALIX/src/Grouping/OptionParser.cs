namespace Grouping
{
	internal class OptionParser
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
	}
}

namespace FontFileParsers
{
	/// <summary>
	/// Groups the character-to-glyph tables; SubtableCount is not tied to the length of Subtables.
	/// </summary>
	internal class FontSubtableSet
	{
		#region Private Members

		public double Scale;

		/// <summary>
		/// Number of tables
		/// </summary>
		public ushort SubtableCount;

		/// <summary>
		/// Character to glyph index mapping tables
		/// </summary>
		public GlyphCodeMap[] Subtables;

		#endregion
	}
}

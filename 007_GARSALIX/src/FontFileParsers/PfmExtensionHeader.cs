namespace FontFileParsers
{
	/// <summary>
	/// The PFM extension table. It has the same layout as Annotations.FormRecord but is a
	/// separate type, with no conversion between the two. Copies share one ScaleData array.
	/// </summary>
	internal struct PfmExtensionHeader
	{
		public ushort Size;
		public byte[] ScaleData;
		public ushort CapHeight;
		public ushort XHeight;
		public ushort LowerCaseAscent;
		public ushort LowerCaseDescent;
		public short Slant;
		public short SuperScript;
		public short SubScript;
		public short SuperScriptSize;
		public short SubScriptSize;
		public short UnderlineOffset;
		public short UnderlineWidth;
	}
}

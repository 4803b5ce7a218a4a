namespace FontFileParsers
{
	/// <summary>
	/// Represents the header of a PFM file
	/// </summary>
	internal class PfmHeader
	{
		public PfmHeader()
		{
		}



		#region Members

		public ushort Version;

		/// <summary>
		/// The fields follow the PFM file layout, but 32-bit values are stored as ulong here;
		/// ReadHeader reads them with ReadUInt32.
		/// </summary>
		public ulong FileSize;

		public byte[] Copyright;

		public ushort FontType;

		public ushort Points;

		public ushort VerticalResolution;

		public ushort HorizontalResolution;

		public ushort Ascent;

		public ushort InternalLeading;

		public ushort ExternalLeading;

		public byte Italic;

		public byte Underline;

		public byte Strikeout;

		public ushort WeightClass;

		public byte CharSet;

		public ushort PixelWidth;

		public ushort PixelHeight;

		public byte PitchAndFamily;

		public ushort AverageWidth;

		public ushort MaximumWidth;

		/// <summary>
		/// First character in font
		/// </summary>
		public byte FirstChar;

		/// <summary>
		/// Last character in font
		/// </summary>
		public byte LastChar;

		public byte DefaultChar;

		public byte BreakChar;

		public ushort WidthBytes;

		public ulong Device;

		public ulong Face;

		public ulong BitsPointer;

		public ulong BitsOffset;

		public ushort Reserved;

		public ulong ExtentTableOffset;

		public ulong DriverInfoOffset;

		public ulong PfbOffset;

		public ulong KerningTableOffset;

		public ulong GlyphOffset;

		/// <summary>
		/// Offset to font name, up to 256 bytes, null terminated
		/// </summary>
		public ulong FaceNameOffset;

	    #endregion
	}
}

namespace Annotations
{
	/// <summary>
	/// Copying this struct copies the Payload array reference, so every copy shares one array.
	/// </summary>
	internal struct FormRecord
	{
		public ushort Version;
		public byte[] Payload;
		public ushort Length;
		public ushort Checksum;
		public ushort Reserved1;
		public ushort Reserved2;
		public short OffsetX;
		public short OffsetY;
		public short Scale;
		public short Tilt;
		public short Rotation;
		public short Depth;
		public short Margin;
	}
}

namespace Boxes
{
	/// <summary>
	/// A tagged element of a profile's tag table: its Signature and where its data lies.
	/// Create builds the element class that the signature's type calls for.
	/// </summary>
	internal class TaggedBox
	{
		internal int Signature;
		internal int Offset;
		internal int Length;

		protected internal TaggedBox(int type, byte[] data, int offset, int length)
		{
			Signature = type;
			Offset = offset;
			Length = length;
		}

		/// <summary>
		/// The element type is the four bytes at its offset: 'text', 'desc', 'XYZ ' and 'curv'
		/// have their own classes, any other stays a plain element.
		/// </summary>
		internal static TaggedBox Create(int signature, byte[] data, int offset, int length)
		{
			switch (ByteOrder.BigEndian.ReadInt(data, offset))
			{
				case 0x74657874:
					return new StringBox(signature, data, offset, length);
				case 0x64657363:
					return new DescriptorBox(signature, data, offset);
				case 0x58595A20:
					return new FixedPointBox(signature, data, offset, length);
				case 0x63757276:
					return new DataBox(signature, data, offset, length);
				default:
					return new TaggedBox(signature, data, offset, length);
			}
		}
	}
}

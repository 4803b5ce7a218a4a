using System;

namespace App.CharTables
{
	/// <summary>
	/// MaskAll and MaskAllAlt are both 14 (Second|Third|Fourth) and leave out First. Because the
	/// values are equal, ToString may return either name, so compare by value, not by name.
	/// </summary>
	[Flags]
	internal enum BinaryFlags
	{
		None = 0,
		First = 1,
		Second = 2,
		Third = 4,
		Fourth = 8,
		MaskAll = 14,
		MaskAllAlt = 14,
		/// <summary>
		/// HighPair is Third|Fourth (4 + 8 = 12), and LowPair is Second|Fourth (2 + 8 = 10).
		/// </summary>
		HighPair = 12,
		LowPair = 10,
	}

	[Flags]
	internal enum BinaryModes
	{
		Default = 0,
		Primary = 1,
		Secondary = 2,
	}

	internal enum CharTableKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
	}

	internal interface IByteReader
	{
		int ByteOrdering { get; }
		int Pos { get; }
		byte ReadUInt8();
		byte PeekByte();
		short ReadInt16();
		int ReadInt32();
		int ReadLength();
		long ReadInt64();
		long ReadUInt64();
		float ReadSingle();
		double ReadDouble();
		int Advance(int n);
		void SkipBytes(int v);
		void Seek(int v);
		void Align(int v);
		void Write(long v);
		void Write(float v);
		void Write(double v);
		void Reset();
		void Flush();
		int Mark();
		void Rewind(int off);
		byte ReadByte();
		void Write(byte[] b, int off, int len);
		void Write(byte b);
	}
}

using System;
using System.Collections.Generic;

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

namespace App.Util
{
	internal enum CodeKind
	{
		None = 0,
		Short = 1,
		Long = 2,
	}
}

namespace Buffers
{
	internal enum TableKind
	{
		Item0 = 0,
		Item1 = 1,
		Item2 = 2,
		Item3 = 3,
		Item4 = 4,
		Item5 = 5,
		Item6 = 6,
		Item7 = 7,
		Item8 = 8,
		Item9 = 9,
		Item10 = 10,
		Item11 = 11,
		Item12 = 12,
		Item13 = 13,
		Item14 = 14,
		Item15 = 15,
		Item16 = 16,
	}

	internal enum TableState
	{
		None = 0,
		Loading = 1,
		Ready = 2,
		Dirty = 3,
		Closed = 4,
	}

	/// <summary>
	/// No member is 0, so a default value has no name and Enum.IsDefined returns false for it.
	/// </summary>
	[Flags]
	internal enum TableOptions
	{
		Enabled = 1,
	}

	internal enum BlendModeValue
	{
		Normal = 0,
		Value1 = 1,
		Value2 = 2,
	}
}

namespace App.Buffering
{
	/// <summary>
	/// Values equal the key lengths in bits, so (int)OneTwentyEight is 128. Cryptography.KeyBits
	/// holds the same numbers but is a separate type, so converting between them needs a cast.
	/// </summary>
	internal enum KeySizeOption
	{
		Bits40 = 40,
		Bits128 = 128,
		Bits256 = 256,
	}

	internal interface IPointCalculator
	{
		int PointX();
		int PointY();
		int Width();
		int Height();
		int Left();
		int Top();
		int Scale(int value);
		int Offset(int value);
		int Scale(int x, int y);
		int Offset(int x, int y);
		int SetPointX(int value);
		void SetPoint(int x, int y);
		int SetPointY(int value);
		int SetWidth(int value);
		Bookmarks.IntPair Transform(Bookmarks.IntPair target);
		int SetHeight(int value);
		Bookmarks.DataBlock Project(Bookmarks.DataBlock points, int index);
		Bookmarks.DataBlock Unproject(Bookmarks.DataBlock points, int index);
	}

	internal enum PointKind
	{
		Origin = 0,
		Start = 1,
		End = 2,
		Control = 3,
		Anchor = 4,
		Corner = 5,
	}

	internal enum GeometryOpcode
	{
		Op0 = 0,
		Op1 = 1,
		Op2 = 2,
		Op3 = 3,
		Op4 = 4,
		Op5 = 5,
		Op6 = 6,
		Op7 = 7,
		Op8 = 8,
		Op9 = 9,
		Op10 = 10,
		Op11 = 11,
		Op12 = 12,
		Op13 = 13,
		Op14 = 14,
		Op15 = 15,
		Op16 = 16,
		Op17 = 17,
		Op18 = 18,
		Op19 = 19,
		Op20 = 20,
		Op21 = 21,
		Op22 = 22,
		Op23 = 23,
		Op24 = 24,
		Op25 = 25,
		Op26 = 26,
		Op27 = 27,
		Op28 = 28,
		Op29 = 29,
		Op30 = 30,
		Op31 = 31,
		Op32 = 32,
		Op33 = 33,
		Op34 = 34,
		Op35 = 35,
		Op36 = 36,
		Op37 = 37,
		Op38 = 38,
		Op39 = 39,
		Op40 = 40,
		Op41 = 41,
		Op42 = 42,
		Op43 = 43,
		Op44 = 44,
		Op45 = 45,
		Op46 = 46,
		Op47 = 47,
		Op48 = 48,
		Op49 = 49,
		Op50 = 50,
		Op51 = 51,
		Op52 = 52,
		Op53 = 53,
		Op54 = 54,
		Op55 = 55,
		Op56 = 56,
		Op57 = 57,
		Op58 = 58,
		Op59 = 59,
		Op60 = 60,
		Op61 = 61,
		Op62 = 62,
		Op63 = 63,
		Op64 = 64,
		Op65 = 65,
		Op66 = 66,
	}

	internal enum ShapeKind
	{
		Shape0 = 0,
		Shape1 = 1,
		Shape2 = 2,
		Shape3 = 3,
		Shape4 = 4,
		Shape5 = 5,
		Shape6 = 6,
		Shape7 = 7,
		Shape8 = 8,
		Shape9 = 9,
	}

	/// <summary>
	/// Invalid is -2, outside the 0 to 8 run. A default BufferState is State0, not Invalid.
	/// </summary>
	internal enum BufferState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
		State5 = 5,
		State6 = 6,
		State7 = 7,
		State8 = 8,
		Invalid = -2,
	}

	/// <summary>
	/// No member is 0, so default(ProjectionKind) has no name.
	/// </summary>
	internal enum ProjectionKind
	{
		Mode3 = 3,
		Mode4 = 4,
		Mode5 = 5,
	}
}

namespace App.Utilities
{
	internal enum CipherMode
	{
		Revision2 = 0,
		Revision3 = 1,
		Revision4 = 2,
	}

	internal interface ILayoutMetrics : App.Buffering.IPointCalculator
	{
		int MarginX { get; }
		int MarginY { get; }
		ColorSpaces.WaveletDecomposition MeasureBox(int t, int c);
		Bookmarks.CodeBlockInfo Arrange(int c, int m, int n, ColorSpaces.WaveletDecomposition sb, Bookmarks.CodeBlockInfo cblk);
		Bookmarks.CodeBlockInfo Place(int c, int m, int n, ColorSpaces.WaveletDecomposition sb, Bookmarks.CodeBlockInfo cblk);
	}
}

namespace App.Forms
{
	internal enum GraphicsMatrix
	{
		Option0 = 0,
		Option1 = 1,
		Option2 = 2,
		Option3 = 3,
		Option4 = 4,
		Option5 = 5,
		Option6 = 6,
		Option7 = 7,
		Option8 = 8,
		Option9 = 9,
		Option10 = 10,
		Option11 = 11,
		Option12 = 12,
		Option13 = 13,
		Option14 = 14,
		Option15 = 15,
		Option16 = 16,
	}
}

namespace Cloning
{
	internal enum SequenceKind
	{
		Seq0 = 0,
		Seq1 = 1,
		Seq2 = 2,
		Seq3 = 3,
		Seq4 = 4,
		Seq5 = 5,
	}

	internal interface ISequenceWriter
	{
		int Initialize();
		short WriteInt16();
		int WriteInt32();
		int WriteLength();
		int WriteFlag();
		void WriteValue(int value);
		byte WriteByte();
		void WriteBlock(byte[] buffer, int offset, int count);
	}
}

namespace BitGrids
{
	internal enum RuleKind
	{
		Rule0 = 0,
		Rule1 = 1,
		Rule2 = 2,
		Rule3 = 3,
	}

	internal enum RuleState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
	}

	/// <summary>
	/// Unset is -1, so a never-assigned RuleDirection reads as Forward, not Unset.
	/// </summary>
	internal enum RuleDirection
	{
		Forward = 0,
		Backward = 1,
		Unset = -1,
	}
}

namespace ColorSpaceModels
{
	internal enum CacheKind
	{
		Primary = 0,
		Secondary = 1,
	}

	/// <summary>
	/// LineCapStyle is also declared in PdfRendering and PdfContent. A file that imports more than
	/// one of these namespaces must qualify the name.
	/// </summary>
	internal enum LineCapStyle
	{
		Butt = 0,
		Round = 1,
		Square = 2,
	}

	/// <summary>
	/// The fields have no initializer and the class has no constructor, so each stays null until it
	/// is assigned elsewhere.
	/// </summary>
	internal class CacheTables
	{
		internal static Dictionary<string, int> NameIndexA;
		internal static Dictionary<string, int> NameIndexB;
		internal static Dictionary<string, int> NameIndexC;
		internal static Dictionary<string, int> NameIndexD;
		internal static Dictionary<string, int> NameIndexE;
	}

	internal enum ModelFlag
	{
		None = 0,
		/// <summary>
		/// 65536 is bit 16 (1 &lt;&lt; 16).
		/// </summary>
		Flag65536 = 65536,
	}
}

namespace Images
{
	internal interface IAnnotationSource
	{
		int Flags();
		int State();
		int SetFlags(int value);
		int SetState(int value);
		int ReadX(int value);
		int ReadY(int value);
		int Annotate(int first, int second, int third);
		int Unannotate(int first, int second, int third);
		int SetFlags(int first, int second);
		int SetState(int first, int second);
		int ReadWidth(int value);
		int ReadHeight(int value);
		Bookmarks.IntPair ResolveAction(Bookmarks.IntPair target);
	}

	[Flags]
	internal enum AnnotationFlags
	{
		None = 0,
		/// <summary>
		/// Marking Hidden obsolete with error set to true makes any use of AnnotationFlags.Hidden
		/// in source a compile error. The value 1 can still arrive through a cast from int.
		/// </summary>
		[Obsolete("Small values cannot be deterministically supported and result in incosistent results.", true)]
		Hidden = 1,
		Printable = 2,
		ReadOnly = 4,
		Locked = 8,
		/// <summary>
		/// MaskAll (14 = 2|4|8) covers Printable, ReadOnly and Locked but not bit 1. HighPair is
		/// ReadOnly|Locked (12), and LowPair is Printable|Locked (10).
		/// </summary>
		MaskAll = 14,
		MaskAllAlt = 14,
		HighPair = 12,
		LowPair = 10,
	}

	/// <summary>
	/// Values start at 1, so default(AnnotationStyle) is 0, which has no name.
	/// </summary>
	internal enum AnnotationStyle
	{
		Style1 = 1,
		Style2 = 2,
		Style3 = 3,
		Style4 = 4,
		Style5 = 5,
		Style6 = 6,
		Style7 = 7,
		Style8 = 8,
		Style9 = 9,
		Style10 = 10,
		Style11 = 11,
		Style12 = 12,
		Style13 = 13,
	}
}

namespace Code16KSymbols
{
	/// <summary>
	/// Implementers must also supply every IAnnotationSource member.
	/// </summary>
	internal interface IActionSource : Images.IAnnotationSource
	{
		ColorSpaces.WaveletDecomposition GetContext(int first, int second);
		Bookmarks.DataBlock Invoke(int first, int second, int third, ColorSpaces.WaveletDecomposition context, Bookmarks.DataBlock points);
		Bookmarks.DataBlock Dispatch(int first, int second, int third, ColorSpaces.WaveletDecomposition context, Bookmarks.DataBlock points);
	}

	/// <summary>
	/// No member is 0. Flag33554432 and Flag33554432Alt share 1 &lt;&lt; 25, so a switch can list
	/// only one of them. Declaration order does not affect the values.
	/// </summary>
	[Flags]
	internal enum ActionFlags
	{
		Flag1 = 1,
		Flag2 = 2,
		Flag4 = 4,
		Flag16384 = 16384,
		Flag32768 = 32768,
		Flag65536 = 65536,
		Flag33554432 = 33554432,
		Flag4096 = 4096,
		Flag8192 = 8192,
		Flag1048576 = 1048576,
		Flag4194304 = 4194304,
		Flag8388608 = 8388608,
		Flag16777216 = 16777216,
		Flag33554432Alt = 33554432,
		Flag131072 = 131072,
		Flag262144 = 262144,
		Flag524288 = 524288,
		Flag2097152 = 2097152,
		Flag67108864 = 67108864,
	}
}

namespace Bits
{
	/// <summary>
	/// Lower is -1, and the default value is Normal.
	/// </summary>
	internal enum LimitState
	{
		Normal = 0,
		Upper = 1,
		Lower = -1,
	}

	internal enum TextSubmode
	{
		Alpha = 0,
		Lower = 1,
		Mixed = 2,
		Punctuation = 3,
		Binary = 4,
	}

	internal enum LimitCode
	{
		Code0 = 0,
		Code1 = 1,
		Code2 = 2,
		Code3 = 3,
		Code4 = 4,
		Code5 = 5,
		Code6 = 6,
		Code7 = 7,
		Code8 = 8,
		Code9 = 9,
		Code10 = 10,
		Code11 = 11,
		Code12 = 12,
		Code13 = 13,
		Code14 = 14,
		Code15 = 15,
		Code16 = 16,
		Code17 = 17,
		Code18 = 18,
		Code19 = 19,
		Code20 = 20,
		Code21 = 21,
		Code22 = 22,
		Code23 = 23,
		Code24 = 24,
		Code25 = 25,
		Code26 = 26,
		Code27 = 27,
		Code28 = 28,
		Code29 = 29,
		Code30 = 30,
		Code31 = 31,
		Code32 = 32,
		Code33 = 33,
		Code34 = 34,
		Code35 = 35,
		Code36 = 36,
		Code37 = 37,
		Code38 = 38,
		Code39 = 39,
		Code40 = 40,
		Code41 = 41,
		Code42 = 42,
		Code43 = 43,
		Code44 = 44,
		Code45 = 45,
		Code46 = 46,
		Code47 = 47,
		Code48 = 48,
		Code49 = 49,
		Code50 = 50,
		Code51 = 51,
		Code52 = 52,
		Code53 = 53,
		Code54 = 54,
		Code55 = 55,
		Code56 = 56,
		Code57 = 57,
		Code58 = 58,
		Code59 = 59,
		Code60 = 60,
		Code61 = 61,
		Code62 = 62,
		Code63 = 63,
		Code64 = 64,
		Code65 = 65,
		Code66 = 66,
		Code67 = 67,
	}
}

namespace App.Digest
{
	internal enum BlendMode
	{
		Normal = 0,
		Multiply = 1,
		Screen = 2,
		Overlay = 3,
		Darken = 4,
		Lighten = 5,
		ColorDodge = 6,
		ColorBurn = 7,
	}
}

namespace PdfWriting
{
	internal enum WidgetKind
	{
		Widget0 = 0,
		Widget1 = 1,
		Widget2 = 2,
		Widget3 = 3,
		Widget4 = 4,
		Widget5 = 5,
		Widget6 = 6,
		Widget7 = 7,
		Widget8 = 8,
		Widget9 = 9,
		Widget10 = 10,
		Widget11 = 11,
		Widget12 = 12,
		Widget13 = 13,
		Widget14 = 14,
		Widget15 = 15,
		Widget16 = 16,
	}
}

namespace CosInternal
{
	/// <summary>
	/// Before is -1, so it compares below Start, and the default value is Start.
	/// </summary>
	internal enum AnchorKind
	{
		Before = -1,
		Start = 0,
		Middle = 1,
		End2 = 2,
		End3 = 3,
		End4 = 4,
		End5 = 5,
		End6 = 6,
	}
}

namespace Brushes
{
	/// <summary>
	/// Each name is one above its value, so Brush1 is 0 and Brush10 is 9.
	/// </summary>
	internal enum BrushKind
	{
		Brush1 = 0,
		Brush2 = 1,
		Brush3 = 2,
		Brush4 = 3,
		Brush5 = 4,
		Brush6 = 5,
		Brush7 = 6,
		Brush8 = 7,
		Brush9 = 8,
		Brush10 = 9,
	}
}

namespace CharacterSets
{
	/// <summary>
	/// There is no Kind9. A cast from 9 gives an unnamed value, and Enum.IsDefined returns false
	/// for it.
	/// </summary>
	internal enum VectorKind
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Kind5 = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind10 = 10,
		Kind11 = 11,
		Kind12 = 12,
		Kind13 = 13,
		Kind14 = 14,
		Kind15 = 15,
		Kind16 = 16,
		Kind17 = 17,
		Kind18 = 18,
		Kind19 = 19,
	}

	internal enum VectorFlags
	{
		None = 0,
		Flag4096 = 4096,
		Flag8192 = 8192,
	}

	/// <summary>
	/// Code07, Code11 and Code17 are all 0, and Code10 and Code18 are both 1. A switch on these
	/// constants can therefore use only one name for each value.
	/// </summary>
	internal struct CharacterCodes
	{
		internal const int Code01 = 1651532643;
		internal const int Code02 = 1919251299;
		internal const int Code03 = 1667523942;
		internal const int Code04 = 1668246642;
		internal const int Code05 = 1668112752;
		internal const int Code06 = 1785737827;
		internal const int Code07 = 0;
		internal const int Code08 = 17;
		internal const int Code09 = 16;
		internal const int Code10 = 1;
		internal const int Code11 = 0;
		internal const int Code12 = 1919251300;
		internal const int Code13 = 1718909296;
		internal const int Code14 = 1785737760;
		internal const int Code15 = 1768449138;
		internal const int Code16 = 7;
		internal const int Code17 = 0;
		internal const int Code18 = 1;
		internal const int Code19 = 256;
		internal const int Code20 = 1685074537;
		internal const int Code21 = 1785737832;
		internal const int Code22 = 1783636000;
		internal const int Code23 = 1885564018;
		internal const int Code24 = 1920099697;
		internal const int Code25 = 1919251232;
		internal const int Code26 = 1970433056;
		internal const int Code27 = 1970628964;
		internal const int Code28 = 1969843814;
		internal const int Code29 = 1969451892;
		internal const int Code30 = 2020437024;
	}
}

namespace Content
{
	/// <summary>
	/// Values start at 1, so default(LayerKind) is unnamed.
	/// </summary>
	internal enum LayerKind
	{
		Layer1 = 1,
		Layer2 = 2,
		Layer3 = 3,
	}
}

namespace App.Buffers
{
	internal enum ZoneKind
	{
		Zone0 = 0,
		Zone1 = 1,
	}
}

namespace BitSequences
{
	internal interface IValueSource
	{
		long Value { get; }
		void Reset();
		void SetValue(int bval);
		void SetBytes(byte[] buffer);
		void SetBlock(byte[] buf, int off, int len);
	}

	/// <summary>
	/// No member is 0, so default(ValueKind) has no name.
	/// </summary>
	internal enum ValueKind
	{
		Simple = 1,
		Compound = 2,
	}

	[Flags]
	internal enum ValueFlags
	{
		None = 0,
		Flag2 = 2,
		/// <summary>
		/// Flag6 is 2|4, but no member has 4 alone. Flag24 is 8|16. None and Zero are both 0.
		/// </summary>
		Flag6 = 6,
		Zero = 0,
		Flag8 = 8,
		Flag24 = 24,
	}
}

namespace ColorSpaces
{
	internal enum ElementKind
	{
		Element0 = 0,
		Element1 = 1,
		Element2 = 2,
	}

	/// <summary>
	/// No member is 0, so a default ElementFlags has no name.
	/// </summary>
	[Flags]
	internal enum ElementFlags
	{
		Flag2 = 2,
		Flag4 = 4,
		Flag16 = 16,
	}

	internal enum ElementState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
		State5 = 5,
	}

	internal enum FontDescriptor
	{
		Type0 = 0,
		Type1 = 1,
		Type2 = 2,
		Type3 = 3,
		Type4 = 4,
		Type5 = 5,
		Type6 = 6,
		Type7 = 7,
		Type8 = 8,
		Type9 = 9,
		Type10 = 10,
		Type11 = 11,
		Type12 = 12,
		Type13 = 13,
	}
}

namespace Encoding.Tables
{
	/// <summary>
	/// Values are 0 and the powers of two 2, 4 and 8. There is no 1.
	/// </summary>
	internal enum TableSpan
	{
		Span0 = 0,
		Span2 = 2,
		Span4 = 4,
		Span8 = 8,
	}
}

namespace App.Internals
{
	internal enum InternalOffset
	{
		Zero = 0,
		Offset256 = 256,
		Offset512 = 512,
	}
}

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

namespace Fillers
{
	internal enum FillerKind
	{
		Fill0 = 0,
		Fill1 = 1,
		Fill2 = 2,
		Fill3 = 3,
		Fill4 = 4,
		Fill5 = 5,
	}

	internal enum FillerState
	{
		Off = 0,
		On = 1,
	}
}

namespace Bookmarks
{
	internal interface IBookmarkSource
	{
		int PageCount();
		int CurrentPage();
		int Depth();
		int ItemCount();
		int FirstIndex();
		int LastIndex();
		int GetTitle(int index);
		int GetTarget(int index);
		int GetChild(int index, int position);
		int GetSibling(int index, int position);
		int GetLevel(int index);
		void SetStyle(int index, int style);
		int GetStyle(int index);
		int GetFlags(int index);
		IntPair GetDestination(IntPair pair);
		int GetOpen(int index);
		DataBlock GetPosition(DataBlock block, int index);
		DataBlock GetRange(DataBlock block, int index);
	}
}

namespace PdfFormGraphics
{
	internal enum LayoutMode
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}
}

namespace PdfRendering
{
	/// <summary>
	/// Content-stream operator codes. End, DrawImage, DrawTextPath and Unknown are second names
	/// of None, PaintXObject, ShowTextArray and Operand: endobj/endstream stop the interpreter,
	/// the image and text path the interpreter records are the ones the renderer draws (and a
	/// form's /Group alpha reaches), and an unrecognised long keyword (true, false, null) is
	/// pushed as an operand.
	/// </summary>
	internal enum Operator
	{
		None = 0,
		BeginInlineImage = 1,
		BeginMarkedContent = 2,
		BeginMarkedContentWithProperties = 3,
		BeginText = 4,
		Clip = 5,
		ClipEvenOdd = 6,
		CloseFillStroke = 7,
		CloseFillStrokeEvenOdd = 8,
		ClosePath = 9,
		CloseStroke = 10,
		ConcatMatrix = 11,
		CurveTo = 12,
		CurveToV = 13,
		CurveToY = 14,
		EndInlineImage = 15,
		EndMarkedContent = 16,
		EndPath = 17,
		EndText = 18,
		Fill = 19,
		FillEvenOdd = 20,
		FillStroke = 21,
		FillStrokeEvenOdd = 22,
		InlineImageData = 23,
		LineTo = 24,
		MoveText = 25,
		MoveTextSetLeading = 26,
		MoveTo = 27,
		NextLine = 28,
		NextLineShowText = 29,
		NextLineShowTextSpaced = 30,
		Operand = 31,
		PaintShading = 32,
		PaintXObject = 33,
		Rectangle = 34,
		RestoreState = 35,
		SaveState = 36,
		SetCharSpacing = 37,
		SetDash = 38,
		SetExtGState = 39,
		SetFillCmyk = 40,
		SetFillColor = 41,
		SetFillColorN = 42,
		SetFillColorSpace = 43,
		SetFillGray = 44,
		SetFillRgb = 45,
		SetFont = 46,
		SetHorizontalScaling = 47,
		SetLineCap = 48,
		SetLineJoin = 49,
		SetLineWidth = 50,
		SetMiterLimit = 51,
		SetStrokeCmyk = 52,
		SetStrokeColor = 53,
		SetStrokeColorN = 54,
		SetStrokeColorSpace = 55,
		SetStrokeGray = 56,
		SetStrokeRgb = 57,
		SetTextLeading = 58,
		SetTextMatrix = 59,
		SetTextRenderMode = 60,
		SetTextRise = 61,
		SetWordSpacing = 62,
		ShowText = 63,
		ShowTextArray = 64,
		Stroke = 65,
		End = None,
		DrawImage = PaintXObject,
		DrawTextPath = ShowTextArray,
		Unknown = Operand,
	}

	internal enum LineCapStyle
	{
		Butt = 0,
		Round = 1,
		Square = 2,
	}

	internal enum LineJoinStyle
	{
		Miter = 0,
		Round = 1,
		Bevel = 2,
	}
}

namespace Cryptography
{
	internal enum KeyBits
	{
		Bits40 = 40,
		Bits128 = 128,
		Bits256 = 256,
	}

	internal enum EncryptionMethod
	{
		RC4 = 0,
		AES128 = 1,
		AES256 = 2,
	}
}

namespace Runs
{
	internal enum RunKind
	{
		Run0 = 0,
		Run1 = 1,
		Run2 = 2,
		Run3 = 3,
		Run4 = 4,
	}

	/// <summary>
	/// No member is 0, so an empty RunFlags has no name.
	/// </summary>
	[Flags]
	internal enum RunFlags
	{
		Flag1 = 1,
	}

	internal enum RunState
	{
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
	}

	internal enum RunSpacing
	{
		Space0 = 0,
		Space1 = 1,
		Space2 = 2,
		Space3 = 3,
		Space4 = 4,
	}

	internal enum RunAlignment
	{
		Align0 = 0,
		Align1 = 1,
		Align2 = 2,
		Align3 = 3,
		Align4 = 4,
		Align5 = 5,
	}
}

namespace Filters2
{
	internal interface IGlyphSource
	{
		int Ascent();
		int Descent();
		int GetAdvance(int index);
		int GetKerning(int index);
		int GetTitle(int index);
		int GetTarget(int index);
		int GetChild(int index, int first, int second);
		int GetSibling(int index, int first, int second);
		void SetStyle(int index, int style);
		int GetBounds(int index, int position);
		int GetOutline(int index, int position);
		int GetIndex(int index);
		int GetWidth(int index);
		Bookmarks.IntPair GetDestination(Bookmarks.IntPair pair);
		ColorSpaces.WaveletDecomposition GetFont(int index, int position);
	}
}

namespace Codec.SlidingWindow
{
	internal enum DashKind
	{
		Dash0 = 0,
		Dash1 = 1,
		Dash2 = 2,
	}
}

namespace Readers
{
	internal interface IByteSource
	{
		int Length();
		short ReadInt16();
		int ReadInt32();
		int ReadPosition();
		int ReadOffset();
		void Seek(int position);
		byte Read();
		void ReadBlock(byte[] buffer, int offset, int count);
	}
}

namespace PdfCore
{
	internal enum TokenKind
	{
		Ev_Not_Intialized = 0,
		Ev_End_Of_Data = 1,
		Ev_Comment_EOL = 2,
		Ev_Literal_Name = 3,
		Ev_Literal_Open = 4,
		Ev_Double_Less_Than = 5,
		Ev_Literal_String = 6,
		Ev_PostScript_Open = 7,
		Ev_Numerical_Value = 8,
		Ev_Indirect_Reference_Object = 9,
		Ev_Start_Of_Object = 10,
		Ev_End_Of_Object = 11,
		Ev_Null_Value = 12,
		Ev_Boolean_Value = 13,
		Ev_Trailer = 14,
		Ev_Keyword = 15,
		Span16 = 16,
	}
}

namespace PdfRendering2
{
	internal enum TextRenderMode
	{
		Fill = 0,
		Stroke = 1,
		FillStroke = 2,
		Invisible = 3,
		FillClip = 4,
		StrokeClip = 5,
		FillStrokeClip = 6,
		Clip = 7,
	}
}

namespace BarcodeInternals
{
	internal enum TextMode
	{
		AlphabeticCode = 0,
		LowerCaseCode = 1,
		MixedNumericCode = 2,
		PunctualCode = 3,
		InvalidCode = 4,
	}

	/// <summary>
	/// Unset is -1, so the default CipherState is Zero, not Unset.
	/// </summary>
	internal enum CipherState
	{
		Unset = -1,
		Zero = 0,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Six = 6,
	}

	internal interface BarcodeDataEncoder
	{
		byte[] Transform(byte[] data);
	}
}

namespace Splines
{
	internal enum SplineKind
	{
		Spline0 = 0,
		Spline1 = 1,
		Spline2 = 2,
		Spline3 = 3,
		Spline4 = 4,
	}
}

namespace OptionalContentModel
{
	internal enum OcgViewState
	{
		On = 0,
		Off = 1,
		Unchanged = 2,
	}

	/// <summary>
	/// Three values. All, the intent a group read from a file starts with, is On: a group that the
	/// default configuration's /OFF array does not name stays visible (base state ON). View, the
	/// intent of a new group, is Pending until a configuration sets it.
	/// </summary>
	internal enum OcgIntent
	{
		Off = 0,
		On = 1,
		Pending = 2,
		View = Pending,
		All = On,
	}
}

namespace Tokens
{
	/// <summary>
	/// These fields have no initializer, so each stays null until it is assigned elsewhere.
	/// </summary>
	internal class TokenTables
	{
		internal static Dictionary<string, int> TokenIndexA;
		internal static Dictionary<string, int> TokenIndexB;
		internal static Dictionary<string, int> TokenIndexC;
		internal static Dictionary<string, int> TokenIndexD;
		internal static Dictionary<string, int> TokenIndexE;
		internal static Dictionary<string, int> TokenIndexF;
		internal static Dictionary<string, int> TokenIndexG;
		internal static Dictionary<string, int> TokenIndexH;
		internal static Dictionary<string, int> TokenIndexI;
	}
}

namespace Transforms
{
	internal interface ITransformSource : Filters2.IGlyphSource
	{
		/// <summary>
		/// new hides IGlyphSource.GetFont, which has the same signature. A call made through
		/// IGlyphSource reaches the base member, so an implementer can answer the two differently
		/// by explicit implementation.
		/// </summary>
		new ColorSpaces.WaveletDecomposition GetFont(int index, int position);
		Bookmarks.DataBlock Transform(int first, int second, int third, ColorSpaces.WaveletDecomposition font, Bookmarks.DataBlock block);
		Bookmarks.DataBlock InverseTransform(int first, int second, int third, ColorSpaces.WaveletDecomposition font, Bookmarks.DataBlock block);
	}
}

namespace AnnotationPopups
{
	internal interface IPdfFieldControl
	{
		GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget FieldWidget { get; }
		void SetReadOnly(bool value);
		string GetValue();
	}

	/// <summary>
	/// Values combine bitwise. For example, Left|Right is 5.
	/// </summary>
	[Flags]
	internal enum ResizeEdge
	{
		None = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
	}
}

namespace Masks
{
	/// <summary>
	/// As in BinaryFlags, MaskAll and MaskAllAlt are 14 and exclude Flag1. HighPair is Flag4|Flag8,
	/// and LowPair is Flag2|Flag8.
	/// </summary>
	[Flags]
	internal enum MaskFlags
	{
		None = 0,
		Flag1 = 1,
		Flag2 = 2,
		Flag4 = 4,
		Flag8 = 8,
		MaskAll = 14,
		MaskAllAlt = 14,
		HighPair = 12,
		LowPair = 10,
	}
}

namespace Fonts
{
	/// <summary>
	/// A font's encoding. CIDFontType2 and IdentityV are second names of the two-byte Identity-H
	/// and Identity-V encodings: a TrueType CID font's codes under Identity-H are glyph ids.
	/// </summary>
	internal enum FontType
	{
		Standard = 0,
		Winansi = 1,
		MacRoman = 2,
		AnsiExpert = 3,
		Symbol = 4,
		ZapfDingbats = 5,
		Custom = 6,
		Unicode = 7,
		ShiftJIS = 8,
		Font_1ByteIdentityH = 9,
		Font_1ByteIdentityV = 10,
		Font_2ByteIdentityH = 11,
		Font_2ByteIdentityV = 12,
		Font_DLIdent_H = 13,
		CIDFontType1 = 14,
		TrueType = 15,
		Type3 = 16,
		CIDFontType2 = Font_2ByteIdentityH,
		IdentityV = Font_2ByteIdentityV,
	}

	[Flags]
	internal enum FontSourceKind
	{
		None = 0,
		Flag1 = 1,
		Flag2 = 2,
	}
}

namespace Fax
{
	/// <summary>
	/// TWODIMENSIONAL is -1 (K &lt; 0, group 4), and the default value is ONEDIMENSIONAL.
	/// </summary>
	internal enum FaxCompression
	{
		ONEDIMENSIONAL = 0,
		MIXEDDIMENSIONAL = 1,
		TWODIMENSIONAL = -1,
	}
}

namespace Scales
{
	/// <summary>
	/// No member is 0, so default(ErrorCode) has no name. Scale999 stands apart from the 1 to 5
	/// run.
	/// </summary>
	internal enum ErrorCode
	{
		Scale1 = 1,
		Scale2 = 2,
		Scale3 = 3,
		Scale4 = 4,
		Scale5 = 5,
		Scale999 = 999,
		UnsupportedTextRenderMode = Scale1,
		FontError = Scale2,
		Unknown = Scale999,
		UnknownError = Scale999,
	}
}

namespace ColorSpaceResources
{
	internal enum ColorSpaceKind
	{
		DeviceGray = 0,
		DeviceRgb = 1,
		DeviceCmyk = 2,
		Pivot3 = 3,
	}
}

namespace PdfContent
{
	[Flags]
	internal enum FlipOptions
	{
		None = 0,
		FlipX = 1,
		FlipY = 2,
	}

	/// <summary>
	/// Members are declared out of order, and only the values matter. No member has 5 or 6.
	/// </summary>
	internal enum LineCapStyle
	{
		Custom = 7,
		Dash = 1,
		DashDot = 3,
		DashDotDot = 4,
		Dot = 2,
		Solid = 0,
	}

	/// <summary>
	/// No member is 0. Declaring 2 before 1 does not change the values.
	/// </summary>
	internal enum PaintMode
	{
		Alternate = 2,
		Winding = 1,
	}

	/// <summary>
	/// None, All (move) and the eight handles clockwise from the left edge, then a polygon vertex
	/// and a link. The viewer's callers name the same values as the screen sees them: Move, Shift
	/// and Center are All, MiddleLeft is Left, TopLeft is LeftTop and so on round the box,
	/// Crosshair is Vertex and Hand is Link.
	/// </summary>
	internal enum ResizeHandle
	{
		None = 0,
		All = 1,
		Left = 2,
		LeftTop = 3,
		Top = 4,
		RightTop = 5,
		Right = 6,
		RightBottom = 7,
		Bottom = 8,
		LeftBottom = 9,
		Vertex = 10,
		Link = 11,
		Move = All,
		Shift = All,
		Center = All,
		MiddleLeft = Left,
		TopLeft = LeftTop,
		TopCenter = Top,
		TopRight = RightTop,
		MiddleRight = Right,
		BottomRight = RightBottom,
		BottomCenter = Bottom,
		BottomLeft = LeftBottom,
		FloatingMiddleLeft = LeftBottom,
		Crosshair = Vertex,
		Hand = Link,
	}

	internal enum LineCapStyle2
	{
		Butt = 0,
		Round = 1,
		Square = 2,
	}

	internal enum LineJoinStyle
	{
		Miter = 0,
		Round = 1,
		Bevel = 2,
	}

	/// <summary>
	/// Each value is one of 1, 2, 4 plus one of 8, 16, 32, and the baseline three also add 64. For
	/// example, BottomLeft = 32 + 1 and BaselineCenter = 64 + 8 + 2. There is no [Flags], so a
	/// combination not listed here prints as a number.
	/// </summary>
	internal enum TextAlignment
	{
		TopLeft = 9,
		MiddleLeft = 17,
		BottomLeft = 33,
		TopCenter = 10,
		MiddleCenter = 18,
		BottomCenter = 34,
		TopRight = 12,
		MiddleRight = 20,
		BottomRight = 36,
		BaselineLeft = 73,
		BaselineCenter = 74,
		BaselineRight = 76,
		Left = 1,
		Center = 2,
		Right = 4,
		Top = 8,
		Middle = 16,
		Bottom = 32,
		Baseline = 64,
	}
}

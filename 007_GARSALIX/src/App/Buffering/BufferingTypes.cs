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

/*
 * Declares an annotation source interface of integer reads and writes, plus two enums; the flag
 * masks are built from the 2, 4 and 8 bits.
 */
using System;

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
		/// The true argument makes any use of Hidden a compile error, so MaskAll, 14, covers only
		/// 2, 4 and 8.
		/// </summary>
		[Obsolete("Small values cannot be deterministically supported and result in incosistent results.", true)]
		Hidden = 1,
		Printable = 2,
		ReadOnly = 4,
		Locked = 8,
		MaskAll = 14,
		MaskAllAlt = 14,
		/// <summary>
		/// HighPair is 4 | 8 and LowPair, below, is 2 | 8.
		/// </summary>
		HighPair = 12,
		LowPair = 10,
	}

	/// <summary>
	/// The styles start at 1, so a zero value names no member.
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

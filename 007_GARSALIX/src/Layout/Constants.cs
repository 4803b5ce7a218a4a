/*
 * Named compile-time constants of type short and int. The shorts are negative numbers between -177
 * and -39, plus 1, 2 and 6, and several names share a value. Because they are const, each value is
 * fixed when the code that reads it is compiled.
 */
namespace Layout
{
	/// <summary>
	/// A struct holding only const members, which are read through the type name, so an instance
	/// carries no data.
	/// </summary>
	internal struct Constants
	{
		internal const short ConstShortMinus173 = -173;

		internal const short ConstShortMinus174 = -174;

		internal const short ConstShortMinus156 = -156;

		internal const short ConstShortMinus157 = -157;

		internal const short ConstShortMinus39 = -39;

		internal const short ConstShortMinus110 = -110;

		internal const short ConstShortTwo = 2;

		internal const int ConstIntTwo = 2;

		internal const int ConstIntOne = 1;

		internal const int ConstInt38 = 38;

		/// <summary>
		/// ConstIntMaxA, ConstIntMaxB and ConstIntMaxC all equal 65535, but they are separate
		/// constants, so changing one leaves the others unchanged.
		/// </summary>
		internal const int ConstIntMaxA = 65535;

		internal const int ConstIntMaxB = 65535;

		internal const short ConstShortMinus169 = -169;

		internal const short ConstShortMinus168 = -168;

		internal const short ConstShortMinus161 = -161;

		internal const short ConstShortMinus160 = -160;

		internal const short ConstShortMinus159 = -159;

		internal const int ConstIntMaxC = 65535;

		internal const short ConstShortMinus163 = -163;

		internal const short ConstShortMinus164 = -164;

		internal const short ConstShortOne = 1;

		internal const short ConstShortMinus162 = -162;

		/// <summary>
		/// Zero, one and two each appear under several int names (ConstIntZero to ConstIntZeroC,
		/// ConstIntOne to ConstIntOneD, ConstIntTwo to ConstIntTwoD), and these likewise change
		/// independently of each other.
		/// </summary>
		internal const int ConstIntZero = 0;

		internal const int ConstIntOneB = 1;

		internal const int ConstIntTwoB = 2;

		internal const int ConstInt8 = 8;

		internal const int ConstIntOneC = 1;

		internal const int ConstInt4 = 4;

		internal const int ConstIntTwoC = 2;

		internal const int ConstInt16 = 16;

		internal const short ConstShortMinus175 = -175;

		internal const short ConstShortMinus177 = -177;

		internal const short ConstShortMinus109 = -109;

		internal const short ConstShortMinus111 = -111;

		internal const short ConstShortSix = 6;

		internal const short ConstShortMinus112 = -112;

		internal const int ConstInt31 = 31;

		internal const int ConstInt3 = 3;

		internal const int ConstInt7 = 7;

		internal const int ConstInt5 = 5;

		internal const int ConstIntZeroB = 0;

		internal const int ConstIntOneD = 1;

		internal const int ConstIntTwoD = 2;

		internal const int ConstIntZeroC = 0;

		internal const int ConstIntSevenB = 7;

		internal const short ConstShortMinus171 = -171;
	}
}

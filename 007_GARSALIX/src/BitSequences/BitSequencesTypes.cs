/*
 * Declares an interface for a resettable long value fed from an int, a byte array or a byte range,
 * plus two enumerations.
 */
using System;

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
		Flag6 = 6,
		/// <summary>
		/// Zero has the same value as None, so both name the empty flag set.
		/// </summary>
		Zero = 0,
		Flag8 = 8,
		Flag24 = 24,
	}
}

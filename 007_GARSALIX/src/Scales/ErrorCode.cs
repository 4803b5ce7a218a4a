/*
 * Codes 1 to 5 and 999; the other names are aliases of 1, 2 and 999.
 */
namespace Scales
{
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

/*
 * Three offsets: 0, 256 and 512.
 */
namespace App.Internals
{
	internal enum InternalOffset
	{
		Zero = 0,
		Offset256 = 256,
		Offset512 = 512,
	}
}

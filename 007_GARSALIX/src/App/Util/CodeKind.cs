/*
 * Three kinds, numbered 0 to 2: none, short and long.
 */
namespace App.Util
{
	internal enum CodeKind
	{
		None = 0,
		Short = 1,
		Long = 2,
	}
}

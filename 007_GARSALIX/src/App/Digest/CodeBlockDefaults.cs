/*
 * Holds the default code-block dimensions, 4 wide and 8 high.
 */
namespace App.Digest
{
	internal class CodeBlockDefaults
	{
		internal const int DefaultBlockWidth = 4;
		internal const int DefaultBlockHeight = 8;

		public CodeBlockDefaults()
		{
		}
	}
}

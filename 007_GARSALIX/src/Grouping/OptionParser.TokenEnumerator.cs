/*
 * Builds a token enumerator over a string's characters, with space, tab, newline, carriage return
 * and form feed as delimiters.
 */
namespace Grouping
{
	internal partial class OptionParser
	{
		internal partial class TokenEnumerator : System.Collections.IEnumerator
		{
			internal TokenEnumerator(string source)
			{
				delimiters = " \t\n\r\f";
				chars = source.ToCharArray();
				zpq = false;
			}
		}
	}
}

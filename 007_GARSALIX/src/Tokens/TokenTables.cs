/*
 * Holds nine static dictionaries that map string keys to integer values. Because the fields are
 * static, every user of the class shares the same tables rather than per-instance copies.
 */
using System.Collections.Generic;

namespace Tokens
{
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

/*
 * Declares a shared static lookup from string keys to single characters.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Fonts {
internal partial class CharTable
{
	/// <summary>
	/// Null until assigned, so any lookup must check it first.
	/// </summary>
	static private Dictionary<string, char> charMap = null;
}

}

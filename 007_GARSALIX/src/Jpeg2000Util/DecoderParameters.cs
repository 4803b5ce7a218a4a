using System.Collections.Generic;

namespace Jpeg2000Util
{
	/// <summary>
	/// Decoder options by name; a flag is on when its value is "on" or "true".
	/// </summary>
	internal class DecoderParameters : Dictionary<string, string>
	{
		internal bool GetBooleanParameter(string name)
		{
			string value;
			return TryGetValue(name, out value) && (value == "on" || value == "true");
		}
	}
}

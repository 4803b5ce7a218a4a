using System.Collections.Generic;
using System.Text;

namespace CharacterSets
{
	/// <summary>
	/// Defines an encoding type identified by a value and an encoding name.
	/// </summary>
	internal class CharacterSet
	{
		#region Members

		/// <summary>
		/// Shared across all instances of the type.
		/// </summary>
		private static Dictionary<string, CharacterSet> AVAILABLE_ENCODINGS;

		private string encodingName;
		private int value;
		#endregion Members

		#region Constructor
		/// <summary>
		/// Defines an encoding type.
		/// </summary>
		/// <param name="value">Integer that uniquely identifies the encoding type</param>
		/// <param name="encodingName">The encoding name as specified in Encoding class</param>
		private CharacterSet(int value, string encodingName)
		{
			this.value = value;
			this.encodingName = encodingName;
		}
		#endregion Constructor
	}
}

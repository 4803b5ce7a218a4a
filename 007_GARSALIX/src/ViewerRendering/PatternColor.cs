using System;

namespace ViewerRendering
{
	/// <summary>
	/// Color that is drawn with a pattern.
	/// </summary>
	internal class PatternColor : PdfColor
	{
		/// <summary>
		/// Byte array containing array representation. Is used to draw pattern color.
		/// </summary>
		private byte[] patternArray;		
		/// <summary>
		/// Stores the caller's array as given, without copying it.
		/// </summary>
		public PatternColor(byte[] array)
		{
			patternArray = array;
		}
		/// <summary>
		/// Array representation of the pattern. 
		/// </summary>
		public byte[] PatternData
		{
			get
			{
				return patternArray;
			}
		}

		/// <summary>
		/// Returns a fixed text that names the pattern color.
		/// </summary>
		public override string ToString()
		{
			return "Pattern color";
		}
		/// <summary>
		/// Creates a new color - copy of existing one.
		/// </summary>
		internal override PdfColor Clone()
		{
			// The clone holds the same byte array as the original, so changes to the data show in
			// both.
			PatternColor res = new PatternColor(patternArray);
			return res;
		}
	}
}

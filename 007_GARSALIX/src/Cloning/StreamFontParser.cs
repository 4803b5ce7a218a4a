namespace Cloning
{
	/// <summary>
	/// A FontParser over a font file or collection read from a stream.
	/// </summary>
	internal class StreamFontParser : FontParser
	{
		internal StreamFontParser(System.IO.Stream stream)
		{
			Program = new FontFileParsers.FontCollectionReader(stream);
		}

		/// <summary>
		/// The font of a collection (.ttc) to read.
		/// </summary>
		internal int FontIndex
		{
			set { ((FontFileParsers.FontCollectionReader)Program).SetCollectionIndex(value); }
		}
	}
}

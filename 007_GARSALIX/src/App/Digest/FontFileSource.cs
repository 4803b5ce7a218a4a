namespace App.Digest
{
	/// <summary>
	/// The program of an embedded font as FontProgram receives it: the stream data when the font
	/// file is held as a stream.
	/// </summary>
	internal class FontFileSource
	{
		private ErrorCorrection.DataSource streamData;

		internal FontFileSource(ErrorCorrection.DataSource streamData)
		{
			this.streamData = streamData;
		}

		internal bool HasStreamData()
		{
			return streamData != null;
		}

		internal ErrorCorrection.DataSource GetStreamData()
		{
			return streamData;
		}
	}
}

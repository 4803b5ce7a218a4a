using System.Collections.Generic;
namespace TextLayout
{
	internal class TextRunSet
	{
		private int start;
		private int end;
		private List<TextRun> textRuns;
		internal TextRunSet()
		{
			this.textRuns = new List<TextRun>();
		}
		public int get_Start()
		{
			return this.start;
		}
		public void set_Start(int value)
		{
			this.start = value;
		}
		public int get_End()
		{
			return this.end;
		}
		public void set_End(int value)
		{
			this.end = value;
		}
		public List<TextRun> get_TextRuns()
		{
			return this.textRuns;
		}
	}
}

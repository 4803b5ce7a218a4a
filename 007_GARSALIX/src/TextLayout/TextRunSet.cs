/*
 * Groups a list of text runs with an integer Start and End; nothing here checks the two against
 * each other or against the list.
 */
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
		public int Start
		{
			get
			{
				return this.start;
			}
			set
			{
				this.start = value;
			}
		}
		public int End
		{
			get
			{
				return this.end;
			}
			set
			{
				this.end = value;
			}
		}
		public List<TextRun> TextRuns
		{
			get
			{
				return this.textRuns;
			}
		}
	}
}

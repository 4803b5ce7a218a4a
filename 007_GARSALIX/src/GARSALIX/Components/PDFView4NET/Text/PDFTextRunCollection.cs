using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Text
{
	/// <summary>
    /// Represents a collection of PDFTextRun objects.
	/// </summary>
	public class PDFTextRunCollection : ReadOnlyCollection<PDFTextRun>
	{
		/// <summary>
		/// This wraps the given list without copying it.
		/// </summary>
		internal PDFTextRunCollection(IList<PDFTextRun> textRuns) : base(textRuns) {
		}
	}
}

/*
 * Presents a list of PDFTextRunSelection objects as a read-only view over the given list; the
 * constructor is internal, so only this assembly creates instances.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Text
{
	/// <summary>
	/// Represents current text selection.
	/// </summary>
	public class PDFTextRunSelectionCollection : ReadOnlyCollection<PDFTextRunSelection>
	{
		internal PDFTextRunSelectionCollection(IList<PDFTextRunSelection> textRuns) : base(textRuns)
		{
		}
	}
}

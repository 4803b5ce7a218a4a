using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Text {
    /// <summary>
    /// Represents the result collection of a PDFTextSearch operation.
    /// </summary>
	public class PDFSearchTextResultCollection : ReadOnlyCollection<PDFSearchTextResult>	{
		/// <summary>
		/// This wraps the given list without copying it.
		/// </summary>
		internal PDFSearchTextResultCollection(IList<PDFSearchTextResult> searchResults)
			: base(searchResults) {
		}
        internal void ClearResults(){
            // Items is the wrapped list itself, so this clears the list that was passed to the
            // constructor.
            Items.Clear();
        }
	}
}

using System.Collections;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.PageObjects
{
    /// <summary>
    /// Read-only collection of page objects.
    /// </summary>
    public class PDFPageObjectCollection : System.Collections.ObjectModel.ReadOnlyCollection<PDFPageObject>
    {
        /// <summary>
        /// Initializes a new instance of the PDFPageObjectCollection class that is a read-only 
        /// wrapper around the specified list.
        /// </summary>
        /// <param name="textRuns">List of page objects.</param>
        internal PDFPageObjectCollection(IList<PDFPageObject> textRuns)
            : base(textRuns)
        {
        }
    }
}

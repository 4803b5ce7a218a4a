/*
 * A read-only view over a list of graphics operators, which only code in this assembly can
 * construct.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GARSALIX.Components.PDF4NET.Graphics
{
    public class PDFGraphicOperatorCollection : ReadOnlyCollection<PDFGraphicOperator>
    {
        internal PDFGraphicOperatorCollection(IList<PDFGraphicOperator> graphicOperators)
            : base(graphicOperators)
        {
        }
    }
}

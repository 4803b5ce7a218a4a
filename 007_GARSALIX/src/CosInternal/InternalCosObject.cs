/*
 * Exposes PDFCosObject's empty and dictionary-wrapping constructors through an internal subclass
 * in another namespace.
 */
using GARSALIX.Components.PDF4NET.Cos;

namespace CosInternal
{
    class InternalCosObject : PDFCosObject
    {
        internal InternalCosObject()
            : base()
        {
        }

        internal InternalCosObject(PDFDictionary dictionary)
            : base(dictionary)
        {
        }
    }
}

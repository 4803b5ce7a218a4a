using GARSALIX.Components.PDF4NET.Cos;
using Annotations;
namespace PdfWriting
{
    internal class SignatureDictionary : PDFDictionary
    {
        long _firstOffset;
        long _secondOffset;
        long _thirdOffset;
        internal SignatureDictionary() : base()
        {}

        /// <summary>
        /// The values are copied from the source, then /Contents is replaced by its formatted bytes
        /// and /ByteRange by a run of blanks in brackets, written unchanged later.
        /// </summary>
        internal SignatureDictionary(PDFDictionary source) :
            base()
        {
            string[] keys = source.Keys;
            foreach (string key in keys)
                SetItem(key, source[key].Duplicate());
            PDFString objContents = source["/Contents"] as PDFString;
            if (objContents != null)
            {
                string contents = StreamFilters.DateFormatter.ToHexString(objContents.BinaryValue);
                SetTextObject("/Contents", contents);
            }
            // The blank run inside the brackets reserves a fixed width of text for the byte range.
            SetTextObject("/ByteRange", "[                                ]");
        }
    }
}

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
                SetItem(key, source[key].GetSelf());
            PDFString objContents = source["/Contents"] as PDFString;
            if (objContents != null)
            {
                string contents = StreamFilters.DateFormatter.ToHexString(objContents.BinaryValue);
                SetTextObject("/Contents", contents);
            }
            // The blank run inside the brackets reserves a fixed width of text for the byte range.
            SetTextObject("/ByteRange", "[                                ]");
        }

        /// <summary>
        /// Byte position of the opening bracket of the /Contents hex string in the saved file.
        /// </summary>
        internal long ContentsStartOffset
        {
            get { return _firstOffset; }
        }

        /// <summary>
        /// Byte position just after the closing bracket of the /Contents hex string.
        /// </summary>
        internal long ContentsEndOffset
        {
            get { return _secondOffset; }
        }

        /// <summary>
        /// Byte position of the /ByteRange array, which is filled in after the save.
        /// </summary>
        internal long ByteRangeOffset
        {
            get { return _thirdOffset; }
        }

        /// <summary>
        /// Writes the dictionary as the base class does and records where the /Contents and
        /// /ByteRange values land, so the signature can be put into the saved file.
        /// </summary>
        internal override void SaveObject(PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm, long objectId)
        {
            System.IO.Stream output = saveSession.DestinationStream;
            WriteValueToStream(output, "<<\n");
            foreach (string key in Keys)
            {
                WriteValueToStream(output, key + " ");
                if (key == "/Contents")
                    _firstOffset = output.Position;
                else if (key == "/ByteRange")
                    _thirdOffset = output.Position;
                PDFCosObject reference = this[key] as PDFCosObject;
                if (reference != null)
                    WriteValueToStream(output, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} 0 R", reference.ObjectID));
                else
                    this[key].SaveObject(saveSession, sm, objectId);
                if (key == "/Contents")
                    _secondOffset = output.Position;
                WriteValueToStream(output, "\n");
            }
            WriteValueToStream(output, ">>");
        }
    }
}

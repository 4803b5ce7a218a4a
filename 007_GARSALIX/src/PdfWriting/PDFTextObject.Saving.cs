/*
 * Exposes the raw text of a text object and saves it by writing its ToString form to the save
 * session's destination stream.
 */
using GARSALIX.Components.PDF4NET.Security;
namespace PdfWriting
{
    internal partial class PDFTextObject
    {
        /// <summary>The text written as it stands.</summary>
        internal string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            WriteValueToStream(saveSession.DestinationStream, this.ToString());
        }
    }
}

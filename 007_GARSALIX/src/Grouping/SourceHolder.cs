/*
 * A PDF object that carries any value but always writes the keyword null when saved. The value can
 * only be reached through Data.
 */
using GARSALIX.Components.PDF4NET.Cos;

namespace Grouping
{
    internal class SourceHolder : PDFObject
    {
        private object data;

        internal SourceHolder()
        {
        }

        internal SourceHolder(object data)
        {
            this.data = data;
        }

        internal object Data
        {
            get { return data; }
        }

        public override string ToString()
        {
            return "null";
        }

        internal override void SaveObject(PdfWriting.PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm, long objectId)
        {
            // Marks the object as saved for this session before writing.
            base.SaveObject(saveSession, sm, objectId);
            WriteValueToStream(saveSession.DestinationStream, ToString());
        }

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            // Matches only the same instance, so other holders with equal data do not match.
            return (object)(objectToMatch as SourceHolder) == (object)this;
        }
    }
}

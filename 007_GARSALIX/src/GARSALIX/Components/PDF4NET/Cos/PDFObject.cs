/*
 * Base class of PDF objects, which tracks saving per save session. SaveObject and SaveXref stamp
 * the session's ID, and IsObjectSaved and IsXrefSaved compare against that ID, so an object counts
 * as written only within the session that wrote it. The other virtual members supply defaults, and
 * Clone throws unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GARSALIX.Components.PDF4NET.Security;

namespace GARSALIX.Components.PDF4NET.Cos
{
    public abstract class PDFObject
    {
        protected int saveObjectSessionID;

        protected int saveXrefSessionID;

        public PDFObject()
        {
        }

        protected void WriteValueToStream(Stream pdfStream, string _value)
        {
            // The text is turned into bytes through the shared character map encoding, then
            // written in full.
            byte[] bytes = ByteGrids.CharacterMap.TextEncoding.GetBytes(_value);
            pdfStream.Write(bytes, 0, bytes.Length);
        }

        protected bool IsObjectSaved(int saveObjectSessionID)
        {
            return this.saveObjectSessionID == saveObjectSessionID;
        }

        protected bool IsXrefSaved(int saveXrefSessionID)
        {
            return this.saveXrefSessionID == saveXrefSessionID;
        }

        /// <summary>
        /// Overrides should call this first so the object is marked as written for the session.
        /// </summary>
        internal virtual void SaveObject(PdfWriting.PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
        {
            this.saveObjectSessionID = saveSession.SessionID;
        }

        internal virtual void SaveXref(PdfWriting.PdfSaveSession saveSession)
        {
            this.saveXrefSessionID = saveSession.SessionID;
        }

        internal virtual void Finish()
        {
        }

        /// <summary>
        /// A base object adds nothing to the count.
        /// </summary>
        internal virtual long CountObjects(Dictionary<PDFObject, bool> countedObjects)
        {
            return 0L;
        }

        internal virtual PDFObject GetSelf()
        {
            return this;
        }

        internal virtual PDFObject Clone(Cloning.ObjectDictionary cloningCache)
        {
            throw new NotImplementedException("Clone method not implemented in child class.");
        }

        /// <summary>
        /// By default no object matches another one, not even itself.
        /// </summary>
        protected internal virtual bool IsLogicalMatch(PDFObject objectToMatch)
        {
            return false;
        }
    }
}

/*
 * Serializable ApplicationException carrying only a message; the protected constructor rebuilds an
 * instance during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET
{
    [Serializable]
    public class InvalidDocumentException : ApplicationException
    {
        public InvalidDocumentException(string message)
            : base(message)
        {
        }

        protected InvalidDocumentException(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
    }
}

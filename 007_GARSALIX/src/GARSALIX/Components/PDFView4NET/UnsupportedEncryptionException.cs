/*
 * Serializable ApplicationException with message and inner-exception constructors, plus a
 * protected constructor that rebuilds it from SerializationInfo during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET
{
    [Serializable]
    public class UnsupportedEncryptionException : ApplicationException
    {
        public UnsupportedEncryptionException(string message)
            : base(message)
        {
        }

        public UnsupportedEncryptionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected UnsupportedEncryptionException(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
    }
}

/*
 * Serializable ApplicationException with a message constructor and a protected constructor that
 * rebuilds it from SerializationInfo when deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET
{
    [Serializable]
    public class InvalidPasswordException : ApplicationException
    {
        public InvalidPasswordException(string message)
            : base(message)
        {
        }

        protected InvalidPasswordException(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }
    }
}

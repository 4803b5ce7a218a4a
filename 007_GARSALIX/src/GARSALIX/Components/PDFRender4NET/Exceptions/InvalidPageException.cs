/*
 * An ApplicationException subclass that carries only a message, with a protected constructor so it
 * can be deserialized.
 */
using System;

namespace GARSALIX.Components.PDFRender4NET.Exceptions
{
    [Serializable]
    public class InvalidPageException : ApplicationException
    {
        #region Constructors

        public InvalidPageException(string message) :
            base(message)
        { }

        /// <summary>
        /// Restores the exception's state from serialized data; there is no overload that takes an
        /// inner exception.
        /// </summary>
        protected InvalidPageException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        #endregion
    }
}

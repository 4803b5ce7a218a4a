/*
 * An exception type derived from ApplicationException that carries a message and, optionally, the
 * exception that caused it, and can be rebuilt from serialized data.
 */
using System;

namespace GARSALIX.Components.PDFRender4NET.Exceptions
{
    [Serializable]
    public class FontParserException : ApplicationException
    {
        #region Constructors

        public FontParserException(string message) :
            base(message)
        { }

        /// <summary>
        /// Keeps the caught exception as InnerException, so its type and stack trace stay available
        /// to whoever catches this one.
        /// </summary>
        public FontParserException(string message, Exception innerException) :
            base(message, innerException)
        { }

        /// <summary>
        /// Serialization calls this to restore the message and state, which lets the exception be
        /// deserialized.
        /// </summary>
        protected FontParserException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        #endregion
    }
}

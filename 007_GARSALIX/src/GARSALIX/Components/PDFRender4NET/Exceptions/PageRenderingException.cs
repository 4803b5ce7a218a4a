/*
 * An ApplicationException subclass with a message-only constructor and a protected constructor
 * used when it is deserialized.
 */
using System;

namespace GARSALIX.Components.PDFRender4NET.Exceptions
{
    [Serializable]
    public class PageRenderingException : ApplicationException
    {
        #region Constructors

        public PageRenderingException(string message) :
            base(message)
        { }

        /// <summary>
        /// Serialization calls this to restore the exception; like the public constructor, it
        /// offers no inner-exception argument.
        /// </summary>
        protected PageRenderingException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        #endregion
    }
}

/*
 * An exception type derived from ApplicationException that carries only a message and can be
 * restored from serialized data.
 */
using System;

namespace GARSALIX.Components.PDFRender4NET.Exceptions
{
    [Serializable]
    public class InvalidPasswordException : ApplicationException
    {
        #region Constructors

        /// <summary>
        /// Takes only a message, so the text passed here is the sole detail a catcher receives.
        /// </summary>
        public InvalidPasswordException(string message) :
            base(message)
        { }

        protected InvalidPasswordException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        #endregion
    }
}

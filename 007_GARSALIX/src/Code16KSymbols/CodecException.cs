/*
 * An exception type that carries only a message, passed to ApplicationException.
 */
using System;

namespace Code16KSymbols
{
    internal class CodecException : ApplicationException
    {
        public CodecException(string message)
            : base(message)
        {            
        }
    }
}

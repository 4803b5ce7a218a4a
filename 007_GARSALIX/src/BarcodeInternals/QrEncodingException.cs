/*
 * Declares an internal exception type that only passes an optional message to System.Exception.
 */
namespace BarcodeInternals
{
    using System;

    internal sealed class QrEncodingException : System.Exception
    {
        internal QrEncodingException()
            : base()
        {
        }

        internal QrEncodingException(string message)
            : base(message)
        {
        }
    }
}

/*
 * An ApplicationException that carries only a message.
 */
using System;

namespace PdfCore
{
    internal class PdfException2 : System.ApplicationException
    {
        public PdfException2(string message) : base(message) { }
    }
}

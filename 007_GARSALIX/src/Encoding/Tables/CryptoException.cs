/*
 * Exception that carries only a message and derives from ApplicationException.
 */
using System;
using System.Text;

namespace Encoding.Tables
{
    internal class CryptoException : ApplicationException
    {
        public CryptoException(string message) : base(message) {}
    }
}

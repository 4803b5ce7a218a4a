/*
 * Exception that carries only a message and derives from ApplicationException.
 */
using System;

namespace App.Forms
{
	internal class CodecException : ApplicationException
	{
		public CodecException(string message) : base(message) {}
	}
}

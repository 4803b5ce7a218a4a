/*
 * An internal sealed exception, created either bare or with a message.
 */
using System;

namespace Annotations
{
	internal sealed class BarcodeException : Exception
	{
		internal BarcodeException() { }

		internal BarcodeException(string message) : base(message) { }
	}
}

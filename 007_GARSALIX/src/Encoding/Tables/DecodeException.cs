/*
 * An Exception subtype carrying only a message, passed straight to the base.
 */
namespace Encoding.Tables
{
	using System;
	
	internal class DecodeException : Exception
	{
		internal DecodeException(string param0) : base(param0)
		{
		}
	}
}

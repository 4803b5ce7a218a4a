/*
 * Event data carrying a cancel flag and password bytes, which PdfDocument's password-request
 * handler type uses.
 */
using System;

namespace App.CharTables
{
	internal class PasswordRequestEventArgs : EventArgs
	{
		bool cancel;
		byte[] password;

		public PasswordRequestEventArgs()
		{
		}
	}
}

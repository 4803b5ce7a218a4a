using System;
using System.Collections;

namespace Masks
{
	/// <summary>
	/// Holds cached items together with the time they were created.
	/// </summary>
	internal class ValidationCache
	{
		public Hashtable Items = new Hashtable();
		/// <summary>
		/// Set once when the instance is created. UTC keeps age checks independent of local clock
		/// changes.
		/// </summary>
		public DateTime CreatedUtc = DateTime.UtcNow;
	}
	
	/// <summary>
	/// Exception raised by the licensing classes.
	/// </summary>
	internal class LicensingException : System.ApplicationException
	{
		private string exceptionKeyValue;
		/// <summary>
		/// Constructor.
		/// </summary>
		public LicensingException() {
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyValue"></param>
		public LicensingException(string keyValue) {
			exceptionKeyValue = keyValue;
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="keyValue"></param>
		public LicensingException(string keyValue, object[] parms) {
			exceptionKeyValue = keyValue;
		}
		/// <summary>
		/// Message is the key itself, not formatted text. It is null after the parameterless
		/// constructor.
		/// </summary>
		public override string Message {
			get {
				return exceptionKeyValue;
			}
		}
	}
}

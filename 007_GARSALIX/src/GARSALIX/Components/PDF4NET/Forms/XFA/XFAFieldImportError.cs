using System;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>
	/// This class provides information about a field that could not imported from an XML file
	/// </summary>
	public class XFAFieldImportError
	{
		internal XFAFieldImportError(XFAField field, Exception exception)
		{
			this.field = field;
			this.exception = exception;
		}

		/// <summary>
		/// Returns the field that could not be imported.
		/// </summary>
		public XFAField Field
		{
			get
			{
				return field;
			}
		}

		/// <summary>
		/// The exception object that is fired when is impossible to import the data.
		/// </summary>
		public Exception Exception
		{
			get
			{
				return exception;
			}
		}

		private XFAField field;
		private Exception exception;
	}
}

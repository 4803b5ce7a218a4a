using System.Xml;
using System.Collections;

using GARSALIX.Components.PDF4NET;

namespace Layout
{
	/// <summary>
	/// Handles an XFDF document.
	/// </summary>
	internal partial class XfdfReader
	{
		private XmlDocument xdoc;
		private GARSALIX.Components.PDF4NET.Forms.XFDFFieldCollection fields;
		private ArrayList annotations;
		private string pdfFileName;

		#region Constructors

		/// <summary>
		/// Creates a new instance of the XfdfReader class.
		/// </summary>
		/// <param name="xfdfDocument">Represents an open xfdf document.</param>
		internal XfdfReader(XmlDocument xfdfDocument)
		{
			// Keeps a reference to the caller's document; the fields, annotations and file name
			// stay null until parsing fills them.
			this.xdoc=xfdfDocument;
		}

		#endregion
    }
}

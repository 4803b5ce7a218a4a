namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents <see cref="XFDFField"/> collections
	/// </summary>
	public sealed class XFDFFieldCollection : PDFCollection<XFDFField, XFDFFile>
	{		
		/// <summary>
		/// The parser passes a null parent, so collections built by it are never tied to an
		/// XFDFFile.
		/// </summary>
		internal XFDFFieldCollection(XFDFFile parent)
			: base(parent)
		{
		}
	}

}

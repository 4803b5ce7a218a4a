namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represents XFDF form fields collection.
	/// </summary>
	public sealed class XFDFFieldCollection:PDFCollection<XFDFField,XFDFFile>
	{
		#region Constructors
		/// <summary>
		/// Creates a new instance of the XFDFFieldCollection class.
		/// </summary>
		internal XFDFFieldCollection(XFDFFile parent):base(parent)
		{
		}
        #endregion
	}
}

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes.Transparency
{
	using GARSALIX.Components.PDF4NET.Cos;

	/// <summary>
	/// Encapsulates an image mask that is to be passed to <see cref="T:PDFGraphics"/>. 
	/// </summary>
	public abstract class PDFBaseImageMask
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFBaseImageMask"/> class.
		/// </summary>
		public PDFBaseImageMask()
		{
		}

		/// <summary>
		/// When overridden in a derived class, gets the underlying PDF object of an <see cref="T:PDFBaseImageMask"/> object.
		/// </summary>
		/// <value>The underlying PDF object.</value>
		/// <returns>A <see cref="T:GARSALIX.Components.PDF4NET.Cos.PDFObject"/> that represents the underlying PDF object.</returns>
		internal abstract PDFObject GetPdfObject();
	}
}

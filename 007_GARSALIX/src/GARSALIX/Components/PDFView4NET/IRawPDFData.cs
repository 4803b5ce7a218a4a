namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// An object backed by a PDF dictionary whose raw entries can be read.
	/// </summary>
	public interface IRawPDFData
	{
		string GetRawValue(string key);
	}
}

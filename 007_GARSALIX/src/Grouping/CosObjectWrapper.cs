using GARSALIX.Components.PDF4NET.Cos;

namespace Grouping
{
	/// <summary>
	/// Wraps a newly created COS object.
	/// </summary>
	class CosObjectWrapper
	{
		PDFCosObject _streamObject;

		internal CosObjectWrapper()
		{
			_streamObject = new PDFCosObject();
		}
	}
}

using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Cos
{
	/// <summary>
	/// The items of a <see cref="PDFArray"/>.
	/// </summary>
	internal class PDFObjectList : List<PDFObject>
	{
	}
}

/*
 * Builds itself from a PDFDictionary by passing it straight to Initialize, and holds an
 * LzDictionary decoder.
 */
using App.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace Buffers
{
	internal partial class SecurityHandler
	{
		LzDictionary decoder;
		internal SecurityHandler(PDFDictionary Dictionary)
		{
			Initialize(Dictionary);
		}
	}
}

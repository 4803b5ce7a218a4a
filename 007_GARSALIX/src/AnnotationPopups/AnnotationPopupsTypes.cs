using System;

namespace AnnotationPopups
{
	internal interface IPdfFieldControl
	{
		GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget FieldWidget { get; }
		void SetReadOnly(bool value);
		string GetValue();
	}

	/// <summary>
	/// Values combine bitwise. For example, Left|Right is 5.
	/// </summary>
	[Flags]
	internal enum ResizeEdge
	{
		None = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
	}
}

using System.Runtime.InteropServices;

namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// The GDI world transform (XFORM structure), passed to the gdi32 transform functions.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal class XFORM
	{
		public float eM11;
		public float eM12;
		public float eM21;
		public float eM22;
		public float eDx;
		public float eDy;

		public XFORM()
		{
			eM11 = 1;
			eM22 = 1;
		}

		/// <summary>
		/// Takes the six elements in the order of System.Drawing.Drawing2D.Matrix.Elements.
		/// </summary>
		public XFORM(float[] elements)
		{
			eM11 = elements[0];
			eM12 = elements[1];
			eM21 = elements[2];
			eM22 = elements[3];
			eDx = elements[4];
			eDy = elements[5];
		}
	}
}

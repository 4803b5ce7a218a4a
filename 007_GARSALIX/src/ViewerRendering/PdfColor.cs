/*
 * Base colour that converts to a GDI+ Color; unless overridden it gives black, with alpha 1.0
 * giving 255.
 */
using System.Drawing;

namespace ViewerRendering
{
	internal abstract class PdfColor
	{
		public virtual Color ToGdiColor()
		{
			return ToGdiColor(1.0);
		}

		public virtual Color ToGdiColor(double alpha)
		{
			var b = (byte)(255.0 * alpha + 0.5);
			return Color.FromArgb(b, 0, 0, 0);
		}

		internal virtual PdfColor Clone()
		{
			return this;
		}

	}
}

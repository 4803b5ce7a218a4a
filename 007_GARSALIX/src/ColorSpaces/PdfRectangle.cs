using System;

namespace ColorSpaces
{
	/// <summary>
	/// This class represents a rectangle. It is created from looking at the
	/// Array linked with the dictionary object for key XXBox and pulling it apart
	/// appropriately.
	/// </summary>
	internal class PdfRectangle
	{
		double _llx, _lly, _urx, _ury;

		internal PdfRectangle(double llx, double lly, double urx, double ury)
		{
			_llx = llx;
			_lly = lly;
			_urx = urx;
			_ury = ury;
		}

		public override string ToString()
		{
			// Up to five decimals in the current culture, so 0.5 can print as "0,5" in some
			// locales.
			return string.Format("[{0:0.#####} {1:0.#####} {2:0.#####} {3:0.#####}]", _llx, _lly, _urx, _ury);
		}
	}
}

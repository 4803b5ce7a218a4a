namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Member of PDFUnit enumeration used for millimeter definition of logical unit.
	/// </summary>
	/// <remarks>
	/// Extremely important concept in PDF4NET.
	/// This class defines a PDF4NET millimeter unit. This class server
	/// the purpose of user space coordinate in PDF.
	/// Every method that takes numerical arguments assumed those values are in millimeter.
	/// For detailed information about this subject please refer to Pdf Reference
	/// version 1.7 section 4.1 (http://www.adobe.com/devnet/pdf).
	/// </remarks>
	public class PDFMMLogicalUnit : PDFLogicalUnitBase
	{
		/// <summary>
		/// Initialize a PDFMMLogicalUnit instance.
		/// </summary>
		public PDFMMLogicalUnit()
		{
		}

		/// <summary>
		/// Converts the specified X axis millimeter value to PDF user space coordinate.
		/// </summary>
		/// <remarks>
		/// Converts the specified X axis millimeter value to PDF user space coordinate, one pdf user space coordinate is equal to one PDF Points.
		/// </remarks>
		/// <param name="unit">Value in millimeter.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitX(double unit)
		{
			// The factor is 72 / 25.4, roughly 2.8346 points per millimetre. For example, 210 mm
			// gives about 595.3.
			return (unit * 2.8346459865570068);
		}

		/// <summary>
		/// Converts the specified Y axis millimeter value to PDF user space coordinate.
		/// </summary>
		/// <param name="unit">Value in millimeter.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitY(double unit)
		{
			// This uses the same millimetre factor as the X axis.
			return (unit * 2.8346459865570068);
		}
	}
}

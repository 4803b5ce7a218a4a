namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Member of PDFUnit enumeration used for point definition of logical unit.
	/// </summary>
	/// <remarks>
	/// Extremely important concept in PDF4NET.
	/// This class defines a PDF4NET unit that is equal to a PDF point (1/72 inch). This class server
	/// the purpose of user space coordinate in PDF.
	/// Every method that takes numerical arguments assumed those values are in point.
	/// For detailed information about this subject please refer to Pdf Reference 
	/// version 1.7 section 4.1 (http://www.adobe.com/devnet/pdf).
	/// </remarks>
	public class PDFPointLogicalUnit : PDFLogicalUnitBase
	{
		/// <summary>
		/// Initialize a PDFPointLogicalUnit instance.
		/// </summary>
		public PDFPointLogicalUnit()
		{
		}

		/// <summary>
		/// Converts the specified X axis pdf point value to PDF user space coordinate.
		/// </summary>
		/// <remarks>
		/// Converts the specified X axis pdf point value to PDF user space coordinate, one pdf user space coordinate is equal to one point.
		/// </remarks>
		/// <param name="unit">Value in PDF point.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitX(double unit)
		{
			// A point already equals one user space unit, so the value is returned unchanged.
			return unit;
		}

		/// <summary>
		/// Converts the specified Y axis pdf point value to PDF user space coordinate.
		/// </summary>
		/// <remarks>
		/// Converts the specified Y axis pdf point value to PDF user space coordinate, one pdf user space coordinate is equal to one point.
		/// </remarks>
		/// <param name="unit">Value in PDF point.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitY(double unit)
		{
			// The Y axis is also returned unchanged.
			return unit;
		}
	}
}

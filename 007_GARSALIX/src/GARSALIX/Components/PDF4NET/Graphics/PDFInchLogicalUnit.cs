namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Member of PDFUnit enumeration used for inch definition of logical unit.
	/// </summary>
	/// <remarks>
	/// Extremely important concept in PDF4NET.
	/// This class defines a PDF4NET inch unit. This class server
	/// the purpose of user space coordinate in PDF.
	/// Every method that takes numerical arguments assumed those values are in inch.
	/// For detailed information about this subject please refer to Pdf Reference 
	/// version 1.7 section 4.1 (http://www.adobe.com/devnet/pdf).
	/// </remarks>
	public class PDFInchLogicalUnit : PDFLogicalUnitBase
	{
		/// <summary>
		/// Initialize a PDFInchLogicalUnit instance.
		/// </summary>
		public PDFInchLogicalUnit()
		{
		}

		/// <summary>
		/// Converts the specified X axis inch value to PDF user space coordinate.
		/// </summary>
		/// <remarks>
		/// Converts the specified X axis inch value to PDF user space coordinate, one pdf user space coordinate is equal to one PDF Points (1/72 inch).
		/// </remarks>
		/// <param name="unit">Value in inch.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitX(double unit)
		{
			// One inch is 72 points. For example, 8.5 inches gives 612.
			return (unit * 72);
		}

		/// <summary>
		/// Converts the specified Y axis inch value to PDF user space coordinate.
		/// </summary>
		/// <remarks>
		/// Converts the specified Y axis inch value to PDF user space coordinate, one pdf user space coordinate is equal to one PDF Points (1/72 inch).
		/// </remarks>
		/// <param name="unit">Value in inch.</param>
		/// <returns>PDF user space coordinate.</returns>
		public override double ToPDFUnitY(double unit)
		{
			// This uses the same 72 factor as the X axis, so the axes are never scaled
			// differently.
			return (unit * 72.0);
		}
	}
}

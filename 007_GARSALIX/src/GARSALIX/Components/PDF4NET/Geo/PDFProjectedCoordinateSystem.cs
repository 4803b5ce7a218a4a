using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Geo
{
	/// <summary>
	/// Defines PDFProjectedCoordinateSystem class  that represents the two-dimensional projected coordinate system.
	/// </summary>
	/// <remarks>
	/// Super class: PDFCoordinateSystem
	/// </remarks>
	public class PDFProjectedCoordinateSystem : PDFCoordinateSystem
	{
		/// <summary>
		/// Instantiates a new instance of the PDFProjectedCoordinateSystem class.
		/// </summary>
		public PDFProjectedCoordinateSystem()
		{
			// Marks the dictionary as a projected coordinate system when created from scratch.
			cosCoodinateSystem["/Type"] = new PDFName("/PROJCS");
		}

		/// <summary>
		/// Instantiates a new instance of the PDFProjectedCoordinateSystem class.
		/// </summary>
		internal PDFProjectedCoordinateSystem(PDFDictionary cosCoodinateSystem)
		{
			this.cosCoodinateSystem = cosCoodinateSystem;
		}
	}
}

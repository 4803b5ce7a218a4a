using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PDFDestinationZoomMode = GARSALIX.Components.PDF4NET.PDFMagnificationMode;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFDirectDestination.
	/// </summary>
	public class PDFDirectDestination : PDFDestination
	{
		/// <summary>
		/// Initializes a new instance of PDFDirectDestination class
		/// </summary>
		public PDFDirectDestination()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the zoom mode of the destination
		/// </summary>
		public PDFDestinationZoomMode ZoomMode
		{
			get
			{
				// Removes the leading slash from the name and parses it case-insensitively into
				// the enum; throws if the name has no matching member.
				PdfName nameObj = GetDestinationArray()[1] as PdfName;
				return (PDFDestinationZoomMode)Enum.Parse(typeof(PDFDestinationZoomMode), nameObj.Value.Substring(1), true);
			}
			set
			{
				PdfName nameObj = GetDestinationArray()[1] as PdfName;
				nameObj.Value = "/" + value.ToString();
			}
		}
	}
}

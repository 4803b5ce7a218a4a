using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFPageDestination - Represents a Page Direct Destination attached to a PDF document.
	/// </summary>
	/// <remarks>
	/// The PDFPageDestination is used in PDF documents to specify the destination for PDF "go to" action. This type of PDF direct destination specifies the PDF file page, horizontal, and vertical offset from the page's boundaries.
	/// </remarks>
	public class PDFPageDestination : PDFDirectDestination
	{
		#region Private Members
		private PDFPage destinationPage = null;
		#endregion
		
		#region Constructors

		/// <summary>
		/// PDFPageDestination constructor
		/// </summary>
		public PDFPageDestination() : base()
		{
		}
		/// <summary>
		/// Element 0 of the array is the target, either a page object or a page number.
		/// </summary>
		internal PDFPageDestination(PdfArray destination)
		{
			this.SetDestinationArray(destination);
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the destination page
		/// </summary>
		public PDFPage Page						
		{		
			get
			{
				return this.destinationPage;
			}
			set
			{				
				// Element 0 is kept in step with the page: its page object, or PdfNull when
				// cleared.
				if (this.destinationPage != value)
				{					
					this.destinationPage = value;
					if (this.destinationPage == null)
						this.GetDestinationArray()[0] = new PdfNull();
					else 
						this.GetDestinationArray()[0] = this.destinationPage.GetPageObject();
				}
			}
		}
		/// <summary>
		/// Gets or sets the destination page number
		/// </summary>
		public int PageNumber
		{
			get
			{
				// -1 when element 0 is not a number, i.e. when the target is a page object or
				// null.
				int result = -1;
				PdfNumber numb = this.GetDestinationArray()[0] as PdfNumber;
				if (numb != null)
					result = (int)numb.Value;
				return result;
			}
			set
			{
				// Page is cleared so it cannot disagree with the number now held in element 0.
				this.destinationPage = null;
				this.GetDestinationArray()[0] = new PdfNumber((double)value);
			}
		}
		#endregion
	}
}

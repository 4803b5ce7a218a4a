using System;
namespace PdfRendering2
{
	/// <summary>
	/// Carries the page number, error code and message for a page that failed to render. Cancel
	/// starts false and has no setter here.
	/// </summary>
	internal class PageRenderingEventArgs : EventArgs
	{
		//private members
		private bool cancel;
		private int pageNumber;
		/// <summary>
		/// Error code for the page given by pageNumber.
		/// </summary>
		private  df.ErrorCode pageRenderingError;	// The error occured in Page Rendering for the PageNumber.
		private string errorMessage;				// Message about the specific page

		public PageRenderingEventArgs(int pageNo, df.ErrorCode j, string message)
		{
			this.pageNumber = pageNo;
			this.pageRenderingError = j;
			this.cancel = false;
			this.errorMessage = message;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool get_Cancel()
		{
			return this.cancel;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int get_PageNumber()
		{
			return this.pageNumber;
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal void set_PageNumber(int value)
		{
			this.pageNumber = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public df.ErrorCode get_PageRenderingError()
		{
			return this.pageRenderingError;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string get_ErrorMessage()
		{
			return this.errorMessage;
		}
	}
}

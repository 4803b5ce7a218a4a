/*
 * Carries one page's rendering failure to event handlers: the page number, a Scales.ErrorCode and
 * a message, all fixed by the constructor.
 */
using System;
namespace ViewerRendering
{
	internal class PageRenderingEventArgs : EventArgs
	{
		//private members
		private bool cancel;
		private int pageNumber;
		private  Scales.ErrorCode pageRenderingError;	// The error occured in Page Rendering for the PageNumber.
		private string errorMessage;				// Message about the specific page

		/// <summary>
		/// The value passed as j becomes PageRenderingError.
		/// </summary>
		public PageRenderingEventArgs(int pageNo, Scales.ErrorCode j, string message)
		{
			this.pageNumber = pageNo;
			this.pageRenderingError = j;
			this.cancel = false;
			this.errorMessage = message;
		}

		public bool Cancel
		{
			get
			{
				return this.cancel;
			}
		}

		public int PageNumber
		{
			get
			{
				return this.pageNumber;
			}
			// PageNumber is the only member with a setter; the error code and message stay as
			// constructed.
			set
			{
				this.pageNumber = value;
			}
		}

		public Scales.ErrorCode PageRenderingError
		{
			get
			{
				return this.pageRenderingError;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return this.errorMessage;
			}
		}
	}
}

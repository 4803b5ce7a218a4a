/*
 * Implements a go-to action inside the current document. /D is either an explicit destination
 * array, cached as Destination, or a string name, cached as DestinationName. Execution rereads /D
 * from the dictionary each time and resolves a name through the catalog's name tree. It then
 * scrolls, zooms or sets the page of the page view according to the array's fit type.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfNavigation;
using GARSALIX.Components.PDFView4NET;
using System;
using System.Collections.Generic;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFGoToAction : PDFAction
	{
		private string destinationName;
		private PDFPageDestination destination;
		public string DestinationName
		{
			get
			{
				return this.destinationName;
			}
			internal set
			{
				this.destinationName = value;
			}
		}
		public PDFPageDestination Destination
		{
			get
			{
				return this.destination;
			}
			// Setting a new value writes its destination array to /D, and setting null removes /D,
			// so the dictionary and the cached field stay in step.
			set
			{
				if (this.destination != value)
				{
					this.destination = value;
					if (this.destination == null)
					{
						base.ActionDictionary.Remove("/D");
						return;
					}
					base.ActionDictionary["/D"] = this.destination.GetDestinationArray();
				}
			}
		}
		public PDFGoToAction()
		{
			base.ActionDictionary["/S"] = new PdfName("/GoTo");
			this.actionType = PDFActionType.GoTo;
		}
		internal PDFGoToAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.GoTo;
			PdfArray destinationArray = dict["/D"] as PdfArray;
			if (destinationArray != null)
			{
				this.destination = new PDFPageDestination(destinationArray);
				return;
			}
			PdfString name = dict["/D"] as PdfString;
			if (name != null)
			{
				this.destinationName = name.Value;
			}
		}
		protected override void ExecuteAction(PDFDocument document, PDFPageView pageView)
		{
			PdfObject destination = base.ActionDictionary["/D"];
			if (destination != null)
			{
				this.GoToDestination(destination, document, pageView);
			}
		}
		private void GoToDestination(PdfObject destination, PDFDocument document, PDFPageView pageView)
		{
			PdfArray array = destination as PdfArray;
			if (array != null)
			{
				this.GoToExplicitDestination(array, document, pageView);
				return;
			}
			PdfString name = destination as PdfString;
			if (name != null)
			{
				this.GoToNamedDestination(name, document, pageView);
			}
		}
		private void GoToExplicitDestination(PdfArray array, PDFDocument document, PDFPageView pageView)
		{
			int pageIndex = -1;
			// The first element is either a page object, whose position in the catalog's page list
			// gives the index, or a number taken directly as the index. Anything else leaves -1,
			// and then nothing happens.
			PdfStreamObject pageReference = array[0] as PdfStreamObject;
			double left;
			if (pageReference != null)
			{
				pageIndex = document.GetCatalog().Pages.IndexOf(pageReference);
			}
			else
			{
				PdfNumber pageNumber = array[0] as PdfNumber;
				if (pageNumber != null)
				{
					pageIndex = (int)pageNumber.Value;
				}
			}
			if (pageIndex != -1 && pageIndex < document.PageCount && pageView != null)
			{
				string fitType = array[1].ToString();
				// Each fit type is handled only when it has enough operands: /XYZ needs four
				// elements, /FitH and /FitBH three, and /FitR six. Any other type, or a too-short
				// array, only sets the page number.
				if (fitType == "/XYZ" && array.Length > 3 || ((fitType == "/FitH" || fitType == "/FitBH") && array.Length > 2 || fitType == "/FitR" && array.Length > 5))
				{
					if (fitType == "/XYZ")
					{
						PdfNumber leftNumber = array[2] as PdfNumber;
						left = ((leftNumber != null) ? ((double)((float)leftNumber.Value)) : 0.0);
						PdfNumber topNumber = array[3] as PdfNumber;
						// A missing or non-number operand falls back to 0 for left and 792 for
						// top. For [page /XYZ 100 null 0] the view gets left 100 and top 792.
						double top = (topNumber != null) ? ((double)((float)topNumber.Value)) : 792.0;
						pageView.EnsurePageVisible(pageIndex, new PDFPoint(left, top));
					}
					if (fitType == "/FitH" || fitType == "/FitBH")
					{
						PdfNumber fitTop = array[2] as PdfNumber;
						pageView.EnsurePageVisible(pageIndex, new PDFPoint(0.0, fitTop.Value));
					}
					if (!(fitType == "/FitR"))
					{
						return;
					}
					double x = (array[2] as PdfNumber).Value;
					double y = (array[3] as PdfNumber).Value;
					double width = (array[4] as PdfNumber).Value;
					double height = (array[5] as PdfNumber).Value;
					PDFRectangle rectangle = new PDFRectangle(x, y, width, height);
					pageView.ZoomToPDFRectangle(pageIndex, rectangle);
					return;
				}
				else
				{
					pageView.PageNumber = pageIndex;
				}
			}
		}
		private void GoToNamedDestination(PdfString name, PDFDocument document, PDFPageView pageView)
		{
			string value = name.Value;
			PdfArray destinationArray = PdfNameTreeReader.FindDestinationObject(document.GetCatalog().Root, value);
			if (destinationArray != null)
			{
				this.GoToExplicitDestination(destinationArray, document, pageView);
			}
		}
	}
}

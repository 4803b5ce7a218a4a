/*
 * Implements a go-to action aimed at another file. /F names the file, either plainly or through a
 * file specification dictionary. /D holds an explicit array, a string name or a name object.
 * Execution rereads /D and resolves string names in the current document's name tree. For an
 * explicit destination, it switches the document's FilePath when the file exists, then sets a
 * clamped page number.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfNavigation;
using GARSALIX.Components.PDFView4NET;
using System;
using System.Collections.Generic;
using System.IO;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFRemoteGoToAction : PDFAction
	{
		private string destinationName;
		private PDFRemotePageDestination destination;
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

		public PDFRemotePageDestination Destination
		{
			get
			{
				return this.destination;
			}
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
		public string FileName
		{
			get
			{
				string text = "";
				PdfDictionary dictionary = base.ActionDictionary.GetSubDictionary("/F", null);
				if (dictionary != null)
				{
					text = dictionary.GetObjectText("/F", "");
				}
				else
				{
					text = base.ActionDictionary.GetObjectText("/F", "");
				}
				return text;
			}
			set
			{
				// Unlike the launch action, only the file specification dictionary is written; no
				// /Win entry is created.
				PdfDictionary dictionary = base.ActionDictionary.GetSubDictionary("/F", null);
				if (dictionary == null)
				{
					dictionary = new PdfDictionary();
					dictionary.SetName("/Type", "/Filespec");
					base.ActionDictionary["/F"] = dictionary;
				}
				dictionary.SetString("/F", value);
			}
		}
		public PDFRemoteGoToAction()
		{
			base.ActionDictionary["/S"] = new PdfName("/GoToR");
			this.actionType = PDFActionType.RemoteGoTo;
		}
		internal PDFRemoteGoToAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.RemoteGoTo;
			PdfArray destinationArray = dict["/D"] as PdfArray;
			if (destinationArray != null)
			{
				this.destination = new PDFRemotePageDestination(destinationArray);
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
				return;
			}
			PdfName destinationName = destination as PdfName;
			if (destinationName != null)
			{
				this.GoToNameObjectDestination(destinationName, document, pageView);
			}
		}
		private void GoToExplicitDestination(PdfArray array, PDFDocument document, PDFPageView pageView)
		{
			// Only a numeric first element is used. Any other value leaves the page at 0, and the
			// fit type and its operands are ignored.
			int pageIndex = 0;
			PdfNumber pageNumber = array[0] as PdfNumber;
			if (pageNumber != null)
			{
				pageIndex = (int)pageNumber.Value;
			}
			// File.Exists resolves a relative name against the process's current directory. A name
			// that is not found leaves FilePath unchanged, and the page is then set on the current
			// document.
			if (File.Exists(this.FileName))
			{
				document.FilePath = this.FileName;
			}
			// Clamping happens after the FilePath step, so PageCount is read after the path may
			// have changed. Index 7 with a PageCount of 5 becomes 4, and -2 becomes 0.
			if (pageIndex < 0)
			{
				pageIndex = 0;
			}
			if (pageIndex >= document.PageCount)
			{
				pageIndex = document.PageCount - 1;
			}
			pageView.PageNumber = pageIndex;
		}
		private void GoToNamedDestination(PdfString name, PDFDocument document, PDFPageView pageView)
		{
			string value = name.Value;
			// The name is looked up in the current document's catalog, before
			// GoToExplicitDestination can change FilePath.
			PdfArray destinationArray = PdfNameTreeReader.FindDestinationObject(document.GetCatalog().Root, value);
			if (destinationArray != null)
			{
				this.GoToExplicitDestination(destinationArray, document, pageView);
			}
		}
		private void GoToNameObjectDestination(PdfName name, PDFDocument document, PDFPageView pageView)
		{
		}
	}
}

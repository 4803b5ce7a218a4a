/*
 * Maps a named action's /N entry to the NamedAction enum. When executed, the action turns that
 * value into the matching page-view navigation call.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using System;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFNamedAction : PDFAction
	{
		public NamedAction NamedAction
		{
			get
			{
				NamedAction result = NamedAction.NextPage;
				// The leading slash is cut before a case-insensitive Enum.Parse, so "/LastPage"
				// becomes LastPage. A missing /N gives NextPage, and a name outside the enum makes
				// Enum.Parse throw.
				string text = base.ActionDictionary.GetObjectText("/N", "");
				if (text.Length > 0)
				{
					text = text.Substring(1);
					result = (NamedAction)Enum.Parse(typeof(NamedAction), text, true);
				}
				return result;
			}
			set
			{
				base.ActionDictionary.SetName("/N", "/" + value.ToString());
			}
		}
		public PDFNamedAction()
		{
			base.ActionDictionary["/S"] = new PdfName("/Named");
			this.actionType = PDFActionType.Named;
			this.NamedAction = NamedAction.NextPage;
		}
		internal PDFNamedAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.Named;
		}
		protected override void ExecuteAction(PDFDocument document, PDFPageView pageView)
		{
			// Enum values other than these four cause no navigation.
			switch (this.NamedAction)
			{
			case NamedAction.FirstPage:
				pageView.GoToFirstPage();
				break;
			case NamedAction.LastPage:
				pageView.GoToLastPage();
				break;
			case NamedAction.PrevPage:
				pageView.GoToPrevPage();
				break;
			case NamedAction.NextPage:
				pageView.GoToNextPage();
				break;
			}
		}
	}
}

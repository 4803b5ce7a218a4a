using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using System;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFLaunchAction : PDFAction
	{
		public string FileName
		{
			get
			{
				string text = "";
				PdfDictionary dictionary = base.get_ActionDictionary().GetSubDictionary("/F", null);
				if (dictionary != null)
				{
					text = dictionary.GetObjectText("/F", "");
				}
				else
				{
					text = base.get_ActionDictionary().GetObjectText("/F", "");
				}
				return text;
			}
			set
			{
				PdfDictionary dictionary = base.get_ActionDictionary().GetSubDictionary("/F", null);
				if (dictionary == null)
				{
					dictionary = new PdfDictionary();
					dictionary.SetName("/Type", "/Filespec");
					base.get_ActionDictionary().SetDictionaryValue("/F", dictionary);
				}
				dictionary.SetString("/F", value);
				PdfDictionary winDictionary = base.get_ActionDictionary().GetSubDictionary("/Win", null);
				if (winDictionary == null)
				{
					winDictionary = new PdfDictionary();
					base.get_ActionDictionary().SetDictionaryValue("/Win", winDictionary);
				}
				winDictionary.SetString("/F", value);
			}
		}
		public string Parameters
		{
			get
			{
				string text = "";
				PdfDictionary dictionary = base.get_ActionDictionary().GetSubDictionary("/Win", null);
				if (dictionary != null)
				{
					text = dictionary.GetObjectText("/P", "");
				}
				return text;
			}
			set
			{
				PdfDictionary dictionary = base.get_ActionDictionary().GetSubDictionary("/Win", null);
				if (dictionary == null)
				{
					dictionary = new PdfDictionary();
					base.get_ActionDictionary().SetDictionaryValue("/Win", dictionary);
				}
				dictionary.SetString("/P", value);
			}
		}
		public bool NewWindow
		{
			get
			{
				return base.get_ActionDictionary().GetBool("/NewWindow", false);
			}
			set
			{
				base.get_ActionDictionary().SetBool("/NewWindow", value);
			}
		}
		public PDFLaunchAction()
		{
			base.get_ActionDictionary().SetName("/S", "/Launch");
			this.actionType = PDFActionType.Launch;
		}
		internal PDFLaunchAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.Launch;
		}
	}
}

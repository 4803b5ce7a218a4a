/*
 * Reads and writes a launch action's target file, its Windows parameters and its new-window flag
 * directly in the action dictionary.
 */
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
				// /F may be a file specification dictionary, whose own /F holds the name, or a
				// plain string; both forms are read.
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
				// When /F is not a dictionary, a new /Filespec dictionary replaces it. The name is
				// also written to the /Win dictionary's /F, so both places hold the same value
				// after every set.
				PdfDictionary dictionary = base.ActionDictionary.GetSubDictionary("/F", null);
				if (dictionary == null)
				{
					dictionary = new PdfDictionary();
					dictionary.SetName("/Type", "/Filespec");
					base.ActionDictionary.SetDictionaryValue("/F", dictionary);
				}
				dictionary.SetString("/F", value);
				PdfDictionary winDictionary = base.ActionDictionary.GetSubDictionary("/Win", null);
				if (winDictionary == null)
				{
					winDictionary = new PdfDictionary();
					base.ActionDictionary.SetDictionaryValue("/Win", winDictionary);
				}
				winDictionary.SetString("/F", value);
			}
		}
		public string Parameters
		{
			get
			{
				string text = "";
				// Parameters live only under /Win /P, so without a /Win dictionary the result is
				// empty.
				PdfDictionary dictionary = base.ActionDictionary.GetSubDictionary("/Win", null);
				if (dictionary != null)
				{
					text = dictionary.GetObjectText("/P", "");
				}
				return text;
			}
			set
			{
				PdfDictionary dictionary = base.ActionDictionary.GetSubDictionary("/Win", null);
				if (dictionary == null)
				{
					dictionary = new PdfDictionary();
					base.ActionDictionary.SetDictionaryValue("/Win", dictionary);
				}
				dictionary.SetString("/P", value);
			}
		}
		public bool NewWindow
		{
			get
			{
				// An absent /NewWindow reads as false.
				return base.ActionDictionary.GetBool("/NewWindow", false);
			}
			set
			{
				base.ActionDictionary.SetBool("/NewWindow", value);
			}
		}
		public PDFLaunchAction()
		{
			base.ActionDictionary.SetName("/S", "/Launch");
			this.actionType = PDFActionType.Launch;
		}
		internal PDFLaunchAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.Launch;
		}
	}
}

/*
 * Wraps one PDF action dictionary and turns it into the matching action subclass.
 * CreateFromDictionary picks the class from the /S entry. Each constructor then builds the Actions
 * collection from the /Next entry, which in turn calls CreateFromDictionary for every linked
 * action. Subclasses set actionType and override ExecuteAction. Execute runs this action first and
 * then the ExecuteAction of each entry in Actions, in collection order.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFAction : IRawPDFData
	{
		private PdfDictionary actionDictionary;
		private PDFActionCollection actions;
		/// <summary>
		/// Stays Unknown unless a subclass constructor overwrites it after the base constructor has
		/// run.
		/// </summary>
		protected PDFActionType actionType;
		internal PdfDictionary ActionDictionary
		{
			get
			{
				return this.actionDictionary;
			}
		}
		public PDFActionCollection Actions
		{
			get
			{
				return this.actions;
			}
		}
		public PDFActionType Type
		{
			get
			{
				return this.actionType;
			}
		}
		protected PDFAction()
		{
			this.actionType = PDFActionType.Unknown;
			this.actionDictionary = new PdfDictionary();
			this.actions = new PDFActionCollection(this);
		}
		/// <summary>
		/// /Next must be an array before the collection is built, because PDFActionCollection only
		/// reads an array. When it is not an array, it is replaced in the dictionary by an array
		/// holding the /Next stream object if there is one, otherwise by an empty array.
		/// </summary>
		internal PDFAction(PdfDictionary dict)
		{
			this.actionType = PDFActionType.Unknown;
			this.actionDictionary = dict;
			PdfArray array = dict.GetArray("/Next", null);
			if (array == null)
			{
				array = new PdfArray();
				PdfStreamObject iref = dict.GetStreamObject("/Next", null);
				if (iref != null)
				{
					array.Add(iref);
				}
				dict.SetArray("/Next", array);
			}
			this.actions = new PDFActionCollection(this);
		}
		/// <summary>
		/// /S is matched without regard to case. A missing /S gives the empty string and, like any
		/// other unmatched value, yields a plain PDFAction of type Unknown.
		/// </summary>
		internal static PDFAction CreateFromDictionary(PdfDictionary dict)
		{
			PDFAction result = null;
			string text = dict.GetObjectText("/S", "");
			if (string.Compare(text, "/GoTo", StringComparison.OrdinalIgnoreCase) == 0)
			{
				result = new PDFGoToAction(dict);
			}
			else
			{
				if (string.Compare(text, "/GoToR", StringComparison.OrdinalIgnoreCase) == 0)
				{
					result = new PDFRemoteGoToAction(dict);
				}
				else
				{
					if (string.Compare(text, "/URI", StringComparison.OrdinalIgnoreCase) == 0)
					{
						result = new PDFUriAction(dict);
					}
					else
					{
						if (string.Compare(text, "/Launch", StringComparison.OrdinalIgnoreCase) == 0)
						{
							result = new PDFLaunchAction(dict);
						}
						else
						{
							if (string.Compare(text, "/ResetForm", StringComparison.OrdinalIgnoreCase) == 0)
							{
								result = new PDFResetFormAction(dict);
							}
							else
							{
								if (string.Compare(text, "/SubmitForm", StringComparison.OrdinalIgnoreCase) == 0)
								{
									result = new PDFSubmitFormAction(dict);
								}
								else
								{
									if (string.Compare(text, "/JavaScript", StringComparison.OrdinalIgnoreCase) == 0)
									{
										result = new PDFJavaScriptAction(dict);
									}
									else
									{
										if (string.Compare(text, "/Hide", StringComparison.OrdinalIgnoreCase) == 0)
										{
											result = new PDFHideAction(dict);
										}
										else
										{
											if (string.Compare(text, "/Named", StringComparison.OrdinalIgnoreCase) == 0)
											{
												result = new PDFNamedAction(dict);
											}
											else
											{
												result = new PDFAction(dict);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only the direct entries of Actions are run, through ExecuteAction rather than Execute,
		/// so their own /Next chains are not followed from here.
		/// </summary>
		internal void Execute(PDFDocument document, PDFPageView pageView)
		{
			this.ExecuteAction(document, pageView);
			for (int i = 0; i < this.actions.Count; i++)
			{
				this.actions[i].ExecuteAction(document, pageView);
			}
		}
		protected virtual void ExecuteAction(PDFDocument document, PDFPageView pageView)
		{
		}
		/// <summary>
		/// Returns null, not an empty string, when the key is absent.
		/// </summary>
		public string GetRawValue(string key)
		{
			return this.actionDictionary.GetObjectText(key, null);
		}
	}
}

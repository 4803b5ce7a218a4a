/*
 * Exposes a hide action's /T target field name, which reads as empty when absent, and its /H flag,
 * which reads as true when the entry is missing. Both setters write straight into the action
 * dictionary.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFHideAction : PDFAction
	{
		public string FieldName
		{
			get
			{
				return base.ActionDictionary.GetObjectText("/T", "");
			}
			set
			{
				base.ActionDictionary.SetString("/T", value);
			}
		}
		public bool Hide
		{
			get
			{
				return base.ActionDictionary.GetBool("/H", true);
			}
			set
			{
				base.ActionDictionary.SetBool("/H", value);
			}
		}
		public PDFHideAction()
		{
			base.ActionDictionary["/S"] = new PdfName("/Hide");
			this.actionType = PDFActionType.Hide;
		}
		internal PDFHideAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.Hide;
		}
	}
}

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
				return base.get_ActionDictionary().GetObjectText("/T", "");
			}
			set
			{
				base.get_ActionDictionary().SetString("/T", value);
			}
		}
		public bool Hide
		{
			get
			{
				return base.get_ActionDictionary().GetBool("/H", true);
			}
			set
			{
				base.get_ActionDictionary().SetBool("/H", value);
			}
		}
		public PDFHideAction()
		{
			base.get_ActionDictionary()["/S"] = new PdfName("/Hide");
			this.actionType = PDFActionType.Hide;
		}
		internal PDFHideAction(PdfDictionary dict): base(dict)
		{
			this.actionType = PDFActionType.Hide;
		}
	}
}

/*
 * Typed list item collection, owned by the choice list field passed in.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public class XFAListItemCollection : PDFCollection<XFAListItem, XFAChoiceListField>
	{
		internal XFAListItemCollection(XFAChoiceListField parent)
			: 
			base(parent)
		{
		}
	}
}

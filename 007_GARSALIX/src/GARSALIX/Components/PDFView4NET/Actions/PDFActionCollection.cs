/*
 * Holds the actions chained from one parent action's /Next array. The constructor walks the array
 * and resolves each entry to a dictionary, either directly or through a stream object. It then
 * turns each dictionary into an action with PDFAction.CreateFromDictionary.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFActionCollection : PDFCollection<PDFAction, PDFAction>
	{
		internal PDFActionCollection(PDFAction parent): base(parent)
		{
			PdfArray array = parent.ActionDictionary.GetArray("/Next", null);
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PdfDictionary iref = array.GetItem(i) as PdfDictionary;
					if (iref == null)
					{
						PdfStreamObject streamRef = array.GetItem(i) as PdfStreamObject;
						if (streamRef != null)
						{
							iref = streamRef.GetDictionary();
						}
					}
					if (iref != null)
					{
						PDFAction newItem = PDFAction.CreateFromDictionary(iref);
						base.InsertItem(i, newItem);
					}
				}
			}
		}
		protected override void InsertItem(int index, PDFAction newItem)
		{
			base.InsertItem(index, newItem);
		}
		protected override void SetItem(int index, PDFAction newItem)
		{
			base.SetItem(index, newItem);
		}
		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
		}
		protected override void ClearItems()
		{
			// Nested collections are cleared first. Only the in-memory lists change; the /Next
			// array in the dictionary is left as it is.
			foreach (PDFAction current in base.Items)
			{
				current.Actions.Clear();
			}
			base.ClearItems();
		}
	}
}

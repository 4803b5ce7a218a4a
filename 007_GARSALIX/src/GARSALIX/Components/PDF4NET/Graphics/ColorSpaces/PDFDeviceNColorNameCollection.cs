/*
 * Keeps a list of strings in step with a PDF array of names. The constructor decodes each PDFName
 * entry, without its leading slash, into the list. Each later insert, set, remove or clear is
 * applied to both the list and the array at the same index.
 */
using System;
using System.Collections.ObjectModel;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public class PDFDeviceNColorNameCollection : Collection<System.String>
	{
		private PDFArray namesArray;
		internal PDFDeviceNColorNameCollection(PDFArray rawNames)
		{
			namesArray = rawNames;
			// index counts only PDFName entries, so list positions match array positions only when
			// every array element is a name.
			int index = 0;
			for(int i=0; i<rawNames.Length; i++)
			{
				PDFName name = rawNames.GetItem(i) as PDFName;
				if(name != null)
				{
					string converted = StreamFilters.StreamDecoder.DecodeName(name.Value.Substring(1));
					// base.InsertItem is called directly so that loading does not write each name
					// back into the array a second time.
					base.InsertItem(index, converted);
					index++;
				}
			}
		}

		protected override void InsertItem(int index, System.String newItem)
		{
			base.InsertItem(index, newItem);
			// The new name is written back encoded and prefixed with "/", which reverses the
			// decoding done in the constructor.
			namesArray.Insert(index, new PDFName("/" + StreamFilters.StreamDecoder.EncodeName(newItem)));
		}

		protected override void SetItem(int index, System.String newItem)
		{
			base.SetItem(index, newItem);
			namesArray[index] = new PDFName("/" + StreamFilters.StreamDecoder.EncodeName(newItem));
		}
			
		protected override void RemoveItem(int index)
		{		
			base.RemoveItem(index);
			namesArray.RemoveAt(index);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			namesArray.Clear();
		}
	}
}

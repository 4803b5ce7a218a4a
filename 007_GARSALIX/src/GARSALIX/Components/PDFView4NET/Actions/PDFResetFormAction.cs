/*
 * Keeps a reset-form action's field name list in step with the /Fields array, and maps the low bit
 * of /Flags to ResetFields.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using System;
using System.Collections.Generic;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFResetFormAction : PDFAction
	{
		protected List<string> fields;
		public List<string> Fields
		{
			get
			{
				return this.fields;
			}
			set
			{
				// Null removes /Fields but leaves the cached list untouched. Otherwise the given
				// list is kept by reference and copied into the array as strings, so later edits
				// to the list reach the array only when Fields is set again.
				if (value == null)
				{
					base.ActionDictionary.Remove("/Fields");
					return;
				}
				this.fields = value;
				PdfArray array = base.ActionDictionary.GetArray("/Fields", null);
				if (array == null)
				{
					array = new PdfArray();
					base.ActionDictionary.SetArray("/Fields", array);
				}
				if (array != null)
				{
					array.Clear();
					for (int i = 0; i < this.fields.Count; i++)
					{
						PdfString name = new PdfString(this.fields[i]);
						array.Add(name);
					}
				}
			}
		}
		public bool ResetFields
		{
			get
			{
				int num = base.ActionDictionary.GetInt("/Flags", 0);
				// A clear bit 1 means true: /Flags 3 gives 3 & 1 = 1, which reads as false. The
				// setter writes the whole /Flags value as 0 or 1, dropping any other bits.
				return (num & 1) != 1;
			}
			set
			{
				int num = value ? 0 : 1;
				base.ActionDictionary.SetInt("/Flags", num);
			}
		}
		public PDFResetFormAction()
		{
			base.ActionDictionary.SetName("/S", "/ResetForm");
			this.fields = new List<string>();
		}
		internal PDFResetFormAction(PdfDictionary dict): base(dict)
		{
			this.fields = new List<string>();
			PdfArray array = dict.GetArray("/Fields", null);
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					PdfString fieldName = array.GetItem(i) as PdfString;
					if (fieldName != null)
					{
						this.fields.Add(fieldName.Value);
					}
				}
			}
		}
	}
}

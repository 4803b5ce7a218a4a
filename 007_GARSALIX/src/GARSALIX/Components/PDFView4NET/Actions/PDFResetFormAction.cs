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
				if (value == null)
				{
					base.get_ActionDictionary().Remove("/Fields");
					return;
				}
				this.fields = value;
				PdfArray array = base.get_ActionDictionary().GetArray("/Fields", null);
				if (array != null)
				{
					array.fxc();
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
				int num = base.get_ActionDictionary().GetInt("/Flags", 0);
				return (num & 1) != 1;
			}
			set
			{
				int num = value ? 0 : 1;
				base.get_ActionDictionary().SetInt("/Flags", num);
			}
		}
		public PDFResetFormAction()
		{
			base.get_ActionDictionary().SetName("/S", "/ResetForm");
			this.fields = new List<string>();
		}
		internal PDFResetFormAction(PdfDictionary dict): base(dict)
		{
			this.fields = new List<string>();
			PdfArray array = dict.GetArray("/Fields", null);
			if (array != null)
			{
				for (int i = 0; i < array.get_Length(); i++)
				{
					PdfString fieldName = array.fxl(i) as PdfString;
					if (fieldName != null)
					{
						this.fields.Add(fieldName.get_Value());
					}
				}
			}
		}
	}
}

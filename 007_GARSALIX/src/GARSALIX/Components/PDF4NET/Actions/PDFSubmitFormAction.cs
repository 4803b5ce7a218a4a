using System;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
	/// <summary>
	/// Represents a submit form action in pdf files.
	/// </summary>
	public class PDFSubmitFormAction : PDFAction
	{
		/// <summary>
		/// Creates a new submit form action.
		/// </summary>
		public PDFSubmitFormAction()
		{
			Dictionary.SetName("/S", "/SubmitForm");
			fields = new List<string>();
			SubmitFields = false;
			DataFormat = SubmitDataFormat.FDF;
		}
		
		/// <summary>
		/// Constructs a action using given CosDictionary representing the action
		/// </summary>
		/// <param name="rawAction"></param>
		internal PDFSubmitFormAction(PDFDictionary rawAction)
			: base(rawAction)
		{
			// Only string entries of /Fields are copied; items of any other type are skipped, so
			// this list can be shorter than the stored array.
			fields = new List<string>();
			// get the fields array
			PDFArray farray = rawAction.GetArray("/Fields", null);
			if (farray != null)
			{
				for (int i = 0; i < farray.Length; ++i)
				{
					PDFString pdfField = farray.GetItem(i) as PDFString;
					if (pdfField != null)
            fields.Add(pdfField.Value);
				}
			}
		}

		/**
		 * Gets or sets the URL associated with specified action.
		 */
		public string Url
		{
			get
			{
				string uri = "";
				// /F can hold either a file specification dictionary or plain text; the dictionary
				// form is checked first.
				PDFDictionary urlDict = Dictionary.GetDictionary("/F", null);
				if (urlDict != null)
					uri = urlDict.GetText("/F", "");
				else
					uri = Dictionary.GetText("/F", "");
				return uri;
			}
			set
			{
				PDFDictionary urlDict = Dictionary.GetDictionary("/F", null);
				// The first assignment creates a dictionary marked as a URL file specification;
				// later assignments reuse it and replace only its /F text.
				if (urlDict == null)
				{
					urlDict = new PDFDictionary();
					urlDict.SetName("/FS", "/URL");
					Dictionary.SetDictionary("/F", urlDict);
				}
				urlDict.SetText("/F", value);
			}
		}
		/// <summary>
		/// Gets or sets the format of the data which will be submitted.
		/// </summary>
		public SubmitDataFormat DataFormat
		{
			get
			{
				SubmitDataFormat dataFormat = SubmitDataFormat.FDF;
				int flags = Dictionary.GetInt("/Flags", 0);
				// Format bits are tested in priority order 0x100, 0x20, then 4, so a flags value
				// with several set reads as the first match; 0x104, for example, reads as PDF.
				if ((flags & 0x100) == 0x100)
					dataFormat = SubmitDataFormat.PDF;
				else if ((flags & 0x20) == 0x20)
					dataFormat = SubmitDataFormat.XFDF;
				else if ((flags & 4) == 4)
					dataFormat = SubmitDataFormat.HTML;
				else
					dataFormat = SubmitDataFormat.FDF;

				return dataFormat;
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				// Each case clears the other two format bits so only one format bit is left set;
				// FDF is the state with all three clear.
				switch (value)
				{
					case SubmitDataFormat.FDF:
						flags &= ~4;
						flags &= ~0x20;
						flags &= ~0x100;
						break;
					case SubmitDataFormat.HTML:
						flags |= 4;
						flags &= ~0x20;
						flags &= ~0x100;
						break;
					case SubmitDataFormat.PDF:
						flags &= ~4;
						flags &= ~0x20;
						flags |= 0x100;
						break;
					case SubmitDataFormat.XFDF:
						flags &= ~4;
						flags |= 0x20;
						flags &= ~0x100;
						break;
				}

				// Writing back the whole flags integer keeps the bits owned by the other flag
				// properties unchanged.
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		protected List<string> fields;
		/**
		 * Gets or sets the submitted field list.
		 */
		public List<string> Fields
		{
			get
			{
				return fields;
			}
			set
			{
				// Setting null removes the /Fields entry but leaves the previous list in fields,
				// so the getter still returns the old list.
				if (value == null)
				{
					Dictionary.RemoveItem("/Fields");
					return;
				}
				fields = value;
				PDFArray farray = Dictionary.GetArray("/Fields", null);
				// The stored array is refreshed when /Fields already exists; otherwise a new
				// /Fields entry is created.
				if (farray == null)
				{
					farray = new PDFArray();
					Dictionary.SetArray("/Fields", farray);
				}
				if (farray != null)
				{
					farray.Clear();
					for (int i = 0; i < fields.Count; ++i)
					{
						PDFString pdfField = new PDFString(fields[i]);
						farray.Add(pdfField);
					}
				}
			}
		}

		/**
		 * Gets or sets the flags indicates how the fields in the interactive form are to be processed when this action is invoked.
		 */
		public bool SubmitFields
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				// Bit 1 is stored inverted: a set bit means false here, and an absent /Flags entry
				// (0) reads as true.
				return ((flags & 1) != 1);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if (value)
					flags &= 0xFFFE;
				else
					flags |= 1;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags indicates if field names are to be submitted with no value.
		 */
		public bool IncludeNoValueFields
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 2) == 2);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 2;
				else
					flags &= ~2;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags wheter submit the data using HTP GET method when this action is invoked.
		 */
		public bool UseHttpGet
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 8) == 8);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 8;
				else
					flags &= ~8;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags indicates if the coordinates of the mouse click that caused form submission are to be submitted as part of the data.
		 */
		public bool SubmitCoordinates
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x10) == 0x10);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x10;
				else
					flags &= ~0x10;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags to indicate whether the data is to be in incremental update format.
		 */
		public bool IncludeAppendSaves
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x040) == 0x040);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x040;
				else
					flags &= ~0x040;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags to indicate whether to include annotations in the export data.
		 */
		public bool IncludeAnnotations
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x080) == 0x080);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x080;
				else
					flags &= ~0x080;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags to indicate whether to transmit PDF values using the canonical format, complies the ASN.1 notation for date strings
		 */
		public bool UseCanonicalDateTimeFormat
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x200) == 0x200);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x200;
				else
					flags &= ~0x200;
				Dictionary.SetInteger("/Flags", flags);
			}
		}

		/**
		 * Gets or sets the flags to indicate wheter to exclude from the export data all annotations whose Subtype values are neither Link nor Widget.
		 */
		public bool ExcludeNonUserAnnotations
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x400) == 0x400);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x400;
				else
					flags &= ~0x400;
				Dictionary.SetInteger("/Flags", flags);
			}
		}
		/**
		 * Gets or sets the flags to indicate whether the form is embedded in the submitted data.
		 */
		public bool EmbedForm
		{
			get
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				return ((flags & 0x2000) == 0x2000);
			}
			set
			{
				int flags = Dictionary.GetInt("/Flags", 0);
				if(value)
					flags |= 0x2000;
				else
					flags &= ~0x2000;
				Dictionary.SetInteger("/Flags", flags);
			}
		}
	}
}

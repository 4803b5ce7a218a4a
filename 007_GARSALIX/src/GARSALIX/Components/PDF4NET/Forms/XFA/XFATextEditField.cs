/*
 * Holds a text field value as a string or null, and stores it only when the field is writable.
 * Writes update the XML node and then synchronize the AcroForm field. GetFormattedValue applies
 * the mask found between braces in the picture clause: each placeholder character takes the next
 * character of the canonical text, and any other mask character is copied as it is. Multiline and
 * MaxLen are public read-only and can be set only through the internal underscore properties.
 */
using System;
using System.Text;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>The XFA text edit field.</summary>
	public class XFATextEditField : XFAField
	{
		private bool forceTopCaptionAlign;

		protected bool multiline;
		protected int maxLen;

		internal XFATextEditField()
		{
			valueType = XFAContentType.Text;
			forceTopCaptionAlign = true;
		}
		
		//GETSET PROPERTIES

		/// <summary>Gets or sets the field text.</summary>
		public string Text
		{
			get
			{
				if (internalValue == null)
					return null;
				return internalValue.ToString();
			}

			set
			{
				SetInternalValue(value);
			}
		}

		internal bool ForceTopAlign
		{
			get
			{
				return forceTopCaptionAlign;
			}
			set
			{
				forceTopCaptionAlign = value;
			}
		}
		
		/// <summary>Gets a value indicating whether the field accepts multiple lines of text.</summary>
		public bool Multiline
		{
			get
			{
				return multiline;
			}
		}

		internal bool _Multiline
		{
			set
			{
				multiline = value;
			}
		}

		/// <summary>Gets the maximum length of the text in the field.</summary>
		public int MaxLen
		{
			get
			{
				return maxLen;
			}
		}

		internal int _MaxLen
		{
			set
			{
				// Negative lengths are clamped, so -5 becomes 0.
				maxLen = value < 0 ? 0 : value;
			}
		}

		//EXTENDED METHODS

		protected internal override string GetFormattedValue()
		{			
			// A picture such as "text{999-99-9999}" gives the mask "999-99-9999", and with no mask
			// the canonical text is returned unchanged.
			string formatString = GetFormatString(picture);
			string text = GetCanonicalValue();

			if (formatString.Length > 0)
			{
				StringBuilder sb = new StringBuilder();
				int k = 0;
				for (int i = 0; i < formatString.Length; i++)
				{
					// Output stops once the text runs out, so the text "12" with the mask "999-99"
					// gives "12" and the trailing literal is not added.
					if (k >= text.Length)
					{
						break;
					}
					// A, X, O, 0 and 9 each take one character. So "123456789" with "999-99-9999"
					// gives "123-45-6789", and any text beyond the last placeholder is dropped.
					if (formatString[i] == 'A' || formatString[i] == 'X' || formatString[i] == 'O' || formatString[i] == '0' || formatString[i] == '9')
					{
						sb.Append(text[k]);
						k++;
					}
					else
						sb.Append(formatString[i]);
				}
				text = sb.ToString();
			}
			return text;
		}

		//NON GETSET METHODS

		private string GetFormatString(string mask)
		{
			if (mask != null)
			{
				// Without "{", the whole picture is the mask; with "{" but no "}", everything
				// after "{" is used.
				int i = mask.IndexOf("{");
				if (i != -1)
				{
					mask = mask.Substring(i+1);
					i = mask.IndexOf("}");
					if (i != -1)
						mask = mask.Substring(0, i);
				}
			}
			else
				mask = "";

			return mask;
		}

		protected override void SetInternalValue(object internalValue)
		{
			if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
				return;
			if (internalValue is string || internalValue == null)
			{
				// The value is stored before the XML node and the AcroForm field are updated,
				// because both read the new value.
				this.internalValue = internalValue;
				UpdateXmlNode();
				SynchronizeAcroFormField();
				return;
			}

			throw new ArgumentException("The field accepts only string values.", "Value");
		}
	}
}

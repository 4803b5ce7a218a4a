/*
 * Holds a PDF boolean, written and shown as the keyword true or false. Clone and GetSelf make new
 * instances with the same value.
 */
using GARSALIX.Components.PDF4NET.Security;
using System.Collections.Generic;
using Cloning;
using PdfWriting;

namespace GARSALIX.Components.PDF4NET.Cos
{
	public class PDFBoolean : PDFObject
	{
		bool _value;

		public PDFBoolean()
		{
		}

		public PDFBoolean(bool value)
		{
			_value = value;
		}

		public bool Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public override string ToString()
		{
			if (_value)
			{
				return "true";
			}
			else
			{
				return "false";
			}
		}

		/// <summary>
		/// 4 and 5 are the lengths of true and false, the text that SaveObject writes.
		/// </summary>
		internal override long CountObjects(Dictionary<PDFObject, bool> countedObjects)
		{
			if (_value)
				return 4;
			else
				return 5;
		}
	
		internal override void SaveObject(PdfSaveSession saveSession, PDFSecurityManager sm, long objectId)
		{
			WriteValueToStream(saveSession.DestinationStream, ToString());
		}

		/// <summary>
		/// The cloning cache is not used; each clone is a new instance.
		/// </summary>
		internal override PDFObject Clone(ObjectDictionary cloningCache)
		{
			PDFBoolean clonedObject = new PDFBoolean();
			clonedObject.Value = this.Value;
			return clonedObject;
		}

		protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
		{
			PDFBoolean b = objectToMatch as PDFBoolean;
			if (b == null)
			{
				return false;
			}

			return b.Value == Value;
		}


		internal override PDFObject GetSelf()
		{
			return new PDFBoolean(_value);
		}		
	}
}

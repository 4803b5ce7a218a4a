using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using GARSALIX.Components.PDF4NET.Forms;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>
	/// The DateTimeEditField class is a XFA field that allows the user to
	/// either type in or selected from a list a date/time value.
	/// </summary>
	public class XFADateTimeEditField : XFAField
	{
		internal XFADateTimeEditField()
		{
			valueType = XFAContentType.DateTime;
		}

		/// <summary>
		/// Gets or sets the field's value
		/// </summary>
		public DateTime DateTimeValue
		{
			get
			{
				if (internalValue == null)
				{
					return DateTime.MinValue;
				}
				else
				{
					return (DateTime)internalValue;
				}
			}
			set
			{
				SetInternalValue(value);
			}
		}

		protected override void SetInternalValue(object internalValue)
		{
			if (access == XFAContentAccess.ReadOnly ||
				access == XFAContentAccess.Protected)
			{
				return;
			}
			if (internalValue == null)
			{
				this.internalValue = internalValue;
				return;
			}
			if (internalValue is DateTime)
			{
				DateTime dt = (DateTime)internalValue;
				if (valueType == XFAContentType.Date)
				{
					dt = dt.Date;
				}
				if (valueType == XFAContentType.Time)
				{
					DateTime baseDate = DateTime.MinValue;
					dt = baseDate.Add(dt.TimeOfDay);
				}
				this.internalValue = dt;
				UpdateXmlNode();
				SynchronizeAcroFormField();
			}
			else throw new ArgumentException("The field accepts only datetime values.", "Value");
		}

		protected internal override string GetFormattedValue()
		{
			try
			{
				CultureInfo ci = new CultureInfo(PrevailingLocale); 
				if (internalValue != null)
				{
					if (valueType == XFAContentType.Date)
					{
						DateTime dt = DateTimeValue;
						return dt.ToString(ci.DateTimeFormat.ShortDatePattern);
					}
					if (valueType == XFAContentType.DateTime)
						return DateTimeValue.ToString(ci.DateTimeFormat.SortableDateTimePattern);
					if (valueType == XFAContentType.Time)
						return DateTimeValue.ToString(ci.DateTimeFormat.ShortTimePattern);
				}
				return "";
			}
			catch
			{
				return base.GetFormattedValue();
			}
		}

		protected internal override string GetCanonicalValue()
		{
			if (internalValue != null)
			{
				if (valueType == XFAContentType.Date)
					return DateTimeValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				if (valueType == XFAContentType.DateTime)
					return DateTimeValue.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
				if (valueType == XFAContentType.Time)
					return DateTimeValue.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
			}
			return "";
		}

		protected internal override void SetCanonicalValue(string canonicalValue)
		{
			DateTime dt = DateTime.MinValue;
			if (valueType == XFAContentType.Date)
			{
				dt = XfaAttributeReader.ConvertStringToDate(canonicalValue);
			}
			if (valueType == XFAContentType.Time)
			{
				dt = XfaAttributeReader.ConvertStringToTime(canonicalValue);
			}
			if (valueType == XFAContentType.DateTime)
			{
				dt = XfaAttributeReader.ConvertStringToDateTime(canonicalValue);
			}
			if (dt != DateTime.MinValue)
			{ 
				Value = dt;
			}
			else
			{
				Value = null;
			}
		}
	}

	/// <summary>
	/// The XFAFieldCollection class represents a collection of XFA fields.
	/// </summary>
	public class XFAFieldCollection: IEnumerator, IEnumerable
	{
		/// <summary>
		/// Returns the number of fields in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return innerList.Count;
			}
		}

		/// <summary>
		/// Gets the field with the specified index from the collection.
		/// </summary>
		public XFAField this[int index]
		{
			get
			{
				if( index < 0 || index >= innerList.Count)
					throw new ArgumentOutOfRangeException("index", index, "The field index is out of range.");

				return (XFAField)innerList[index];
			}
		}

		/// <summary>
		/// Gets the XFA field with the specified name.
		/// </summary>
		public XFAField this[string name]
		{
			get
			{
				if (name == null)
					return null;

				int nameIndex = 0, tempIndex = 0;
                int start = name.LastIndexOf('[' );
                int end = name.LastIndexOf(']');
                if (start + 1 < end && start >= 0)
                {
                    string index = name.Substring(start + 1, end - start - 1);
                    try
                    {
                        nameIndex = Int32.Parse(index, NumberStyles.Integer, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // not an existing field
                        return null;
                    }
                    name = name.Substring(0, start);
                }

				for(int i=0; i<Count; i++)
				{
					if (this[i].Name == name)
					{
						if (nameIndex == tempIndex)
							return this[i];
						tempIndex++;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the current object from the collection. 
		/// </summary>
		public Object Current 
		{
			get 
			{ 
				return innerList[currentIndex]; 
			}
		}
		
		/// <summary>
		/// Moves to the next field in the collection. 
		/// </summary>
		/// <returns></returns>
		public bool MoveNext() 
		{
			currentIndex++;
			if (currentIndex >= innerList.Count)
			{
				Reset();
				return false;
			}
			else
				return true;
		}

		/// <summary>
		/// Resets the enumerator to the initial state. 
		/// </summary>
		public void Reset() 
		{ 
			currentIndex = -1;
		}
		
		/// <summary>
		/// Gets an IEnumerator for the collection. 
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		internal XFAFieldCollection()
		{
			innerList = new ArrayList();
			currentIndex = -1;
		}

		internal void Add(XFAField field)
		{
			Insert(innerList.Count, field);
		}

		internal void Insert(int index, XFAField field)
		{
			innerList.Insert(index, field);
		}

		internal void RemoveAt(int index)
		{
			innerList.RemoveAt(index);
		}

		internal void Remove(XFAField field)
		{
			innerList.Remove(field);
		}

		internal void Clear()
		{
			innerList.Clear();
		}

		internal int IndexOf(XFAField field)
		{
			return innerList.IndexOf(field);
		}

		private int currentIndex;
		private ArrayList innerList;
		
	}
}

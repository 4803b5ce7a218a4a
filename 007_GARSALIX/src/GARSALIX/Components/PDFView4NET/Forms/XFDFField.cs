namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// Represents <see cref="XFDFFile"/> form field
	/// </summary>
	public sealed class XFDFField
	{
		private string _name;
		private string _value;
		//child fields
		private XFDFFieldCollection _items;
				
		/// <summary>
		/// Name and value are stored as given, with no trimming or null check.
		/// </summary>
		internal XFDFField(string name, string value)
		{
			_name = name;
			_value = value;
		}

		/// <summary>
		/// Gets the name of the field
		/// </summary>
		public string Name
		{
			get { return _name; }
			internal set { _name = value; }
		}

		/// <summary>
		/// Gets the value of the field
		/// </summary>
		public string Value
		{
			get { return _value; }
			internal set { _value = value; }
		}

		internal XFDFFieldCollection GetChildFields()
		{
			return _items;
		}

		internal void SetChildFields(XFDFFieldCollection value)
		{
			_items = value;
		}

	}
}

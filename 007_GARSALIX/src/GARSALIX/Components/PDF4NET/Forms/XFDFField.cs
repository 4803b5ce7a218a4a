namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Represent a xfdf form field.
	/// </summary>
	public sealed class XFDFField
	{
		private string name;
		private string value;
		private XFDFFieldCollection childFields;

		internal XFDFField(string fieldName,string fieldValue)
		{
			// No checks: the name and the value may be null or empty.
			this.name=fieldName;
			this.value=fieldValue;
		}

		/// <summary>
		/// Gets or sets the field name.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
			internal set
			{
				this.name=value;
			}
		}

		/// <summary>
		/// Gets or sets the field value.
		/// </summary>
		public string Value
		{
			get
			{
				return this.value;
			}
			internal set
			{
				this.value=value;
			}
		}

		/// <summary>
		/// Gets or sets the field childs collection.
		/// </summary>
		internal XFDFFieldCollection ChildFields
		{
			get
			{
				// Null until something assigns a collection; the constructor never creates one.
				return childFields;
			}
			set
			{
				childFields=value;
			}
		}
   }
}

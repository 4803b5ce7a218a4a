using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Text;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a name in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFName : PdfObjectBase, ISerializable
	{
		string _name;

		public PDFName()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name"></param>
		public PDFName(string name)
		{
			_name = name;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFName(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			// Key "Name" must match GetObjectData.
			this.Name = info.GetString("Name");
		}
		#region Properties

		/// <summary>
		/// Gets or sets the name of the name.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		#endregion

		#region Basic object overrides

		/// <overloads>
		/// Overloaded. 
		/// </overloads>
		/// 
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Returns the stored text with nothing added; null when unset.
			return _name;
		}
		#endregion


		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Strings are immutable, so sharing Name keeps the copy independent; objCache is
			// unused.
			PDFName dName=new PDFName();
			dName.Name = this.Name;
			return dName;
		}


		#endregion

		#region serialization support
		/// <summary>
		/// serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("Name",this.Name);
		}
		#endregion
	}
}

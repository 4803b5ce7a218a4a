using System;
using System.Collections;
using System.Runtime.Serialization;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a NULL in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFNull : PdfObjectBase, ISerializable
	{
		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PDFNull()
		{
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFNull(SerializationInfo info, StreamingContext context) 
		{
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
			// Matches the PDF null keyword.
			return "null";
		}

		#endregion


		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Every clone is a new instance; there is nothing to copy.
			return new PDFNull();
		}


		#endregion

		#region serialization support
		/// <summary>
		/// Gets the object data for a serialized object
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Written only to fill the entry; the deserialization constructor reads nothing back.
			info.AddValue("Null",this.ToString());
		}
		#endregion
	}
}

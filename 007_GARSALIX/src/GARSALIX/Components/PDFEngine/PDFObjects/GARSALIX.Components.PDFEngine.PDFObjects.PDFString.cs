using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Text;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a String type in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFString : PdfObjectBase, ISerializable
	{
		private string _value;

		private byte[] _bytes;

		public PDFString()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value"></param>
		public PDFString(string value)
		{
			_value = value;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFString(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			// Only Text round-trips through serialization; Bytes comes back null.
			this.Text = info.GetString("String");
		}
		#region Properties

		/// <summary>
		/// Gets or sets the string.
		/// </summary>
		public string Text
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Gets or sets the raw bytes.
		/// </summary>
		public byte[] Bytes
		{
			get { return _bytes; }
			set { _bytes = value; }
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
			// Returns Text, which is null when only Bytes was set.
			return _value;
		}

		#endregion


		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			PDFString dStr=new PDFString();
			if(Bytes!=null)
			{
				// The bytes are copied, so the clone's array is independent of the original.
				byte[] destRaw=new byte[Bytes.Length];
				Array.Copy(Bytes,destRaw,destRaw.Length);
				dStr.Bytes = destRaw;
			}
			dStr.Text = this.Text;
			return dStr;
		}
		#endregion

		#region serialization support
		/// <summary>
		/// Serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("String",this.Text);
		}
		#endregion
	}
}

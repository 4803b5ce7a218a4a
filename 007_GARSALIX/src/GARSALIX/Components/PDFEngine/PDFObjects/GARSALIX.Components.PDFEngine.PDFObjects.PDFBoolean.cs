using System;
using System.Collections;
using System.Runtime.Serialization;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a boolean value in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFBoolean : PdfObjectBase, ISerializable
	{
		private bool _value;

		public PDFBoolean()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Value">True or false.</param>
		public PDFBoolean(bool Value)
		{
			_value = Value;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFBoolean(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			// Key "Bool" must match GetObjectData.
			this.Value = info.GetBoolean("Bool");
		}

		#region Properties

		/// <summary>
		/// Gets or sets the value of the boolean.
		/// </summary>
		public bool Value
		{
			get { return _value; }
			set { _value = value; }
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
			// Lowercase output matches the PDF boolean keywords.
			if (!_value)
				return "false";
			return "true";
		}
		#endregion


		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Only a value is copied, so the clone shares nothing; objCache is unused.
			PDFBoolean dbol = new PDFBoolean();
			dbol.Value = this.Value;
			return dbol;
		}


		#endregion

		#region Serialization
		/// <summary>
		/// Serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Key must match the deserialization constructor.
			info.AddValue("Bool",this.Value);
		}
		#endregion
	}
}

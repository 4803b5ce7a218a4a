using System;
using System.Collections;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Base type of all objects found in a PDF.
	/// </summary>
	[Serializable]
	internal abstract class PDFObject : ISerializable
	{
		public PDFObject()
		{
		}

		/// <summary>
		/// Frees the resources held by the object.
		/// </summary>
		public virtual void Release()
		{
		}

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public virtual PDFObject Clone(Hashtable objCache)
		{
			// Types without their own Clone throw here, PdfObjectBase included.
			throw new NotImplementedException("Clone method not implemented in child class.");
		}

		public virtual PDFObject CloneWithReferences(bool references)
		{
			// Ignores the flag and passes a null cache to Clone.
			return Clone((Hashtable)null);
		}

		/// <summary>
		/// Serialization support.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}
	}
}

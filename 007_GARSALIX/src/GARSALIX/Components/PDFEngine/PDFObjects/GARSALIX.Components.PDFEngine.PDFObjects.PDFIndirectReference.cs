using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents an indirect reference to a cos object in a PDF file.
	/// </summary>
	[Serializable]
	internal class PDFIndirectReference : PdfObjectBase, ISerializable
	{
		#region private members

		/// <summary>
		/// Holds object number and generation only; nothing here resolves the target.
		/// </summary>
		private int    _objectId;
		
		private int    _generation;
		
		#endregion

		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PDFIndirectReference()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="objectId">The object id.</param>
		/// <param name="generation">The sequence number.</param>
		public PDFIndirectReference(int objectId, int generation)
		{
			_objectId=objectId;
			_generation=generation;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFIndirectReference(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			// Keys "RefObjectId" and "RefSeqNo" must match GetObjectData.
			this.ObjectId = info.GetInt32("RefObjectId");
			this.SequenceNumber = info.GetInt32("RefSeqNo");
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the object id being referenced here.
		/// </summary>
		public int ObjectId
		{
			get { return _objectId; }
			set { _objectId = value; }
		}

		/// <summary>
		/// Gets the seq# being referenced here.
		/// </summary>
		public int SequenceNumber
		{
			// SequenceNumber reads and writes the generation.
			get { return _generation; }
			set { _generation = value; }
		}
		#endregion

		#region Basic object overrides
		/// <overloads>
		/// Overloaded. 
		/// </overloads>
		/// 
		/// <summary>
		/// Returns a string representation of the reference.
		/// </summary>
		public override string ToString()
		{
			// Invariant culture keeps the digits fixed: object 12, generation 0 gives "12 0 R".
			return string.Format(CultureInfo.InvariantCulture,"{0} {1} R", _objectId, _generation);
		}

		#endregion

		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Copies both numbers, so the clone points at the same target object.
			PDFIndirectReference clonedObj = new PDFIndirectReference();
			clonedObj.ObjectId = this.ObjectId;
			clonedObj.SequenceNumber = this.SequenceNumber;
			return clonedObj;
		}
		#endregion
		#region serialization support
		/// <summary>
		/// Serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("RefObjectId",this.ObjectId);
			info.AddValue("RefSeqNo",this.SequenceNumber);
		}
		#endregion
	}
}

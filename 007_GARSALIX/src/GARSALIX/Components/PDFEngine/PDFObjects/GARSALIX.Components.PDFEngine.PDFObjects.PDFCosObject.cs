using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;
using System.Drawing.Imaging;
using System.IO;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a cos object as found in a PDF file.
	/// </summary>
	[Serializable]
	internal class PDFCosObject : PDFObject, ISerializable
	{
		#region private members

		private bool _disposed;

		private PDFDictionary _dictionary;

		private long _index;

		private long _generation;

		private long _offset;
		
		private MemoryStream _rawStream;

		private Metafile _metafile;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor.
		/// </summary>
		public PDFCosObject()
		{
			// Starts with an empty dictionary; Release relies on a dictionary being present.
			_dictionary = new PDFDictionary();
		}
        public PDFCosObject(PDFDictionary Dictionary)
        {
            // Keeps the passed dictionary itself, not a copy.
            _dictionary = Dictionary;
        }

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFCosObject(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			this.Dictionary
				= (PDFDictionary)info.GetValue("Dictionary",typeof(PDFDictionary));
			// Null stream data round-trips as no stream.
			this.StreamData = (byte[])info.GetValue("Stream",typeof(byte[]));
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the dictionary portion of the PDF cos object.
		/// </summary>
		public PDFDictionary Dictionary
		{
			get { return _dictionary;}
            set { _dictionary = value; }
        }

		/// <summary>
		/// Gets or sets the object number for the cosobject.
		/// </summary>
		public long ObjectNumber
		{
			get { return _index; }
			set { _index = value; }
		}


		/// <summary>
		/// Gets the generation for the cosobject.
		/// </summary>
		public long Generation
		{
			get { return _generation; }
			set { _generation = value; }
		}

		/// <summary>
		/// Gets the offset of the cos object.
		/// </summary>
		public long Offset
		{
			get { return _offset; }
		}

		#endregion

        public byte[] StreamData
		{
			get
			{
				if (_rawStream == null)
					return null;
				// Returns a fresh copy each call; edits to it do not reach this object.
				return _rawStream.ToArray();
			}
			set
			{
				if(value != null) 
				{
					// Copies value into a new stream, so later edits to the caller's array do not
					// show here.
					_rawStream = new MemoryStream();
					_rawStream.Write(value, 0, value.Length);
				}
				else
					_rawStream = null;
			}
		}

		#region Basic object overrides

		/// <overloads>
		/// Overloaded. 
		/// </overloads>
		/// 
		/// <summary>
		/// Frees all memory resources associated with this object.
		/// </summary>
		public override void Release()
		{
			// A second call returns at once, so resources are disposed only once.
			if(_disposed)
				return;
			_disposed = true;

			if(_rawStream != null)
			{
				_rawStream.Dispose();
				_rawStream = null;
			}
			// Also empties the dictionary, which the constructor may share with other holders.
			_dictionary.Release();

			if(_metafile != null)
			{
				_metafile.Dispose();
				_metafile = null;
			}
		}

		#endregion

		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			PDFObject cloned=null;
			if(objCache[this]!=null)
				cloned=objCache[this] as PDFObject;
			else
			{
				PDFCosObject cosObj=new PDFCosObject();
				// Registering the copy before cloning the dictionary lets cycles back to this
				// object resolve to the copy instead of recursing; objCache must not be null.
				objCache[this]=cosObj;
				cosObj.Dictionary=this.Dictionary.Clone(objCache) as PDFDictionary;
				cosObj.StreamData=this.StreamData;
				cloned=cosObj;
			}
			return cloned;
		}

		/// <summary>
		/// Returns an indirect reference (if this is directIndex) representing the cosobject otherwise
		/// itself.
		/// </summary>
		/// <param name="directIndex"></param>
		/// <returns></returns>
		public override PDFObject CloneWithReferences(bool directIndex)
		{
			if(directIndex)
			{
				// Object number and generation are cast to int; false returns this same instance,
				// not a copy.
				PDFIndirectReference indRef
					=new PDFIndirectReference((int)_index,(int)_generation);
				return indRef;
			}
			else
				return this;
		}
		#endregion

		#region serialization support
		/// <summary>
		/// Gets the object data for a serialized object
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("Dictionary",this.Dictionary);
			info.AddValue("Stream", this.StreamData);
		}
		#endregion
	}
}

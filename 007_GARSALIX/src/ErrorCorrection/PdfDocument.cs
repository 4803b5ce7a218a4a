using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GARSALIX.Components.PDFEngine.PDFObjects;
using App.CharTables;

namespace ErrorCorrection
{
	/// <summary>
	/// Represents a PDF Catalog.
	/// </summary>
	internal partial class PdfDocument : IDisposable
	{
		#region private members

		Guid _iD;

		BinaryReader _freader;
		
		bool	_fValid;

		bool	_fEncrypted;

		#region	lazy internal parsing.
		
		EventHandler<PasswordRequestEventArgs> _passwordRequest;

		bool _fParsed;		// tells if the document has been parsed and trailers set up yet.
		
		byte[] _header;

		byte[] _inits;

		PDFIndirectReference _indDoc;

		PDFCosObject _docCatalog;

		PDFObject _trailer;
		#endregion

		CipherState _cipherState;
		int _offset;
		long _version;
		#region private members for setting up active catalog

		PDFIndirectReference _ind;

		PDFCosObject _doc;
		#endregion

		Hashtable _objMap = new Hashtable();
		List<PDFCosObject> _cosObjects = new List<PDFCosObject>();
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor used for creating the catalogs.
		/// </summary>
		internal PdfDocument()
		{
			// A new document starts unparsed at offset 0 with its own random Guid.
			_offset = 0;
			_fParsed = false;
			_iD = Guid.NewGuid();
		}

		#endregion

		#region Parsing

		/// <summary>
		/// Parses the bytes of one object, such as the dictionary of an inline image, into the
		/// objects of this model. The viewer engine's parser reads the bytes; its objects are copied.
		/// </summary>
		internal PDFObject ParseObject(byte[] data, long objectNumber, long generation, bool resolve)
		{
			return ToEngineObject(new PdfCore.PdfDocument().ReadObject(data, objectNumber, generation, resolve));
		}

		static PDFObject ToEngineObject(PdfObject source)
		{
			PdfDictionary dictionary = source as PdfDictionary;
			if (dictionary != null)
			{
				PDFDictionary result = new PDFDictionary();
				foreach (string key in dictionary.GetKeys())
					result[key] = ToEngineObject(dictionary[key]);
				return result;
			}
			PdfArray array = source as PdfArray;
			if (array != null)
			{
				PDFArray result = new PDFArray();
				for (int i = 0; i < array.Length; i++)
					result.Add(ToEngineObject(array[i]));
				return result;
			}
			PdfStreamObject stream = source as PdfStreamObject;
			if (stream != null)
			{
				PDFCosObject result = new PDFCosObject((PDFDictionary)ToEngineObject(stream.GetDictionary()));
				result.StreamData = stream.GetRawStream();
				return result;
			}
			if (source is PdfName) return new PDFName(((PdfName)source).Value);
			if (source is PdfNumber) return new PDFNumber(((PdfNumber)source).Value);
			if (source is PdfBoolean) return new PDFBoolean(((PdfBoolean)source).Value);
			PdfString text = source as PdfString;
			if (text != null)
			{
				PDFString result = new PDFString(text.Value);
				result.Bytes = text.GetRawBytes();
				return result;
			}
			PdfIndirectReference reference = source as PdfIndirectReference;
			if (reference != null) return new PDFIndirectReference(reference.GetObjectNumber(), reference.GetGenerationNumber());
			return source == null ? null : new PDFNull();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Closes the reader of the file, when one is open.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (disposing && _freader != null)
			{
				_freader.Close();
				_freader = null;
			}
		}
		#endregion
	}

	internal class ReaderException : ApplicationException
	{
		/// <summary>
		/// Carries only a message; no inner exception is kept.
		/// </summary>
		public ReaderException(string msg) : base(msg) {}
	}
}

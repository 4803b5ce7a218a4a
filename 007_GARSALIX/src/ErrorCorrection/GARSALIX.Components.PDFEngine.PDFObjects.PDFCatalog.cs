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

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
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

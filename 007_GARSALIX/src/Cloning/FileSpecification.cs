using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using Grouping;

namespace Cloning
{
	class FileSpecification
	{
		PDFCosObject _fileSpecificationObject = null;

		/// <summary>
		/// Only the parameterless constructor marks the object as a /Filespec; wrapped objects are
		/// left as given.
		/// </summary>
		internal FileSpecification(): this(new PDFCosObject())
		{
			_fileSpecificationObject.Dictionary.SetName("/Type", "/Filespec");
		}

		internal FileSpecification(PDFCosObject fileSpecificationObject)
		{
			_fileSpecificationObject = fileSpecificationObject;
		}
		CosObjectWrapper _stream;

		internal PDFCosObject FileSpecificationObject
		{
			get { return _fileSpecificationObject; }
		}

		/// <summary>
		/// The file name, written as /F and as the Unicode name /UF.
		/// </summary>
		internal string FileName
		{
			get { return _fileSpecificationObject.Dictionary.GetText("/UF", _fileSpecificationObject.Dictionary.GetText("/F", "")); }
			set
			{
				_fileSpecificationObject.Dictionary.SetText("/F", value);
				_fileSpecificationObject.Dictionary.SetText("/UF", value);
			}
		}

		/// <summary>
		/// The embedded file stream, written as /F of the /EF dictionary; read from there when the
		/// specification was loaded.
		/// </summary>
		internal CosObjectWrapper EmbeddedFile
		{
			get
			{
				if (_stream == null)
				{
					PDFDictionary embeddedFiles = _fileSpecificationObject.Dictionary.GetDictionary("/EF", null);
					PDFCosObject stream = embeddedFiles != null ? embeddedFiles.GetCosObject("/F", null) : null;
					if (stream != null)
						_stream = new CosObjectWrapper(stream);
				}
				return _stream;
			}
			set
			{
				_stream = value;
				PDFDictionary embeddedFiles = new PDFDictionary();
				embeddedFiles.SetCosObject("/F", value.StreamObject);
				_fileSpecificationObject.Dictionary.SetDictionary("/EF", embeddedFiles);
			}
		}

	}
}

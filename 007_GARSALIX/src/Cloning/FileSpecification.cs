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

	}
}

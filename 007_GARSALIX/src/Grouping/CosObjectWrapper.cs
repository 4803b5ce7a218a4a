using GARSALIX.Components.PDF4NET.Cos;

namespace Grouping
{
	/// <summary>
	/// Wraps a newly created COS object.
	/// </summary>
	class CosObjectWrapper
	{
		PDFCosObject _streamObject;

		internal CosObjectWrapper()
		{
			_streamObject = new PDFCosObject();
			_streamObject.Dictionary.SetName("/Type", "/EmbeddedFile");
		}

		internal CosObjectWrapper(PDFCosObject streamObject)
		{
			_streamObject = streamObject;
		}

		internal PDFCosObject StreamObject
		{
			get { return _streamObject; }
		}

		/// <summary>
		/// The file bytes: the decoded stream; setting them also writes their /Size in /Params.
		/// </summary>
		internal byte[] FileData
		{
			get { return _streamObject.Stream != null ? _streamObject.DecodedStream : null; }
			set
			{
				_streamObject.Dictionary.RemoveItem("/Filter");
				_streamObject.Stream = value;
				PDFDictionary parameters = new PDFDictionary();
				parameters.SetInteger("/Size", value.Length);
				_streamObject.Dictionary.SetDictionary("/Params", parameters);
			}
		}

		/// <summary>
		/// The MIME type, written as the /Subtype name (a '/' in it becomes #2F).
		/// </summary>
		internal string MimeType
		{
			get
			{
				string subtype = _streamObject.Dictionary.GetText("/Subtype", "");
				return subtype.Length > 0 ? StreamFilters.StreamDecoder.DecodeName(subtype.Substring(1)) : "";
			}
			set { _streamObject.Dictionary.SetName("/Subtype", "/" + StreamFilters.StreamDecoder.EncodeName(value)); }
		}
	}
}

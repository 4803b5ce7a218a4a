/*
 * Stores a JavaScript action's script in a /JS stream of UTF-16 big-endian text with a byte order
 * mark. Values longer than 64 bytes are passed through StreamDecoder.Encode and tagged
 * /FlateDecode. The dictionary constructor converts a /JS string into such a stream, so the Script
 * getter reads both forms the same way.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using System.Text;
namespace GARSALIX.Components.PDFView4NET.Actions
{
	public class PDFJavaScriptAction : PDFAction
	{
		public string Script
		{
			get
			{
				PdfStreamObject stream = base.ActionDictionary.GetStreamObject("/JS", null);
				if (stream == null)
				{
					return "";
				}
				return StreamFilters.DateFormatter.DecodeText(stream.GetDecodedData());
			}
			set
			{
				if (value == null)
				{
					value = "";
				}
				PdfStreamObject stream = base.ActionDictionary.GetStreamObject("/JS", null);
				if (stream == null)
				{
					stream = new PdfStreamObject();
					base.ActionDictionary.SetStreamObject("/JS", stream);
				}
				// The byte count includes the two-byte mark, so "abc" gives 8 bytes and is stored
				// without encoding.
				byte[] array = System.Text.Encoding.BigEndianUnicode.GetBytes("\ufeff" + value);
				if (array.Length > 64)
				{
					stream.SetRawStream(StreamFilters.StreamDecoder.Encode(array, null, 0));
					stream.GetDictionary()["/Filter"] = new PdfName("/FlateDecode");
					return;
				}
				// Short scripts get a fresh stream, so no /Filter left from an earlier encoded
				// value stays attached to the raw bytes.
				stream = new PdfStreamObject();
				base.ActionDictionary.SetStreamObject("/JS", stream);
				stream.SetRawStream(array);
			}
		}
		public PDFJavaScriptAction()
		{
			base.ActionDictionary.SetName("/S", "/JavaScript");
		}
		internal PDFJavaScriptAction(PdfDictionary dict): base(dict)
		{
			PdfStreamObject stream = dict.GetStreamObject("/JS", null);
			if (stream == null)
			{
				stream = new PdfStreamObject();
				string text = dict.GetObjectText("/JS", "");
				if (text != "")
				{
					byte[] array = System.Text.Encoding.BigEndianUnicode.GetBytes("\ufeff" + text);
					if (array.Length > 64)
					{
						stream.SetRawStream(StreamFilters.StreamDecoder.Encode(array, null, 0));
						stream.GetDictionary()["/Filter"] = new PdfName("/FlateDecode");
					}
					else
					{
						stream.SetRawStream(array);
					}
				}
				dict.SetStreamObject("/JS", stream);
			}
		}
	}
}

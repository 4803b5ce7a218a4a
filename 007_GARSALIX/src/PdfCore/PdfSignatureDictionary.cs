/*
 * Prepares a signature dictionary for output. The constructor copies a source dictionary and
 * stores /Contents as hex text. It also sets /ByteRange to a bracketed run of spaces. Write emits
 * the entries and records the stream positions of the /ByteRange value and of the /Contents value.
 * Callers read those positions back through the getters after Write has run.
 */
using System;
using System.IO;
using GARSALIX.Components.PDFEngine.PDFObjects;
using Cryptography;

namespace PdfCore
{
	internal class PdfSignatureDictionary : GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary
	{
		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
		internal PdfSignatureDictionary()
		{
		}

		// --------------------------------------------------------------------------
		internal PdfSignatureDictionary(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary source)
		{
			string[] keys = source.GetKeys();
			foreach (string key in keys)
			{
				// Each value is passed through ToReference(false). Nested dictionaries are copied,
				// and stream objects stay the same instances.
				this.SetObject(key, source[key].ToReference(false));
			}
            GARSALIX.Components.PDFEngine.PDFObjects.PdfString contents = source["/Contents"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfString;
			if ((contents != null) && (contents.GetRawBytes() != null))
			{
                // Raw /Contents bytes are turned into text by ToHexString and stored as a name, so Write
                // emits them unquoted.
                string contentsText = StreamFilters.DateFormatter.ToHexString(contents.GetRawBytes());
				this.SetText("/Contents", contentsText);
			}
			// The blank bracketed text is a placeholder whose output position Write records for
			// later use.
			this.SetText("/ByteRange", "[                                ]");
		}
		#endregion

		// --------------------------------------------------------------------------
		internal Int64 GetContentsStart()
		{
			return this.contentsStart;
		}

		// --------------------------------------------------------------------------
		internal Int64 GetContentsEnd()
		{
			return this.contentsEnd;
		}

		// --------------------------------------------------------------------------
		internal Int64 GetByteRangeStart()
		{
			return this.byteRangeStart;
		}

		// --------------------------------------------------------------------------
		public override void Write(int writePass, StandardSecurityHandler security, Stream stream, Int64 objectNumber)
		{
			// Keys are written as stored, without the EncodeName step used by the base Write. The
			// opening "<<" is followed by "\r\n".
			string[] keys = this.GetKeys();
            this.WriteAscii(stream, "<<\r\n");
			foreach (string key in keys)
			{
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject value = this.GetObject(key);
                GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject streamObject = value as GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject;
				if (streamObject != null)
				{
                	this.WriteAscii(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} 0 R\n", key, streamObject.GetObjectOffset()));
				}
				else
				{
					this.WriteAscii(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} ", key));
					if (key == "/ByteRange")
					{
						// The position is taken after the key and its space, so it points at the
						// first byte of the value.
						this.byteRangeStart = stream.Position;
					}
					if (key == "/Contents")
					{
						this.contentsStart = stream.Position;
                    }
					value.Write(writePass, security, stream, objectNumber);
					if (key == "/Contents")
					{
						// Together with contentsStart, this brackets exactly the bytes that the
						// /Contents value wrote.
						this.contentsEnd = stream.Position;
					}
					this.WriteAscii(stream, "\n");
				}
			}
			this.WriteAscii(stream, ">>");
		}

		/// <summary>
		/// All three positions are 0 until Write has run, and each Write overwrites them.
		/// </summary>
		private Int64 contentsStart;
		private Int64 contentsEnd;
		private Int64 byteRangeStart;
	}
}

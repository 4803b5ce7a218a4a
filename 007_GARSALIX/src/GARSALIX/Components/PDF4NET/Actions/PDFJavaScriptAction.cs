/*
 * Exposes a /JavaScript action whose script is kept in a stream object under /JS. When an action
 * read from a file holds /JS as a text string, the constructor turns it into a stream with the
 * same encoding the Script setter uses. It then clears the Modified flags, so this conversion
 * alone does not mark the action as changed. Script text is stored as UTF-16 big-endian with a
 * leading byte order mark. Once it exceeds 64 bytes, it is passed through
 * ByteGrids.CharacterMap.EncodeStream and tagged /FlateDecode.
 */
using System;
using System.IO;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a JavaScript Action.
    /// </summary>
    public class PDFJavaScriptAction : PDFAction
    {
        #region Constructors

        /// <summary>
        /// Constructs a new JavaScript Action.
        /// </summary>
        public PDFJavaScriptAction()
        {
			Dictionary.SetName("/S", "/JavaScript");
        }

        /// <summary>
        /// Internal constructor for creating a PDFJavaScriptAction from a PDFDictionary
        /// </summary>
        /// <param name="rawAction">Raw JavaScript Action</param>
		internal PDFJavaScriptAction(PDFDictionary rawAction) : base(rawAction)
        {
            PDFCosObject js = rawAction.GetCosObject("/JS", (PDFCosObject)null);
            if (js == null)
            {
                js = new PDFCosObject();
                // An empty or missing text leaves the new stream object without a stream.
                string script = rawAction.GetText("/JS", "");
                if (script != "")
                {
                    // The byte order mark plus 2 bytes per UTF-16 unit means only scripts of 32 or
                    // more characters pass 64 bytes: "app.alert(1)" has 12 characters and gives 26
                    // bytes, so it is stored raw.
                    byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes("\xFEFF" + script);
                    if (bytes.Length > 64)
                    {
						js.Stream = ByteGrids.CharacterMap.EncodeStream(bytes);
						js.Dictionary["/Filter"] = new PDFName("/FlateDecode");
                    }
                    else
                        js.Stream = bytes;
                }
                // These flags are reset after the conversion so a file that is only read is not
                // reported as modified.
                js.Dictionary.Modified = false;
                js.Modified = false;
				rawAction.SetCosObject("/JS", js);
				rawAction.Modified = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the script as a text string.
        /// </summary>
        public string Script
        {
            get
            {
				PDFCosObject js = Dictionary.GetCosObject("/JS", (PDFCosObject)null);
                // /JS must already hold a cos object, because it is read here without a null
                // check.
                return global::StreamFilters.DateFormatter.DecodeText(js.DecodedStream);
            }
            set
            {
                // A null script is stored as an empty one, which gives just the 2-byte byte order
                // mark, stored unfiltered.
                if (value == null)
                    value = "";
				PDFCosObject js = Dictionary.GetCosObject("/JS", (PDFCosObject)null);
                if (js == null)
                {
                    js = new PDFCosObject();
					Dictionary.SetCosObject("/JS", js);
                }

                byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes("\xFEFF" + value);
                if (bytes.Length > 64)
                {
					js.Stream = ByteGrids.CharacterMap.EncodeStream(bytes);
					js.Dictionary["/Filter"] = new PDFName("/FlateDecode");
                }
                else
                {
                    js.Stream = bytes;
                    // The /Filter entry is dropped when raw bytes replace a stream that was
                    // compressed before, so the stream is not declared Flate-encoded.
                    js.Dictionary.RemoveItem("/Filter");
                }
            }
        }
        #endregion
    }
}

/*
 * Wraps a JavaScript action dictionary whose /JS entry is a stream holding the script text. Each
 * instance builds its own action dictionary with /S /JavaScript. The loading constructor copies in
 * the /JS value of an existing action and turns a plain string value into a stream through the
 * Script setter. Script encodes text as UTF-16 big-endian with a byte-order mark, compresses it
 * when it is long, and reads it back from the decoded stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shadings;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Measures;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    public class PDFJavaScript
    {
        /// <summary>
        /// Action object owned by this instance. Even when the instance is built from an existing
        /// action, this is a new object that shares only the /JS value.
        /// </summary>
        private PDFCosObject _javaScriptObject;
        private string m_javaScriptName;
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFJavaScript"/> class.
        /// </summary>        
        public PDFJavaScript()
        {
            // An empty stream object is set as /JS so the Script setter always has a stream to
            // write into.
            PDFCosObject jsObject = new PDFCosObject();
            _javaScriptObject = new PDFCosObject();
            _javaScriptObject.Dictionary.SetName("/S", "/JavaScript");
            _javaScriptObject.Dictionary.SetCosObject("/JS", jsObject);

            // Building the defaults sets entries, so the flags are cleared afterwards to leave a
            // new, unedited action unmarked.
            _javaScriptObject.Dictionary.Modified = false;
            _javaScriptObject.Modified = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFJavaScript"/> class.
        /// </summary>
        /// <param name="javaScript">The java script.</param>        
        public PDFJavaScript(string javaScript)
            : this()
        {
            Script = javaScript;
        }

        internal PDFJavaScript(PDFCosObject javaScriptObject)
            : this()
        {
            // The passed action's /JS value is moved into this instance's own action object; the
            // passed object itself is not kept.
            PDFObject javaScriptObj = javaScriptObject.Dictionary.GetItem("/JS");
            if (javaScriptObj == null)
            {
                // A missing /JS gets a new empty stream object in place of the default one.
                javaScriptObj = new PDFCosObject();
                _javaScriptObject.Dictionary.SetItem("/JS", javaScriptObj);
            }
            else
            {
                // A string value is replaced by a new stream object whose Modified flag is
                // cleared. That stream is then filled through the Script setter, which chooses the
                // encoding and the /Filter.
                if (javaScriptObj is PDFString)
                {
                    PDFString scriptString = (PDFString)javaScriptObj;
                    javaScriptObj = new PDFCosObject();
                    ((PDFCosObject)javaScriptObj).Modified = false;
                    _javaScriptObject.Dictionary.SetItem("/JS", javaScriptObj);
                    Script = scriptString.Value;                                    
                }
                else
                    _javaScriptObject.Dictionary.SetItem("/JS", javaScriptObj);
            }
            javaScriptObject.Dictionary.Modified = false;
            javaScriptObject.Modified = false;                
        }

        #region Internal properties

        internal PDFCosObject JavaScriptObject
        {
            get { return _javaScriptObject; }
        }
        #endregion Internal properties
        /// <summary>
        /// Gets or sets the name of this JavaScript.
        /// </summary>
        /// <remarks>
        /// The name cannot be null or empty.
        /// </remarks>
        public string Name
        {
            get { return m_javaScriptName; }
            set
            {
                // Empty names are rejected as well as null, and both throw ArgumentNullException.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentNullException("Name");
                m_javaScriptName = value;
            }
        }

        /// <summary>
        /// Gets or sets the script.
        /// </summary>
        /// <value>The script.</value>
        public string Script
        {
            get
            {
                string js = "";
                PDFCosObject jsObject = _javaScriptObject.Dictionary.GetCosObject("/JS", null);
                js = global::StreamFilters.DateFormatter.DecodeText(jsObject.DecodedStream);
                return js;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Script", "script cannot be null.");
                // U+FEFF is prepended so the bytes start with FE FF, marking UTF-16 big-endian
                // text. Each character then takes two bytes, so "abc" becomes 8 bytes.
                byte[] jsscript = System.Text.Encoding.BigEndianUnicode.GetBytes("\xfeff" + value);
                PDFCosObject jsObject = _javaScriptObject.Dictionary.GetCosObject("/JS", null);

                // Scripts longer than 32 bytes after encoding are compressed and marked
                // /FlateDecode; shorter ones are stored raw, without a /Filter.
                if (jsscript.Length  > 32)
                {
                    // With the 2-byte mark, a 15-character script is exactly 32 bytes and stays
                    // raw, while 16 characters give 34 bytes and are compressed.
                    jsscript  = global::ByteGrids.CharacterMap.EncodeStream(jsscript);
                    jsObject.Dictionary.SetName("/Filter", "/FlateDecode");
                }
                else
                    jsObject.Dictionary.RemoveItem("/Filter");

                // The stream content is replaced whole, and the /Filter entry set just above must
                // describe these bytes.
                jsObject.Stream = jsscript;
            }
        }

    }
}

using System;
using System.Collections.Generic;
using ByteGrids;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D stream.
    /// </summary>
    public class PDF3DStream : PDF3DEntity
    {
        private PDFJavaScript _onInstantiate;
        private PDF3DViewCollection _viewCollection;
        private PDF3DAnimation _animation;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DStream" /> class.
        /// </summary>
        public PDF3DStream()
        {
            EntityObject.Dictionary.SetName("/Type", "/3D");
            EntityObject.Dictionary.SetName("/Subtype", "/U3D");

            // A new stream always gets an empty /VA array, and the view collection wraps that same
            // array.
            PDFArray viewsArray = new PDFArray();

            EntityObject.Dictionary.SetArray("/VA", viewsArray);
            _viewCollection = new PDF3DViewCollection(viewsArray);
        }

        internal PDF3DStream(PDFCosObject entityObject)
            : base(entityObject)
        {
            // A missing /VA is created so that Views is never null.
            PDFArray viewsArray = EntityObject.Dictionary.GetArray("/VA", (PDFArray)null);
            if (viewsArray == null)
            {
                viewsArray = new PDFArray();
                EntityObject.Dictionary.SetArray("/VA", viewsArray);
            }

            _viewCollection = new PDF3DViewCollection(viewsArray);

            PDFCosObject animationObject = EntityObject.Dictionary.GetCosObject("/AN", (PDFCosObject)null);
            if (animationObject == null)
            {
                PDFDictionary animationDictionary = EntityObject.Dictionary.GetDictionary("/AN", (PDFDictionary)null);
                if (animationDictionary != null)
                {
                    animationObject = new PDFCosObject(animationDictionary);
                    // A direct /AN dictionary is replaced by a wrapped object so that the
                    // Animation property and the dictionary refer to the same object.
                    EntityObject.Dictionary.SetCosObject("/AN", animationObject);
                }
            }

            if (animationObject != null)
                _animation = new PDF3DAnimation(animationObject);
        }

        /// <summary>
        /// Gets or sets the 3D stream content type.
        /// </summary>
        /// <value>The 3D stream content type.</value>
        public PDF3DStreamType Type
        {
            get
            {
                PDF3DStreamType type = PDF3DStreamType.Unknown;

                // A missing or unrecognised /Subtype reads as Unknown.
                string s = EntityObject.Dictionary.GetText("/Subtype", "");

                switch (s)
                {
                    case ("/U3D"):
                        type = PDF3DStreamType.U3D;
                        break;
                    case ("/PRC"):
                        type = PDF3DStreamType.PRC;
                        break;
                }

                return type;
            }
            set
            {
                string s = "";

                switch (value)
                {
                    case PDF3DStreamType.U3D:
                        s = "/U3D";
                        break;
                    case PDF3DStreamType.PRC:
                        s = "/PRC";
                        break;
                }

                // Only U3D and PRC can be written; any other value throws and leaves /Subtype
                // unchanged.
                if (s == "")
                    throw new ArgumentException("Type must be U3D or PRC.");

                EntityObject.Dictionary.SetName("/Subtype", s);
            }
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The 3D annotation stream contaning 3D artworks.</value>
        public byte[] Content
        {
            get { return EntityObject.DecodedStream; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Content", "Content canot be null.");

                byte[] encodedContent = CharacterMap.EncodeStream(value);
                EntityObject.Stream = encodedContent;

                // /Filter is set to /FlateDecode, so the stored bytes must match that filter for
                // DecodedStream to return the original content.
                EntityObject.Dictionary.SetName("/Filter", "/FlateDecode");
            }
        }

        /// <summary>
        /// Gets or sets the instantiation javascript.
        /// </summary>
        /// <value>The <see cref="PDFJavaScript">instantiation javascript</see>.</value>
        /// <remarks>
        /// Provides JavaScript code to execute when the 3D artwork is instantiated.
        /// </remarks>
        public PDFJavaScript OnInstantiate
        {
            // Returns only what was assigned through this property; a stream wrapped from existing
            // data starts with null here even when /OnInstantiate is present.
            get { return _onInstantiate; }
            set
            {
                _onInstantiate = value;

                if (_onInstantiate != null)
                {
                    // Links to the /JS object of the script dictionary rather than to the action
                    // dictionary itself.
                    PDFCosObject javaScriptObject = _onInstantiate.JavaScriptObject.Dictionary.GetCosObject("/JS", (PDFCosObject)null);

                    EntityObject.Dictionary.SetCosObject("/OnInstantiate", javaScriptObject);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/OnInstantiate");
                }
            }
        }

        /// <summary>
        /// Gets a collection of <see cref="PDF3DView"/>.
        /// </summary>
        /// <value>A <see cref="PDF3DViewCollection"/> providing views.</value>
        public PDF3DViewCollection Views
        {
            get { return _viewCollection; }
        }

        /// <summary>
        /// Gets or sets the default view.
        /// </summary>
        /// <value>Specifies the default view as index into the view array.</value>
        public int DefaultView
        {
            // An index into /VA; the setter does not check it against the number of views.
            get { return EntityObject.Dictionary.GetInt("/DV", 0); }
            set { EntityObject.Dictionary.SetInteger("/DV", value); }
        }

        /// <summary>
        /// Gets or sets the 3D artwork animation.
        /// </summary>
        /// <value>A <see cref="PDF3DAnimation"/> providing animation for 3D artwork.</value>
        public PDF3DAnimation Animation
        {
            get { return _animation; }
            set
            {
                _animation = value;

                if (_animation != null)
                {
                    EntityObject.Dictionary.SetCosObject("/AN", _animation.EntityObject);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/AN");
                }
            }
        }
    }
}

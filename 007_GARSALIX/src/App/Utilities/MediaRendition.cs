using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace App.Utilities
{
    /// <summary>
    /// Defines the media rendition dictionary, which holds the configuration for embedded
    /// audio and video files.
    /// </summary>
    internal partial class MediaRendition : PDFObject
    {
        PDFCosObject renditionDict;
        Layout.MediaClip mediaClipData;

        internal MediaRendition()
            : this(new PDFCosObject())
        {
            this.renditionDict.Dictionary.SetName("/Type", "/Rendition");
            // /S /MR marks this as a media rendition; a new rendition starts with player controls
            // hidden.
            this.renditionDict.Dictionary.SetName("/S", "/MR");

            this.MediaClip = new Layout.MediaClip();
            this.ShowPlayerControls = false;
        }

        /// <summary>
        /// Wraps an existing object without writing keys; mediaClipData stays null here.
        /// </summary>
        internal MediaRendition(PDFCosObject renditionObject)
        {
            this.renditionDict = renditionObject;
        }
    }
}

using GARSALIX.Components.PDF4NET.Cos;

namespace App.Utilities
{
    internal partial class MediaRendition
    {
        internal PDFCosObject RenditionObject
        {
            get { return this.renditionDict; }
        }

        /// <summary>
        /// The media clip to play, written as /C.
        /// </summary>
        internal Layout.MediaClip MediaClip
        {
            get { return this.mediaClipData; }
            set
            {
                this.mediaClipData = value;
                this.renditionDict.Dictionary.SetCosObject("/C", value.MediaClipObject);
            }
        }

        /// <summary>
        /// The name of the rendition (/N).
        /// </summary>
        internal string Name
        {
            set { this.renditionDict.Dictionary.SetText("/N", value); }
        }

        /// <summary>
        /// Whether the player shows its controls: /C of the media play parameters that must be
        /// honoured (/P /BE).
        /// </summary>
        internal bool ShowPlayerControls
        {
            get { return GetPlayParameters().GetBoolean("/C", false); }
            set { GetPlayParameters().SetBoolean("/C", value); }
        }

        /// <summary>
        /// The play time in seconds: the timespan of the media duration (/P /BE /D); -1 when none
        /// is set.
        /// </summary>
        internal double Duration
        {
            get
            {
                PDFDictionary duration = GetPlayParameters().GetDictionary("/D", null);
                PDFDictionary timespan = duration != null ? duration.GetDictionary("/T", null) : null;
                return timespan != null ? timespan.GetDouble("/V", -1) : -1;
            }
            set
            {
                PDFDictionary timespan = new PDFDictionary();
                timespan.SetName("/Type", "/Timespan");
                timespan.SetName("/S", "/S");
                timespan.SetNumber("/V", value);
                PDFDictionary duration = new PDFDictionary();
                duration.SetName("/Type", "/MediaDuration");
                duration.SetName("/S", "/T");
                duration.SetDictionary("/T", timespan);
                GetPlayParameters().SetDictionary("/D", duration);
            }
        }

        private PDFDictionary GetPlayParameters()
        {
            PDFDictionary playParameters = this.renditionDict.Dictionary.GetDictionary("/P", null);
            if (playParameters == null)
            {
                playParameters = new PDFDictionary();
                playParameters.SetName("/Type", "/MediaPlayParams");
                this.renditionDict.Dictionary.SetDictionary("/P", playParameters);
            }
            PDFDictionary mustHonour = playParameters.GetDictionary("/BE", null);
            if (mustHonour == null)
            {
                mustHonour = new PDFDictionary();
                playParameters.SetDictionary("/BE", mustHonour);
            }
            return mustHonour;
        }
    }
}

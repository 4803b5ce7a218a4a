using GARSALIX.Components.PDF4NET.Cos;

namespace Layout
{
    /// <summary>
    /// Defines the MediaClipData dictionary, required for embedded audio and
    /// video files.
    /// </summary>
    internal class MediaClip
    {
        PDFCosObject mediaClipDict;
        Cloning.FileSpecification fileSpecification;

        internal MediaClip()
        {
            this.mediaClipDict = new PDFCosObject();
            // /S /MCD marks this dictionary as media clip data. fileSpecification stays null until
            // it is assigned.
            this.mediaClipDict.Dictionary.SetName("/S", "/MCD");

            PDFDictionary temporaryAccessDictionary = new PDFDictionary();

            // /TF TEMPACCESS in the /P media permissions dictionary sets the policy for writing a
            // temporary file during playback.
            temporaryAccessDictionary.SetText("/TF", "TEMPACCESS");

            this.mediaClipDict.Dictionary.SetDictionary("/P", temporaryAccessDictionary);
        }

        internal PDFCosObject MediaClipObject
        {
            get { return this.mediaClipDict; }
        }

        /// <summary>
        /// The file of the clip, written as /D.
        /// </summary>
        internal Cloning.FileSpecification FileSpecification
        {
            get { return this.fileSpecification; }
            set
            {
                this.fileSpecification = value;
                this.mediaClipDict.Dictionary.SetCosObject("/D", value.FileSpecificationObject);
            }
        }

        /// <summary>
        /// The name of the clip (/N).
        /// </summary>
        internal string Name
        {
            set { this.mediaClipDict.Dictionary.SetText("/N", value); }
        }

        /// <summary>
        /// The MIME type of the clip data (/CT).
        /// </summary>
        internal string MediaType
        {
            set { this.mediaClipDict.Dictionary.SetText("/CT", value); }
        }
    }
}

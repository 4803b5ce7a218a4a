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
    }
}

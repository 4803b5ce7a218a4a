/*
 * Turns command-line options of the form prefix, key, colon, value into the two file paths. Keys
 * are matched case-insensitively, unknown keys are ignored, and a key given twice keeps its last
 * value.
 */
namespace cyravik.OcrRunner
{
    using SolidFramework;

    using cyravik.PdfUtility;

    class clsSettings
    {
        public clsSettings(string[] args)
        {
            foreach (string option in args)
            {
                // IndexOf finds the first colon, so a value such as a drive path keeps its own
                // colons.
                int seperatorIndex = option.IndexOf(":");
                if (seperatorIndex > 1 && option.Length > seperatorIndex)
                {
                    // The first character is skipped as a prefix: "/SourceFile:C:\a.pdf" has its
                    // colon at 11, giving key "SourceFile" and value "C:\a.pdf".
                    string key = option.Substring(1, seperatorIndex-1);
                    string value = option.Substring(seperatorIndex + 1);

                    switch (key.ToUpper())
                    {
                        case "SOURCEFILE":
                            this.SourceFile = value;
                            break;
                        case "OUTPUTPREVIEWFILE":
                            this.OutputPreviewFile = value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Stays null when no matching option was given, which Program reports as not specified.
        /// </summary>
        public string SourceFile { get; private set; }
        public string OutputPreviewFile { get; private set; }
    }
}

/*
 * Carries the settings for one document job: the input file, the output name and format, bookmark
 * and text values, a title and header/body/footer switches. ToJsonString and ToClass convert these
 * settings to and from JSON through ServiceStack.Text.
 */
using ServiceStack;
using ServiceStack.Text;
using System;
using System.Collections.Generic;

namespace brarenia.DocumentWorker.Config {
    public class brareniaDocumentWorkerValues {
        public string OutputFileName { get; set; }

        public string InputFile { get; set; }

        public brareniaOutPutFileType FileType { get; set; }

        public List<brareniaBookmarkValue> Bookmarks { get; set; }

        public List<brareniaTextValues> TextValues { get; set; }

        public string DocumentTitle { get; set; }

        /// <summary>
        /// All six flags start as true, so a new instance replaces values in header, body and
        /// footer unless a flag is cleared.
        /// </summary>
        public bool ReplaceBookmarkHeader { get; set; } = true;
        public bool ReplaceBookmarkBody { get; set; } = true;
        public bool ReplaceBookmarkFooter { get; set; } = true;

        public bool ReplaceTextHeader { get; set; } = true;
        public bool ReplaceTextBody { get; set; } = true;
        public bool ReplaceTextFooter { get; set; } = true;

        /// <summary>
        /// tranfer this class to json
        /// </summary>
        /// <returns>json string</returns>
        public string ToJsonString() {
            return this.ToJson();
        }

        /// <summary>
        /// tranfer json string to this class
        /// </summary>
        /// <param name="json">json string</param>
        /// <returns>tranfered json string to class</returns>
        public static brareniaDocumentWorkerValues ToClass(string json) {
            try {
                return JsonSerializer.DeserializeFromString<brareniaDocumentWorkerValues>(json);
            }
            catch (Exception) {

                // The caught exception is not kept as an inner exception. Only this fixed message
                // remains, which has the same name as the DeserializeFromString return code.
                throw new Exception("DeserializeFromString");
            }
        }
    }
}

/*
 * Exit results of the document server. Zero means success, and each negative value names the
 * failure stage, from start parameters and JSON reading through to creating output.
 */
namespace brarenia.DocumentWorker.Config {

    /// <summary>
    /// enum for return value of documentserver
    /// </summary>
    public enum brareniaReturnValues {
        OK = 0,

        NoStartparamerter = -1,
        JsonFileNotFound = -2,
        JsonFileNotRead = -3,
        JsonFileEmpty = -4,
        Error = -5,
        DeserializeFromString = -6,
        ErrorOnCreateDocumentServer = -7,
        InputfileWasNotFound = -8,
        ErrorOnRepalceText = -9,
        ErrorOnRepalceBookmarks = -10,
        ErrorCreateOutputFile = -11,
    }
}

/*
 * Formats a generated document can be written in; Default is zero.
 */
namespace brarenia.DocumentWorker.Config {
    public enum brareniaOutPutFileType {
        Default,
        docx,
        doc,
        html,
        pdf
    }
}

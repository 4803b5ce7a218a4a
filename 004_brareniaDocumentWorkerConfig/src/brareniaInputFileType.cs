/*
 * Word document formats accepted as input: docx or doc.
 */
namespace brarenia.DocumentWorker.Config {
    public enum brareniaInputFileType {
        docx,
        doc
    }
}

namespace PdfWriting
{
    using Cloning;
    using GARSALIX.Components.PDF4NET;
    using GARSALIX.Components.PDF4NET.Cos;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Holds the state of one save: target stream, whether it is an incremental update, and which
    /// objects are written or still pending. Only the pending set is created here; the other maps
    /// stay null until set elsewhere.
    /// </summary>
    internal class PdfSaveSession
    {
        private int sessionId;
        private Stream destinationStream;
        private bool isIncrementalUpdate;
        private bool isWritten;
        private Dictionary<FontParser, PDFObject[]> fontObjects;
        private PDFDocumentSaveFormat saveFormat;
        private Dictionary<long, long> objectOffsets;
        private Dictionary<PDFCosObject, bool> writtenObjects;
        private Dictionary<PDFCosObject, bool> pendingObjects;
        private long currentOffset;

        internal PdfSaveSession(int sessionID, Stream destinationStream, bool isIncrementalUpdate)
        {
            this.sessionId = sessionID;
            this.destinationStream = destinationStream;
            this.isIncrementalUpdate = isIncrementalUpdate;
            // Format starts as Regular regardless of the incremental flag.
            this.saveFormat = PDFDocumentSaveFormat.Regular;
            this.pendingObjects = new Dictionary<PDFCosObject, bool>();
        }
    }
}

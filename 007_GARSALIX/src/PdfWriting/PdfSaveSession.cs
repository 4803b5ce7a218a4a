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

        internal int SessionID
        {
            get { return this.sessionId; }
        }

        internal Stream DestinationStream
        {
            get { return this.destinationStream; }
            set { this.destinationStream = value; }
        }

        internal bool IsIncrementalUpdate
        {
            get { return this.isIncrementalUpdate; }
        }

        /// <summary>
        /// True while a save writes the document piece by piece (BeginSave, SavePage, EndSave):
        /// the offsets of the written objects then go into Xref.
        /// </summary>
        internal bool IsPartialFlush
        {
            get { return this.isWritten; }
            set { this.isWritten = value; }
        }

        internal PDFDocumentSaveFormat SaveFormat
        {
            get { return this.saveFormat; }
            set { this.saveFormat = value; }
        }

        /// <summary>
        /// Object number to byte offset, for the objects whose rows are written at the end.
        /// </summary>
        internal Dictionary<long, long> Xref
        {
            get { return this.objectOffsets; }
            set { this.objectOffsets = value; }
        }

        internal Dictionary<PDFCosObject, bool> VisitedObjects
        {
            get { return this.writtenObjects; }
            set { this.writtenObjects = value; }
        }

        /// <summary>
        /// The objects numbered in a full save; their rows are written in number order.
        /// </summary>
        internal Dictionary<PDFCosObject, bool> AssignedObjects
        {
            get { return this.pendingObjects; }
        }

        internal Dictionary<FontParser, PDFObject[]> PartialFontSubsets
        {
            get { return this.fontObjects; }
            set { this.fontObjects = value; }
        }
    }
}

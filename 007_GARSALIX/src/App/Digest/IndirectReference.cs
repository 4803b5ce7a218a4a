/*
 * Holds a reference to another PDF object by object number and generation number and writes it as
 * the text "number generation R". A reference built with number 0 gets its number later from
 * AssignObjectNumbers, which takes a running counter and hands back the next value, so it must run
 * before SaveObject writes the text. Logical matching compares only the two numbers, not the save
 * session.
 */
using GARSALIX.Components.PDF4NET.Cos;
namespace App.Digest
{
    internal partial class IndirectReference : PDFObject
    {
        int _index;
        long _refObjectId;
        int _refSeqNo;

        public IndirectReference()
        {}

        public IndirectReference(int refObjectId, int refSeqNo)
        {
            _refObjectId = refObjectId;
            _refSeqNo = refSeqNo;
        }

        internal long RefObjectId
        {
            get { return _refObjectId; }
            set { _refObjectId = value; }
        }

        internal int RefSeqNo
        {
            get { return _refSeqNo; }
        }

        /// <summary>
        /// The save session that reserved the object number.
        /// </summary>
        internal int SaveSessionID
        {
            get { return _index; }
        }

        /// <summary>
        /// A reference made without a number reserves the next free object number in the save
        /// session; the object it stands for is written later under that number.
        /// </summary>
        internal long AssignObjectNumbers(PdfWriting.PdfSaveSession saveSession, long objectId)
        {
            // A nonzero number is kept and the counter passes through unchanged, so a repeat call
            // uses up no number; for example, an unnumbered reference given 12 takes 12 and
            // returns 13.
            if (_refObjectId != 0)
                return objectId;
            _refObjectId = objectId;
            _index = saveSession.SessionID;
            return objectId + 1;
        }

        #region PDFObject overrides ======================================
        internal override void SaveObject(PdfWriting.PdfSaveSession saveSession, GARSALIX.Components.PDF4NET.Security.PDFSecurityManager sm, long objectId)
        {
            base.SaveObject(saveSession, sm, objectId);
            WriteValueToStream(saveSession.DestinationStream, ToString());
        }

        public override string ToString()
        {
            // Invariant culture keeps the numbers free of culture-specific formatting, so 12 and 0
            // give "12 0 R".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} R", _refObjectId, _refSeqNo);
        }
        #endregion

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            IndirectReference refObj = objectToMatch as IndirectReference;
            if (refObj == null)
                return false;
            if (refObj.RefObjectId == RefObjectId)
                return refObj.RefSeqNo == RefSeqNo;
            return false;
        }

    }
}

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

        #region PDFObject overrides ======================================
        public override string ToString()
        {
            // Prints the standard indirect reference form, for example "12 0 R".
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} R", _refObjectId, _refSeqNo);
        }
        #endregion

        protected internal override bool IsLogicalMatch(PDFObject objectToMatch)
        {
            IndirectReference refObj = objectToMatch as IndirectReference;
            if (refObj == null)
                return false;
            // Two references match only when both the object id and the sequence number are equal.
            if (refObj.RefObjectId == RefObjectId)
                return refObj.RefSeqNo == RefSeqNo;
            return false;
        }

    }
}

/*
 * Splits the decoded data of a PDF object stream into the bytes of each contained object. The
 * header at the start of the data is a list of integer pairs: an object number and an offset
 * relative to the first object. The caller supplies data, object count and first offset, then
 * calls ParseOffsets, then calls GetObjectData for each index.
 */
using System;

namespace PdfCore
{
	internal class ObjectStream
	{
		private byte[] data;
        private int[] offsets;
        /// <summary>
        /// Both count and first offset stay -1 until set, and ParseOffsets rejects either value
        /// left unset.
        /// </summary>
        private int objectCount = -1;
        private int firstOffset = -1;
		private string streamType = "";

		#region "Constructors/Destructor"
		// --------------------------------------------------------------------------
        public ObjectStream()
		{
			this.data = null;
		}
		#endregion

		// --------------------------------------------------------------------------
		public void SetData(byte[] value)
		{
			this.data = value;
		}

		// --------------------------------------------------------------------------
		public void SetObjectCount(int value)
		{
			this.objectCount = value;
		}

		// --------------------------------------------------------------------------
		public void SetFirstOffset(int value)
		{
			this.firstOffset = value;
		}

		// --------------------------------------------------------------------------
		public string GetStreamType()
		{
			return this.streamType;
		}

		// --------------------------------------------------------------------------
		public void SetStreamType(string value)
		{
			this.streamType = value;
		}

		// --------------------------------------------------------------------------
		public void ParseOffsets()
		{
            // The first offset must lie within the data. The count cannot exceed it, since each
            // header entry needs at least one byte.
            if ((this.firstOffset < 0) || (this.firstOffset > this.data.Length))
            {
                throw new PdfException("Invalid object stream header offset.");
            }
            if ((this.objectCount < 0) || (this.objectCount > this.firstOffset))
            {
                throw new PdfException("Invalid object stream object count.");
            }
            // Pairs are stored interleaved: slot 2i holds object i's number and slot 2i+1 holds
            // its relative offset.
            this.offsets = new int[this.objectCount * 2];
            byte[] header = new byte[this.firstOffset];
            System.Array.Copy(this.data, 0, header, 0, header.Length);
            int position = 0;
            for (int index = 0; index < this.objectCount; index++)
            {
                // Each ParseInt call resumes at the position the previous one returned, reading
                // only from the header bytes.
                this.offsets[2*index] = PdfTokenizer.ParseInt(header, position, out position);
                this.offsets[2*index+1] = PdfTokenizer.ParseInt(header, position, out position);
            }
		}

		// --------------------------------------------------------------------------
		public byte[] GetObjectData(int index)
		{
			byte[] result = null;
            if ((index < 0) || (index >= this.objectCount))
            {
                throw new PdfException("Invalid object stream index.");
            }
            // Positions are computed as long so that adding the first offset cannot overflow
            // before the range check. An object ends where the next one starts, and the last
            // object ends at the end of the data. For example, with first offset 20, relative
            // offsets 0 and 35, and 80 bytes of data, object 0 spans 20 to 55 and object 1 spans
            // 55 to 80.
            long startPosition = (long) this.offsets[index * 2 + 1] + this.firstOffset;
            long endPosition = index != this.objectCount - 1 ? (long) this.offsets[(index + 1) * 2 + 1] + this.firstOffset : this.data.Length;
            // Offsets out of order or past the data end raise PdfException.
            if ((startPosition < 0) || (startPosition > this.data.Length) || (endPosition < startPosition) || (endPosition > this.data.Length))
            {
                throw new PdfException("Invalid object stream offset.");
            }
            int start = (int) startPosition;
            int end = (int) endPosition;
            result = new byte[end - start];
            System.Array.Copy(this.data, start, result, 0, result.Length);
			return result;
		}
	}
}

/*
 * Holds one FDF form field entry: a name, a text value, and six long values for the left, top,
 * right and bottom edges, flags and order. All are set through internal members, so only this
 * assembly fills them in.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
    public sealed class FDFField
    {
        private string name;
        private string fieldValue = "";
        /// <summary>
        /// Every long starts at long.MaxValue and keeps it until its setter runs; Value starts as
        /// an empty string and Name as null.
        /// </summary>
        private long left = 9223372036854775807L;
        private long top = 9223372036854775807L;
        private long right = 9223372036854775807L;
        private long bottom = 9223372036854775807L;
        private long flags = 9223372036854775807L;
        private long order = 9223372036854775807L;

        /// <summary>
        /// The internal constructor leaves all fields at their defaults, so outside code can read
        /// entries but not build or change them.
        /// </summary>
        internal FDFField()
        {
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            internal set
            {
                this.name = value;
            }
        }

        public string Value
        {
            get
            {
                return this.fieldValue;
            }
            internal set
            {
                this.fieldValue = value;
            }
        }

        internal long GetLeft()
        {
            return this.left;
        }

        internal void SetLeft(long value)
        {
            this.left = value;
        }

        internal long GetTop()
        {
            return this.top;
        }

        internal void SetTop(long value)
        {
            this.top = value;
        }

        internal long GetRight()
        {
            return this.right;
        }

        internal void SetRight(long value)
        {
            this.right = value;
        }

        internal void SetBottom(long value)
        {
            this.bottom = value;
        }

        internal void SetFlags(long value)
        {
            this.flags = value;
        }

        internal void SetOrder(long value)
        {
            this.order = value;
        }
    }
}

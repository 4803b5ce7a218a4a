/*
 * Event data through which handlers supply a password as bytes or set Cancel; the two start at
 * null and false.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class PasswordRequiredEventArgs : EventArgs
    {
        private bool cancel;

        private byte[] password;

        public PasswordRequiredEventArgs()
        {
        }

        public bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        public byte[] Password
        {
            get
            {
                return this.password;
            }
            // The array is stored by reference, not copied.
            set
            {
                this.password = value;
            }
        }
    }
}

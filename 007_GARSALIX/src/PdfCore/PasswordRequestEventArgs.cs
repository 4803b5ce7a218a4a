using System;

namespace PdfCore
{
    /// <summary>
    /// Provides data for a password request.
    /// </summary>
    internal class PasswordRequestEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether the request is cancelled.
        /// </summary>
        public bool Cancel
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public byte[] Password
        {
            // The setter keeps the array it is given, so later changes to that array show here.
            get { return this.password; }
            set { this.password = value; }
        }

        private bool cancel;
        private byte[] password;
    }
}

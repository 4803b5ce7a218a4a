/*
 * Wraps a standard security handler and exposes its encryption algorithm, key size, passwords and
 * permission flags as properties that pass through to it. The algorithm and key size setters
 * translate the public enums to the handler's own values. Setting the algorithm also resets the
 * key size, so KeySize must be set afterwards. A flag decides whether GetNativeEncryption hands
 * the handler out or returns null.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public class PDFSecurityManager
	{
        private Cryptography.StandardSecurityHandler security;
        /// <summary>
        /// True only for a manager built around an existing handler. It makes GetNativeEncryption
        /// return null, while every property still reads and writes that handler.
        /// </summary>
        private bool empty;

        public PDFSecurityManager()
		{
            this.security = new Cryptography.StandardSecurityHandler();
            this.empty = false;
		}

		internal PDFSecurityManager(Cryptography.StandardSecurityHandler security)
		{
            this.security = security;
            this.empty = true;
		}

        /// <summary>
        /// A manager made with the public constructor returns its own new handler; one made from an
        /// existing handler returns null.
        /// </summary>
        internal Cryptography.StandardSecurityHandler GetNativeEncryption()
        {
            if (empty)
                return null;
            else
                return this.security;
        }

		public bool EncryptMetadata
		{
			get
			{
                return this.security.EncryptMetadata;
			}
			set
			{
                this.security.EncryptMetadata = value;
			}
		}

		public EncryptionAlgorithm EncryptionAlgorithm
		{
			get
			{
                // Only RC4 maps to RC4; every other handler method reports Aes.
                if (this.security.EncryptionAlgorithm == Cryptography.EncryptionMethod.RC4)
					return EncryptionAlgorithm.RC4;
				return EncryptionAlgorithm.Aes;
			}
			set
			{
				// Aes pairs the AES128 method with a 256-bit key setting, and any other value
				// pairs RC4 with 128 bits. Either branch replaces a key size set earlier.
				if (value == EncryptionAlgorithm.Aes)
				{
                    this.security.EncryptionAlgorithm = Cryptography.EncryptionMethod.AES128;
                    this.security.KeySize = Cryptography.KeyBits.Bits256;
				}
				else
				{
                    this.security.EncryptionAlgorithm = Cryptography.EncryptionMethod.RC4;
                    this.security.KeySize = Cryptography.KeyBits.Bits128;
				}
			}
		}

		public byte[] UserPassword
		{
			get
			{
                return this.security.UserPassword;
			}
			set
			{
                this.security.UserPassword = value;
			}
		}

		public byte[] OwnerPassword
		{
			get
			{
                return this.security.OwnerPassword;
			}
			set
			{
                this.security.OwnerPassword = value;
			}
		}

		public string UnicodeUserPassword
		{
			get
			{
                return this.security.UnicodeUserPassword;
			}
			set
			{
                this.security.UnicodeUserPassword = value;
			}
		}

		public string UnicodeOwnerPassword
		{
			get
			{
                return this.security.UnicodeOwnerPassword;
			}
			set
			{
                this.security.UnicodeOwnerPassword = value;
			}
		}

		public EncryptionKeySize KeySize
		{
			get
			{
                // The cast goes by numeric value, so each KeyBits member must share its value with
                // the matching EncryptionKeySize member.
                return (EncryptionKeySize)this.security.KeySize;
			}
			set
			{
				// The request is limited to what the current algorithm allows. Under Aes, only
				// Use128BitKey gives 128 bits and anything else gives 256; under RC4, only
				// Use40BitKey gives 40 and anything else gives 128. Setting the algorithm later
				// overwrites this choice.
				if (this.EncryptionAlgorithm == PDFView4NET.EncryptionAlgorithm.Aes)
				{
					if (value == EncryptionKeySize.Use128BitKey)
                        this.security.KeySize = Cryptography.KeyBits.Bits128;
					else
                        this.security.KeySize = Cryptography.KeyBits.Bits256;
				}
				else
				{
					if (value == EncryptionKeySize.Use40BitKey)
                        this.security.KeySize = Cryptography.KeyBits.Bits40;
					else
                        this.security.KeySize = Cryptography.KeyBits.Bits128;
				}
			}
		}

        /// <summary>
        /// This and every permission property below read and write the handler directly, with no
        /// check or translation.
        /// </summary>
        public bool AllowPrint
        {
            get
            {
                return this.security.AllowPrint;
            }
            set
            {
                this.security.AllowPrint = value;
            }
        }

        public bool FullQualityPrint
        {
            get
            {
                return this.security.FullQualityPrint;
            }
            set
            {
                this.security.FullQualityPrint = value;
            }
        }

        public bool AllowModifyDocument
        {
            get
            {
                return this.security.AllowModifyDocument;
            }
            set
            {
                this.security.AllowModifyDocument = value;
            }
        }

        public bool AllowInteractiveEdit
        {
            get
            {
                return this.security.AllowInteractiveEdit;
            }
            set
            {
                this.security.AllowInteractiveEdit = value;
            }
        }

        public bool AllowFormsFill
        {
            get
            {
                return this.security.AllowFormsFill;
            }
            set
            {
                this.security.AllowFormsFill = value;
            }
        }

        public bool AllowAssembleDocument
        {
            get
            {
                return this.security.AllowAssembleDocument;
            }
            set
            {
                this.security.AllowAssembleDocument = value;
            }
        }

        public bool AllowExtractContent
        {
            get
            {
                return this.security.AllowExtractContent;
            }
            set
            {
                this.security.AllowExtractContent = value;
            }
        }

        public bool AllowAccessibilityExtractContent
        {
            get
            {
                return this.security.AllowAccessibilityExtractContent;
            }
            set
            {
                this.security.AllowAccessibilityExtractContent = value;
            }
        }
    }
}

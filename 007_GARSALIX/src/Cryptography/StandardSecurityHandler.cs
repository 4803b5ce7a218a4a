using System;			// Math, Array
using System.Text;		// System.Text.Encoding
using System.IO;		// MemoryStream
using System.Security.Cryptography;	// HashAlgorithm implementations, RandomNumberGenerator
using GARSALIX.Components.PDFEngine.PDFObjects;	// PdfDictionary, PdfName, PdfStreamObject, PdfNumber

using SymmetricTransform = System.Security.Cryptography.MD5CryptoServiceProvider;
namespace Cryptography
{
	/// <summary>
	/// Contains logic that defines encryption technique for Standard Security Handler.
	/// </summary>
	internal class StandardSecurityHandler
	{
		// The "encrypt metadata" flag /EncryptMetadata
		bool localizeMetadata;

		// The chosen encryption algorithm to be used. (RC4, AES-128, AES-256)
		EncryptionMethod localEncryptionAlgo;

		//	The user password bytes.
		byte[] localPaddedUserPass;

		//	The owner password bytes.
		byte[] localPaddedOwnerPass;

		//	The unicode AES-256 user password.
		string unicodeUserP;

		//	The unicode AES-256 owner password.
		string unicodeOwnerP;

		// The key size in bits.
		KeyBits localKeySize;

		// Granting permission to print the document. Low-quality print if FullQualityPrint set to <b>false</b>.
		bool allowPrint;

		// Granting permission to print the document in high quality.
		bool allowPrintHiQuality;

		// Granting permission to modify document.
		bool allowModifyDocument;

		// Granting permission to add or modify annotations and fill in forms.
		bool allowEditfillForm;

		// Granting permission to fill in form fields.
		bool allowFillForm;

		// Granting permission to assemble the document.
		bool allowAssembleDocument;

		// Granting permission to extract text and graphics.
		bool allowExtractContents;

		// Granting permission to extract text and graphics in support for accessibility to disable users.
		bool allowAccessibilityExtractContents;

		object localKey;

		// The AES-256 file encryption key
		private byte[] fileEncryptionKey;

		// Contains the revision value of the algorithm (/R)
		int localRevValue;

		//	Indicates permissions to be granted by the encryption dictionary.
		long localPermissions;

		// Contains the key length in bytes
		private int keyLength;

		// The file's /ID
		private byte[] localID;

		// The effective encryption key
		private byte[] encryptionKey;

		// Contains the number of bytes of the object keys
		private int objectKeyLength;

		// An MD5 context
		private SymmetricTransform md5;

		// The /UE entry
		private byte[] userEncryptionKey;

		// The /OE entry
		private byte[] ownerEncryptionKey;

		// The /Perms entry
		private byte[] perms;

		/// <summary>
		/// The padding string used to pad passwords to 32 bytes.
		/// </summary>
		private byte[] padding = new byte[] { 0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08, 0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A };
		/// <summary>
		/// The bytes "sAlT" appended to the object key for AES-128.
		/// </summary>
		private byte[] aesSalt = { 0x73, 0x41, 0x6C, 0x54 };
		/// <summary>
		/// The RC4 state (<b>sbox</b>) used during encryption.
		/// </summary>
		private byte[] rc4State = new byte[256];

		// The /O entry
		private byte[] ownerHash = new byte[32];
		// The padded owner password
		private byte[] ownerPad = new byte[32];
		// The /U entry
		private byte[] userHash = new byte[32];
		// The padded user password
		private byte[] userPad = new byte[32];

		/// <summary>
		/// Default constructor
		/// </summary>
		public	StandardSecurityHandler()
		{
			// Initialize defaults, set user and owner password to null
			allowPrint = true;
			allowPrintHiQuality = true;
			allowModifyDocument = true;
			allowEditfillForm = true;
			allowFillForm = true;
			allowAssembleDocument = true;
			allowExtractContents = true;
			allowAccessibilityExtractContents = true;
			localPaddedUserPass = null;
			localPaddedOwnerPass = null;
			localKeySize = KeyBits.Bits128;
			localEncryptionAlgo = EncryptionMethod.RC4;
			keyLength = 16;
			localizeMetadata = true;
			localKey = new object();
		}

		/// <summary>
		/// Encrypt metadata, default=true.
		/// </summary>
		/// <value>True if metadata is encrypted.</value>
		public bool EncryptMetadata
		{
			get
			{
				return this.localizeMetadata;
			}
			set
			{
				this.localizeMetadata = value;
			}
		}

		/// <summary>
		/// The encryption algorithm to use for implementing the encryption.
		/// </summary>
		public EncryptionMethod EncryptionAlgorithm
		{
			get
			{
				return this.localEncryptionAlgo;
			}
			set
			{
				if (this.localEncryptionAlgo != value)
				{
					this.localEncryptionAlgo = value;
					if (this.localEncryptionAlgo == EncryptionMethod.AES128) this.KeySize = KeyBits.Bits128;
					if (this.localEncryptionAlgo == EncryptionMethod.RC4) if (this.localKeySize == KeyBits.Bits256) this.KeySize = KeyBits.Bits128;
				}
			}
		}

		/// <summary>
		/// The user password bytes.
		/// </summary>
		public byte[] UserPassword
		{
			get
			{
				return this.localPaddedUserPass;
			}
			set
			{
				this.localPaddedUserPass = value;
			}
		}

		/// <summary>
		/// The owner password bytes. When empty, the user password is used.
		/// </summary>
		/// <seealso cref="UserPassword"/>
		public byte[] OwnerPassword
		{
			get
			{
				return this.localPaddedOwnerPass;
			}
			set
			{
				this.localPaddedOwnerPass = value;
			}
		}

		/// <summary>
		/// The unicode user password used by AES-256 encryption.
		/// </summary>
		/// <value>Unicode AES-256 user password.</value>
		public string UnicodeUserPassword
		{
			get
			{
				return this.unicodeUserP;
			}
			set
			{
				this.unicodeUserP = value;
			}
		}

		/// <summary>
		/// The unicode owner password used by AES-256 encryption.
		/// </summary>
		/// <value>Unicode AES-256 owner password.</value>
		/// <seealso cref="UnicodeUserPassword"/>
		public string UnicodeOwnerPassword
		{
			get
			{
				return this.unicodeOwnerP;
			}
			set
			{
				this.unicodeOwnerP = value;
			}
		}

		/// <summary>
		/// The effective key size, in bits.
		/// </summary>
		public KeyBits KeySize
		{
			get
			{
				return this.localKeySize;
			}
			set
			{
				if (this.localEncryptionAlgo == EncryptionMethod.AES128 && value == KeyBits.Bits40) throw new ArgumentOutOfRangeException("KeySize", "AES encryption supports only 128bit and 256bit keys.");
				if (this.localEncryptionAlgo == EncryptionMethod.RC4 && value == KeyBits.Bits256) throw new ArgumentOutOfRangeException("KeySize", "RC4 encryption supports only 40bit and 128bit keys.");
				this.localKeySize = value;
				this.keyLength = ((int)this.localKeySize) / 8;
			}
		}

		/// <summary>
		/// Permission to print the document. <b>True</b> for printing.
		/// </summary>
		/// <value>True if document is allowed to print.</value>
		public bool AllowPrint
		{
			get
			{
				return this.allowPrint;
			}
			set
			{
				this.allowPrint = value;
			}
		}

		/// <summary>
		/// Specifies the degree to which the document's contents can be printed when printing is supported.
		/// <b>False</b> value indicates low-quality print.
		/// </summary>
		/// <value>True if printing has high quality.</value>
		/// <seealso cref="AllowPrint"/>
		public bool FullQualityPrint
		{
			get
			{
				return this.allowPrintHiQuality;
			}
			set
			{
				this.allowPrintHiQuality = value;
			}
		}

		/// <summary>
		/// Permission to modify the document by operations other than those controlled by the other permissions.
		/// </summary>
		/// <value><b>True</b> for allowed modification.</value>
		public bool AllowModifyDocument
		{
			get
			{
				return this.allowModifyDocument;
			}
			set
			{
				this.allowModifyDocument = value;
			}
		}

		/// <summary>Permission to add or modify annotations and fill in form fields.</summary>
		/// <value>True if editing is allowed.</value>
		public bool AllowInteractiveEdit { get { return this.allowEditfillForm; } set { this.allowEditfillForm = value; } }
		/// <summary>Permission to fill in existing form fields.</summary>
		/// <value>True if filling form is allowed.</value>
		public bool AllowFormsFill { get { return this.allowFillForm; } set { this.allowFillForm = value; } }
		/// <summary>Permission to insert, rotate, or delete pages and create bookmarks or thumbnail images.</summary>
		/// <value>True if the document could be assembled.</value>
		public bool AllowAssembleDocument { get { return this.allowAssembleDocument; } set { this.allowAssembleDocument = value; } }
		/// <summary>Permission to extract text and graphics from the document.</summary>
		/// <value>True for content extraction.</value>
		public bool AllowExtractContent { get { return this.allowExtractContents; } set { this.allowExtractContents = value; } }
		/// <summary>Permission to extract text and graphics in support of accessibility.</summary>
		/// <value>True if extraction for accessibility is allowed.</value>
		public bool AllowAccessibilityExtractContent { get { return this.allowAccessibilityExtractContents; } set { this.allowAccessibilityExtractContents = value; } }

		/// <summary>The revision of the algorithm (/R).</summary>
		/// <value>Revision value.</value>
		internal int Revision
		{
			get
			{
				return this.localRevValue;
			}
			set
			{
				this.localRevValue = value;
			}
		}

		/// <summary>Contains the encryption dictionary /P permissions.</summary>
		internal long Permissions
		{
			get
			{
				return this.localPermissions;
			}
			set
			{
				this.localPermissions = value;
			}
		}

		/// <summary>The key length in bytes.</summary>
		internal int KeyLengthBytes
		{
			set
			{
				this.keyLength = value;
			}
		}

		/// <summary>The /P permissions; computed from the permission flags when none were set.</summary>
		internal long ComputePermissionBits
		{
			get
			{
				if (this.localPermissions == 0)
				{
					long prm = 0xFFFFF0C0;
					if (this.allowPrint)
					{
						prm += 4;
						if (this.allowPrintHiQuality) prm += 2048;
					}

					if (this.allowModifyDocument) prm += 8;
					if (this.allowExtractContents) prm += 16;
					if (this.allowEditfillForm) prm += 32;
					if (this.allowFillForm) prm += 256;
					if (this.allowAccessibilityExtractContents) prm += 512;
					if (this.allowAssembleDocument) prm += 1024;
					return prm;
				}
				return this.localPermissions;
			}
		}

		/// <summary>
		/// The "document ID" from the trailer dictionary /ID.
		/// </summary>
		internal byte[] FileId
		{
			set
			{
				this.localID = value;
			}
		}

		/// <summary>Computes the encryption keys and the /O, /U (and /OE, /UE, /Perms) entries.</summary>
		/// <param name="ownerValue">An existing /O value, or null to compute it.</param>
		internal void ComputeEncryptionKeys(byte[] ownerValue)
		{
			this.md5 = new SymmetricTransform();
			// RC4 with unencrypted metadata is written as V4/R4 with a 128-bit key (see
			// BuildEncryptDictionary), so the keys of a save are derived at that size; a file
			// read (ownerValue given) keeps the size of its /Length.
			if (ownerValue == null && this.localEncryptionAlgo == EncryptionMethod.RC4 && !this.localizeMetadata) this.KeySize = KeyBits.Bits128;

			if (this.localKeySize != KeyBits.Bits256)
			{
				// Pad the passwords
				this.PadPasswords();
				// Compute the /O entry
				this.ComputeOwnerHash(ownerValue);
				// Compute the file encryption key
				this.ComputeEncryptionKey();
				// Compute the /U entry
				this.ComputeUserHash();
				// Set the number of bytes of the object keys
				this.objectKeyLength = Math.Min(this.keyLength + 5, 16);
			}
			else
			{
				// Create random file encryption key (32 random key bytes)
				this.fileEncryptionKey = new byte[32];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(this.fileEncryptionKey);

				this.CreateUserKeys(this.fileEncryptionKey);
				this.CreateOwnerKeys(this.fileEncryptionKey);
				this.CreatePerms(this.fileEncryptionKey);
			}
		}

		/// <summary>Create the /U and /UE entries.</summary>
		/// <param name="tempKey">The file encryption key.</param>
		private void CreateUserKeys(byte[] tempKey)
		{
			// Convert the unicode user password (truncated to 127 bytes of input) to a byte[] array
			string unicodeUserP = this.unicodeUserP.Normalize(System.Text.NormalizationForm.FormKC);
			byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(unicodeUserP);

			int strLength = utf8Bytes.Length > 127 ? 127 : utf8Bytes.Length;

			// Create 16 bytes of random salt (validation salt and key salt)
			byte[] key_value = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(key_value);

			// Password followed by the validation salt
			byte[] userPassword = new byte[strLength + 8];
			Array.Copy(utf8Bytes, 0, userPassword, 0, strLength);
			Array.Copy(key_value, 0, userPassword, strLength, 8);

			// Hash it
			SHA256Managed sha = new SHA256Managed();
			byte[] validationSalt = sha.ComputeHash(userPassword);

			if (this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				validationSalt = this.ComputeHashR6(utf8Bytes, validationSalt, null);
			}

			// Concatenate hash and salts
			this.userHash = new byte[48];
			Array.Copy(validationSalt, 0, this.userHash, 0, validationSalt.Length);
			Array.Copy(key_value, 0, this.userHash, validationSalt.Length, key_value.Length);

			// Password followed by the key salt
			userPassword = new byte[strLength + 8];
			Array.Copy(utf8Bytes, 0, userPassword, 0, strLength);
			Array.Copy(key_value, 8, userPassword, strLength, 8);

			validationSalt = sha.ComputeHash(userPassword);

			if (this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				validationSalt = this.ComputeHashR6(utf8Bytes, validationSalt, null);
			}

			// AES-256 in CBC mode with an IV of zero
			byte[] IV = new byte[16];

			AesCbcEncryptor cipher = new AesCbcEncryptor();
			cipher.Init(true, IV, validationSalt);

			// Encrypt tempKey
			this.userEncryptionKey = new byte[32];
			cipher.ProcessBlock(tempKey, 0, this.userEncryptionKey, 0);
			cipher.ProcessBlock(tempKey, 16, this.userEncryptionKey, 16);
		}

		/// <summary>Create the /O and /OE entries.</summary>
		/// <param name="tempKey">The file encryption key.</param>
		private void CreateOwnerKeys(byte[] tempKey)
		{
			// Convert the unicode owner password (truncated to 127 bytes of input) to a byte[] array
			string unicodeOwnerP = this.unicodeOwnerP.Normalize(System.Text.NormalizationForm.FormKC);
			byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(unicodeOwnerP);

			int strLength = utf8Bytes.Length > 127 ? 127 : utf8Bytes.Length;

			// Create 16 bytes of random salt (validation salt and key salt)
			byte[] key_value = new byte[16];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(key_value);

			// Password, validation salt and /U
			byte[] ownerPassword = new byte[strLength + 8 + this.userHash.Length];
			Array.Copy(utf8Bytes, 0, ownerPassword, 0, strLength);
			Array.Copy(key_value, 0, ownerPassword, strLength, 8);
			Array.Copy(this.userHash, 0, ownerPassword, strLength + 8, this.userHash.Length);

			// Hash it
			SHA256Managed sha = new SHA256Managed();
			byte[] validationSalt = sha.ComputeHash(ownerPassword);

			if (this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				validationSalt = this.ComputeHashR6(utf8Bytes, validationSalt, this.userHash);
			}

			// Concatenate hash and salts
			this.ownerHash = new byte[48];
			Array.Copy(validationSalt, 0, this.ownerHash, 0, validationSalt.Length);
			Array.Copy(key_value, 0, this.ownerHash, validationSalt.Length, key_value.Length);

			// Password, key salt and /U
			ownerPassword = new byte[strLength + 8 + this.userHash.Length];
			Array.Copy(utf8Bytes, 0, ownerPassword, 0, strLength);
			Array.Copy(key_value, 8, ownerPassword, strLength, 8);
			Array.Copy(this.userHash, 0, ownerPassword, strLength + 8, this.userHash.Length);

			validationSalt = sha.ComputeHash(ownerPassword);

			if (this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				validationSalt = this.ComputeHashR6(utf8Bytes, validationSalt, this.userHash);
			}

			// AES-256 in CBC mode with an IV of zero
			byte[] IV = new byte[16];

			AesCbcEncryptor cipher = new AesCbcEncryptor();
			cipher.Init(true, IV, validationSalt);

			// Encrypt tempKey
			this.ownerEncryptionKey = new byte[32];
			cipher.ProcessBlock(tempKey, 0, this.ownerEncryptionKey, 0);
			cipher.ProcessBlock(tempKey, 16, this.ownerEncryptionKey, 16);
		}

		/// <summary>Create the /Perms entry.</summary>
		/// <param name="fileKey">The file encryption key.</param>
		private void CreatePerms(byte[] fileKey)
		{
			byte[] block = new byte[16];
			long permissions = this.ComputePermissionBits;
			for (int i = 0; i < 8; i++) block[i] = (byte)(permissions >> 8 * i & 0xFF);
			block[8] = this.localizeMetadata ? (byte)'T' : (byte)'F';
			block[9] = (byte)'a';
			block[10] = (byte)'d';
			block[11] = (byte)'b';

			// Random filler bytes
			byte[] filler = new byte[4];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(filler);
			Array.Copy(filler, 0, block, 12, filler.Length);

			this.perms = new byte[16];
			AesEcbEncryptor aes = new AesEcbEncryptor();
			aes.Init(true, fileKey);
			aes.ProcessBlock(block, 0, this.perms, 0);
		}

		/// <summary>Pads the user and owner passwords to 32 bytes.</summary>
		private void PadPasswords()
		{
			if (this.localPaddedUserPass == null) Array.Copy(this.padding, 0, this.userPad, 0, 32);
			else
			{
				Array.Copy(this.localPaddedUserPass, 0, this.userPad, 0, Math.Min(this.localPaddedUserPass.Length, 32));
				if (this.localPaddedUserPass.Length < 32) Array.Copy(this.padding, 0, this.userPad, this.localPaddedUserPass.Length, 32 - this.localPaddedUserPass.Length);
			}

			// Without an owner password the user password is used
			if (this.localPaddedOwnerPass == null || this.localPaddedOwnerPass.Length == 0)
			{
				Array.Copy(this.userPad, 0, this.ownerPad, 0, 32);
				return;
			}

			Array.Copy(this.localPaddedOwnerPass, 0, this.ownerPad, 0, Math.Min(this.localPaddedOwnerPass.Length, 32));
			if (this.localPaddedOwnerPass.Length < 32) Array.Copy(this.padding, 0, this.ownerPad, this.localPaddedOwnerPass.Length, 32 - this.localPaddedOwnerPass.Length);
		}

		/// <summary>Computes the file encryption key for RC4 and AES-128.</summary>
		private void ComputeEncryptionKey()
		{
			this.encryptionKey = new byte[this.keyLength];

			MemoryStream stream = new MemoryStream();
			stream.Write(this.userPad, 0, this.userPad.Length);
			stream.Write(this.ownerHash, 0, this.ownerHash.Length);

			long permissions = this.ComputePermissionBits;
			byte[] p = new byte[4];
			p[0] = (byte)permissions;
			p[1] = (byte)(permissions >> 8);
			p[2] = (byte)(permissions >> 16);
			p[3] = (byte)(permissions >> 24);
			stream.Write(p, 0, 4);

			if (this.localID != null) stream.Write(this.localID, 0, this.localID.Length);

			if (!this.localizeMetadata)
			{
				stream.WriteByte(0xFF);
				stream.WriteByte(0xFF);
				stream.WriteByte(0xFF);
				stream.WriteByte(0xFF);
			}

			byte[] hash = this.md5.ComputeHash(stream.ToArray());
			Array.Copy(hash, 0, this.encryptionKey, 0, this.encryptionKey.Length);

			if (this.localKeySize == KeyBits.Bits128 || this.localRevValue == 3)
			{
				for (int i = 0; i < 50; i++)
				{
					Array.Copy(this.md5.ComputeHash(this.encryptionKey), 0, this.encryptionKey, 0, this.encryptionKey.Length);
					this.md5.Initialize();
				}
			}
		}

		/// <summary>Computes the /O entry, or takes the given one.</summary>
		/// <param name="ownerValue">An existing /O value, or null.</param>
		private void ComputeOwnerHash(byte[] ownerValue)
		{
			if (ownerValue == null)
			{
				byte[] hash = this.md5.ComputeHash(this.ownerPad);
				if (this.localKeySize == KeyBits.Bits128 || this.localRevValue == 3)
				{
					for (int i = 0; i < 50; i++) hash = this.md5.ComputeHash(hash);
				}

				byte[] key = new byte[this.keyLength];
				Array.Copy(hash, 0, key, 0, key.Length);

				this.Rc4Init(key, 0, key.Length);
				this.Rc4Crypt(this.userPad, 0, this.ownerHash.Length, this.ownerHash);

				if (this.localKeySize != KeyBits.Bits128 && this.localRevValue != 3) return;

				for (int i = 1; i < 20; i++)
				{
					for (int j = 0; j < key.Length; j++) key[j] = (byte)(hash[j] ^ i);
					this.Rc4Init(key, 0, key.Length);
					this.Rc4Crypt(this.ownerHash, 0, this.ownerHash.Length, this.ownerHash);
				}
				return;
			}

			Array.Copy(ownerValue, 0, this.ownerHash, 0, this.ownerHash.Length);
		}

		/// <summary>Computes the /U entry for RC4 and AES-128.</summary>
		private void ComputeUserHash()
		{
			if (this.localKeySize == KeyBits.Bits128 || this.localRevValue == 3)
			{
				MemoryStream stream = new MemoryStream();
				stream.Write(this.padding, 0, this.padding.Length);
				if (this.localID != null) stream.Write(this.localID, 0, this.localID.Length);

				byte[] hash = this.md5.ComputeHash(stream.ToArray());
				Array.Copy(hash, 0, this.userHash, 0, 16);

				this.Rc4Init(this.encryptionKey, 0, this.encryptionKey.Length);
				this.Rc4Crypt(this.userHash, 0, this.userHash.Length, this.userHash);

				for (int i = 1; i < 20; i++)
				{
					for (int j = 0; j < this.encryptionKey.Length; j++) hash[j] = (byte)(this.encryptionKey[j] ^ i);
					this.Rc4Init(hash, 0, this.encryptionKey.Length);
					this.Rc4Crypt(this.userHash, 0, 16, this.userHash);
				}

				// Arbitrary padding of the remaining bytes
				Random rnd = new Random();
				for (int i = 16; i < 32; i++) this.userHash[i] = (byte)rnd.Next(256);
				return;
			}

			this.Rc4Init(this.encryptionKey, 0, this.encryptionKey.Length);
			this.Rc4Crypt(this.padding, 0, this.padding.Length, this.userHash);
		}

		/// <summary>Computes the key of an object from its number and generation.</summary>
		private byte[] ComputeObjectKey(int objectNumber, int generation)
		{
			byte[] objectId = new byte[5];
			objectId[0] = (byte)objectNumber;
			objectId[1] = (byte)(objectNumber >> 8);
			objectId[2] = (byte)(objectNumber >> 16);
			objectId[3] = (byte)generation;
			objectId[4] = (byte)(generation >> 8);

			MemoryStream stream = new MemoryStream();
			stream.Write(this.encryptionKey, 0, this.encryptionKey.Length);
			stream.Write(objectId, 0, objectId.Length);
			if (this.localEncryptionAlgo == EncryptionMethod.AES128) stream.Write(this.aesSalt, 0, this.aesSalt.Length);

			byte[] hash = this.md5.ComputeHash(stream.ToArray());
			byte[] key = new byte[this.objectKeyLength];
			Array.Copy(hash, 0, key, 0, this.objectKeyLength);
			return key;
		}

		/// <summary>Initializes the RC4 state with a key.</summary>
		private void Rc4Init(byte[] key, int offset, int length)
		{
			if (key == null || key.Length == 0) return;

			int keyIndex = 0;
			int j = 0;
			for (int i = 0; i < 256; i++) this.rc4State[i] = (byte)i;
			for (int i = 0; i < 256; i++)
			{
				j = (key[keyIndex + offset] + this.rc4State[i] + j) & 255;
				byte temp = this.rc4State[i];
				this.rc4State[i] = this.rc4State[j];
				this.rc4State[j] = temp;
				keyIndex = (keyIndex + 1) % length;
			}
		}

		/// <summary>Encrypts or decrypts bytes with the current RC4 state.</summary>
		private void Rc4Crypt(byte[] input, int offset, int length, byte[] output)
		{
			int end = length + offset;
			int x = 0;
			int y = 0;
			for (int i = offset; i < end; i++)
			{
				x = (x + 1) & 255;
				y = (this.rc4State[x] + y) & 255;
				byte temp = this.rc4State[x];
				this.rc4State[x] = this.rc4State[y];
				this.rc4State[y] = temp;
				output[i - offset] = (byte)(input[i] ^ this.rc4State[(this.rc4State[x] + this.rc4State[y]) & 255]);
			}
		}

		/// <summary>Checks the user password against the /U entry.</summary>
		/// <param name="userValue">The /U entry.</param>
		/// <param name="ownerValue">The /O entry.</param>
		internal bool CheckUserPassword(byte[] userValue, byte[] ownerValue)
		{
			bool result = true;

			if (this.localKeySize == KeyBits.Bits256)
			{
				if (userValue == null || userValue.Length < 40) return false;

				byte[] validationSalt = new byte[8];
				Array.Copy(userValue, 32, validationSalt, 0, 8);

				string unicodeStr = this.unicodeUserP.Normalize(System.Text.NormalizationForm.FormKC);
				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(unicodeStr);

				int strLength = utf8Bytes.Length > 127 ? 127 : utf8Bytes.Length;

				byte[] hashInput = new byte[strLength + 8];
				Array.Copy(utf8Bytes, 0, hashInput, 0, strLength);
				Array.Copy(validationSalt, 0, hashInput, strLength, 8);

				SHA256Managed sha = new SHA256Managed();
				byte[] hash = sha.ComputeHash(hashInput);

				if (this.localRevValue == 6)
				{
					if (strLength < utf8Bytes.Length)
					{
						byte[] unicodes = new byte[strLength];
						Buffer.BlockCopy(utf8Bytes, 0, unicodes, 0, strLength);
						utf8Bytes = unicodes;
					}
					hash = this.ComputeHashR6(utf8Bytes, hash, null);
				}

				for (int i = 0; i < 32; i++)
				{
					if (userValue[i] != hash[i])
					{
						result = false;
						break;
					}
				}
			}
			else
			{
				if (ownerValue != null && ownerValue.Length < 32) return false;

				if (this.localPaddedUserPass == null && this.unicodeUserP != null) this.localPaddedUserPass = System.Text.Encoding.UTF8.GetBytes(this.unicodeUserP);

				this.ComputeEncryptionKeys(ownerValue);

				int length = (this.localKeySize == KeyBits.Bits128 || this.localRevValue == 3) ? 16 : 32;
				if (userValue == null || userValue.Length < length) return false;
				for (int i = 0; i < length; i++)
				{
					if (userValue[i] != this.userHash[i])
					{
						result = false;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>Checks the owner password against the /O entry.</summary>
		/// <param name="userValue">The /U entry.</param>
		/// <param name="ownerValue">The /O entry.</param>
		internal bool CheckOwnerPassword(byte[] userValue, byte[] ownerValue)
		{
			if (this.localKeySize == KeyBits.Bits256)
			{
				if (ownerValue == null || ownerValue.Length < 40 || userValue == null || userValue.Length < 48) return false;

				byte[] validationSalt = new byte[8];
				Array.Copy(ownerValue, 32, validationSalt, 0, 8);

				string unicodeStr = this.unicodeOwnerP.Normalize(System.Text.NormalizationForm.FormKC);
				byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(unicodeStr);

				int strLength = utf8Bytes.Length > 127 ? 127 : utf8Bytes.Length;

				byte[] hashInput = new byte[strLength + 8 + 48];
				Array.Copy(utf8Bytes, 0, hashInput, 0, strLength);
				Array.Copy(validationSalt, 0, hashInput, strLength, 8);
				Array.Copy(userValue, 0, hashInput, strLength + 8, 48);

				SHA256Managed sha = new SHA256Managed();
				byte[] hash = sha.ComputeHash(hashInput);

				if (this.localRevValue == 6)
				{
					if (userValue.Length > 48)
					{
						byte[] userBuf = new byte[48];
						Buffer.BlockCopy(userValue, 0, userBuf, 0, 48);
						userValue = userBuf;
					}

					if (strLength < utf8Bytes.Length)
					{
						byte[] unicodes = new byte[strLength];
						Buffer.BlockCopy(utf8Bytes, 0, unicodes, 0, strLength);
						utf8Bytes = unicodes;
					}

					hash = this.ComputeHashR6(utf8Bytes, hash, userValue);
				}

				bool result = true;
				for (int i = 0; i < 32; i++)
				{
					if (ownerValue[i] != hash[i])
					{
						result = false;
						break;
					}
				}
				return result;
			}

			if (ownerValue == null || ownerValue.Length < 32) return false;

			if (this.localPaddedOwnerPass == null && this.unicodeOwnerP != null) this.localPaddedOwnerPass = System.Text.Encoding.UTF8.GetBytes(this.unicodeOwnerP);

			this.md5 = new SymmetricTransform();
			this.PadPasswords();

			byte[] ownerKeyHash = this.md5.ComputeHash(this.ownerPad);
			if (this.localKeySize == KeyBits.Bits128 || this.localRevValue == 3)
			{
				for (int i = 0; i < 50; i++) ownerKeyHash = this.md5.ComputeHash(ownerKeyHash);
			}

			byte[] key = new byte[this.localKeySize == KeyBits.Bits128 ? 16 : 5];
			Array.Copy(ownerKeyHash, 0, key, 0, key.Length);

			// Recover the user password from /O
			byte[] userPassword = new byte[32];
			if (this.localKeySize == KeyBits.Bits40 && this.localRevValue != 3)
			{
				this.Rc4Init(key, 0, key.Length);
				this.Rc4Crypt(ownerValue, 0, userPassword.Length, userPassword);
			}
			else
			{
				Array.Copy(ownerValue, 0, userPassword, 0, userPassword.Length);
				for (int i = 19; i >= 0; i--)
				{
					for (int j = 0; j < key.Length; j++) key[j] = (byte)(ownerKeyHash[j] ^ i);
					this.Rc4Init(key, 0, key.Length);
					this.Rc4Crypt(userPassword, 0, userPassword.Length, userPassword);
				}
			}

			this.localPaddedUserPass = userPassword;
			return this.CheckUserPassword(userValue, ownerValue);
		}

		/// <summary>Encrypts the data of an object.</summary>
		internal byte[] EncryptData(byte[] data, int objectNumber, int generation)
		{
			byte[] result = null;

			if (this.localEncryptionAlgo == EncryptionMethod.RC4)
			{
				byte[] key = this.ComputeObjectKey(objectNumber, generation);
				this.Rc4Init(key, 0, key.Length);
				result = new byte[data.Length];
				this.Rc4Crypt(data, 0, data.Length, result);
			}
			else if (this.localEncryptionAlgo == EncryptionMethod.AES128 || this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				// Random initialization vector
				byte[] iv = new byte[16];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(iv);

				byte[] key = this.localKeySize == KeyBits.Bits128 ? this.ComputeObjectKey(objectNumber, generation) : this.fileEncryptionKey;
				CipherTransform cipher = new CipherTransform(true, key, iv);
				result = cipher.TransformAll(data);
			}

			return result;
		}

		/// <summary>Decrypts the data of an object; returns null when AES data can't be decrypted.</summary>
		internal byte[] DecryptData(byte[] data, int objectNumber, int generation)
		{
			byte[] result = null;

			if (this.localEncryptionAlgo == EncryptionMethod.RC4)
			{
				byte[] key = this.ComputeObjectKey(objectNumber, generation);
				this.Rc4Init(key, 0, key.Length);
				result = new byte[data.Length];
				this.Rc4Crypt(data, 0, data.Length, result);
			}
			else if (this.localEncryptionAlgo == EncryptionMethod.AES128 || this.localEncryptionAlgo == EncryptionMethod.AES256)
			{
				if (data.Length > 16)
				{
					// The first 16 bytes are the initialization vector
					byte[] iv = new byte[16];
					Array.Copy(data, 0, iv, 0, iv.Length);
					byte[] encrypted = new byte[data.Length - iv.Length];
					Array.Copy(data, iv.Length, encrypted, 0, encrypted.Length);

					byte[] key = this.localKeySize == KeyBits.Bits128 ? this.ComputeObjectKey(objectNumber, generation) : this.fileEncryptionKey;
					CipherTransform cipher = new CipherTransform(false, key, iv);
					try
					{
						result = cipher.TransformAll(encrypted);
					}
					catch
					{
					}
				}
			}

			return result;
		}

		/// <summary>Recovers the AES-256 file encryption key from the /UE or /OE entry using the unicode password.</summary>
		/// <param name="isUser">True to use the user password, false for the owner password.</param>
		/// <param name="userValue">The /U entry.</param>
		/// <param name="userKeyEncryptionKey">The /UE entry.</param>
		/// <param name="ownerValue">The /O entry.</param>
		/// <param name="ownerKeyEncryptionKey">The /OE entry.</param>
		/// <param name="permsValue">The /Perms entry.</param>
		internal void RecoverFileKey(bool isUser, byte[] userValue, byte[] userKeyEncryptionKey, byte[] ownerValue, byte[] ownerKeyEncryptionKey, byte[] permsValue)
		{
			// Owner key salt is bytes 40-48 of /O
			// User key salt is bytes 40-48 of /U

			byte[] tempBuf = new byte[8]; // Key salt
			byte[] permsBuf = new byte[16];
			byte[] hashInput = null;
			byte[] cryptFilter = null;

			if (userValue == null || userValue.Length < 48) throw new ArgumentException("/U entry is too short", "userValue");
			if (isUser && (userKeyEncryptionKey == null || userKeyEncryptionKey.Length < 32)) throw new ArgumentException("/UE entry is too short", "userKeyEncryptionKey");
			if (!isUser && (ownerValue == null || ownerValue.Length < 48)) throw new ArgumentException("/O entry is too short", "ownerValue");
			if (!isUser && (ownerKeyEncryptionKey == null || ownerKeyEncryptionKey.Length < 32)) throw new ArgumentException("/OE entry is too short", "ownerKeyEncryptionKey");
			if (permsValue == null || permsValue.Length < 16) throw new ArgumentException("/Perms entry is too short", "permsValue");

			// Get password string
			string unicodePassword = isUser ? this.UnicodeUserPassword : this.UnicodeOwnerPassword;
			if (unicodePassword == null) unicodePassword = "";

			// Convert the password (truncated to 127 bytes of input) to a byte[] array
			string unicodeStr = unicodePassword.Normalize(System.Text.NormalizationForm.FormKC);
			byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(unicodeStr);

			int strLength = utf8Bytes.Length > 127 ? 127 : utf8Bytes.Length;

			// truncate /U to 48 bytes
			if (userValue.Length > 48)
			{
				byte[] inputBufB = new byte[48];
				Buffer.BlockCopy(userValue, 0, inputBufB, 0, 48);
				userValue = inputBufB;
			}

			// truncate the password to 127 bytes
			if (strLength < utf8Bytes.Length)
			{
				byte[] unicodes = new byte[strLength];
				Buffer.BlockCopy(utf8Bytes, 0, unicodes, 0, strLength);
				utf8Bytes = unicodes;
			}

			// For the user key
			if (isUser)
			{
				cryptFilter = userKeyEncryptionKey;
				Array.Copy(userValue, 40, tempBuf, 0, 8);

				hashInput = new byte[strLength + 8];
				Array.Copy(utf8Bytes, 0, hashInput, 0, strLength);
				Array.Copy(tempBuf, 0, hashInput, strLength, 8);
			}
			// For the owner key
			else
			{
				cryptFilter = ownerKeyEncryptionKey;
				Array.Copy(ownerValue, 40, tempBuf, 0, 8);

				hashInput = new byte[strLength + 8 + 48];
				Array.Copy(utf8Bytes, 0, hashInput, 0, strLength);
				Array.Copy(tempBuf, 0, hashInput, strLength, 8);
				Array.Copy(userValue, 0, hashInput, strLength + 8, 48);
			}

			SHA256Managed sha = new SHA256Managed();
			byte[] hash = sha.ComputeHash(hashInput);

			if (this.Revision == 6)
			{
				if (isUser) hash = this.ComputeHashR6(utf8Bytes, hash, null);
				else hash = this.ComputeHashR6(utf8Bytes, hash, userValue);
			}

			// AES-256 in CBC mode with an IV of zero
			byte[] IV = new byte[16];

			AesCbcEncryptor cipher = new AesCbcEncryptor();
			cipher.Init(false, IV, hash);

			this.fileEncryptionKey = new byte[32];
			cipher.ProcessBlock(cryptFilter, 0, this.fileEncryptionKey, 0);
			cipher.ProcessBlock(cryptFilter, 16, this.fileEncryptionKey, 16);

			// Decrypt /Perms with the file encryption key
			AesEcbEncryptor disaes256 = new AesEcbEncryptor();
			disaes256.Init(false, this.fileEncryptionKey);
			disaes256.ProcessBlock(permsValue, 0, permsBuf, 0);
		}

		/// <summary>Computes the password hash of revision 6.</summary>
		/// <param name="password">The UTF-8 password.</param>
		/// <param name="hash">The initial SHA-256 hash.</param>
		/// <param name="userKey">The 48 bytes of /U for the owner, otherwise null.</param>
		/// <returns>The 32 byte hash.</returns>
		protected byte[] ComputeHashR6(byte[] password, byte[] hash, byte[] userKey)
		{
			HashAlgorithm[] hashs = new HashAlgorithm[3];

			hashs[0] = new System.Security.Cryptography.SHA256Managed(); // Hash output size: 256-bit
			hashs[1] = new SHA384Managed(); // 384-bit
			hashs[2] = new SHA512Managed(); // 512-bit

			byte[] inputBuf = new byte[64 * 1024];
			byte[] tempbuff = new byte[16];
			byte[] IV = new byte[16];

			int length = 0;
			int inputBytesLength = 1; // temp variable
			byte[] E = new byte[64 * 1024];

			for (int j = 0; j < 64 || j - 32 < E[inputBytesLength - 1]; j++)
			{
				length = 0; // reset every loop

				for (int i = 0; i < 64; i++)
				{
					Buffer.BlockCopy(password, 0, inputBuf, length, password.Length);
					length += password.Length;

					Buffer.BlockCopy(hash, 0, inputBuf, length, hash.Length);
					length += hash.Length;

					if (userKey != null)
					{
						Buffer.BlockCopy(userKey, 0, inputBuf, length, userKey.Length);
						length += userKey.Length;
					}
				}

				inputBytesLength = length;

				Buffer.BlockCopy(hash, 0, tempbuff, 0, 16);
				Buffer.BlockCopy(hash, 16, IV, 0, 16);

				// AES-128 in CBC mode: key is the first 16 bytes of the hash, IV the next 16 bytes
				AesCbcEncryptor disaes256 = new AesCbcEncryptor();
				disaes256.Init(true, IV, tempbuff);

				length = 0; // reset every loop
				while (length < inputBytesLength) { disaes256.ProcessBlock(inputBuf, length, E, length); length += 16; }

				int rem = 0;
				for (int i = 0; i < 16; i++)
				{
					rem += E[i];
					rem %= 3;
				}

				hash = hashs[rem].ComputeHash(E, 0, inputBytesLength);
			}

			// Return <= 32 byte array

			if (hash.Length > 32)
			{
				byte[] Hash = new byte[32];
				Buffer.BlockCopy(hash, 0, Hash, 0, 32);
				hash = Hash;
			}

			return hash;
		}

		/// <summary>
		/// Create and return the /Encrypt dictionary.
		/// </summary>
		/// <returns>Returns the encryption dictionary</returns>
		internal PdfStreamObject BuildEncryptDictionary()
		{
			string cfm;
			int length;
			int V;
			int R;

			// Check encryption algorithm, set encryption specifies
			if (this.localEncryptionAlgo == EncryptionMethod.RC4)
			{
				// RC4
				cfm = "/V2";

				if (!this.localizeMetadata)
				{
					length = 128;
					V = 4;
					R = 4;
				}
				else if (this.localKeySize == KeyBits.Bits128)
				{
					length = 128;
					V = 2;
					R = 3;
				}
				else
				{
					length = 40;
					V = 1;
					R = 2;
				}
			}
			else if (this.localKeySize == KeyBits.Bits256)
			{
				length = 256;
				V = 5;
				if (this.localEncryptionAlgo == EncryptionMethod.AES256) R = 6; else R = 5;
				cfm = "/AESV3";
			}
			else
			{
				length = 128;
				V = 4;
				R = 4;
				cfm = "/AESV2";
			}

			// The encryption dictionary
			PdfDictionary root = new PdfDictionary();

			root["/Filter"] = new PdfName("/Standard");
			root["/Length"] = new PdfNumber(length);
			root["/O"] = new PdfString(this.ownerHash);
			root["/U"] = new PdfString(this.userHash);

			if (this.ownerEncryptionKey != null) root["/OE"] = new PdfString(this.ownerEncryptionKey); // Encrypted owner key (32 bytes)
			if (this.userEncryptionKey != null) root["/UE"] = new PdfString(this.userEncryptionKey); // Encrypted user key (32 bytes)

			if (this.perms != null) root["/Perms"] = new PdfString(this.perms);
			root["/P"] = new PdfNumber((int)this.ComputePermissionBits);
			root["/V"] = new PdfNumber(V);
			root["/R"] = new PdfNumber(R);

			// /CF is only present if /V is 4 or 5
			if (V == 4 && R == 4 || V == 5 && (R == 5 || R == 6))
			{
				root["/StmF"] = new PdfName("/StdCF");
				root["/StrF"] = new PdfName("/StdCF");

				PdfDictionary cf1 = new PdfDictionary();
				// /V2: RC4
				// /AESV2: AES-128 (AES-CBC)
				// /AESV3: AES-256 (AES-CBC)
				cf1["/CFM"] = new PdfName(cfm);
				cf1["/AuthEvent"] = new PdfName("/DocOpen");
				cf1["/Length"] = new PdfNumber(length);

				// Crypt filters of the encryption dictionary
				PdfDictionary cfMethod = new PdfDictionary();

				cfMethod["/StdCF"] = cf1;
				root["/CF"] = cfMethod;
				if (!this.localizeMetadata) root["/EncryptMetadata"] = new PdfBoolean(false);
			}

			return new PdfStreamObject(root);
		}

	}
}

/*
 * Turns passwords, permission flags, algorithm and key size into the Standard security handler
 * entries of a PDF /Encrypt dictionary, then encrypts or decrypts object data. For 40- and 128-bit
 * keys SetupEncryption pads the passwords and derives O with MD5 and RC4. It then hashes the
 * padded user password, O, P and the document ID into the file key and derives U from that key.
 * For 256-bit keys it draws a random file key and wraps it into U/UE, O/OE and Perms. When
 * reading, the Validate methods and RecoverFileKeys rebuild the same key state from the stored
 * entries.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using GARSALIX.Components.PDF4NET.Cos;
using App.Buffers;
using App.CharTables;
using App.Utilities;
using ByteGrids;
using CosInternal;
using Images;

namespace GARSALIX.Components.PDF4NET.Security
{
    /// <summary>
    /// The PDF security manager that manages encryption and access related issues with adobe PDF documents.
    /// </summary>
    public class PDFSecurityManager
    {
        private bool encryptMetadata;
        private EncryptionAlgorithm _algorithm;
        private byte[] _userPassword;
        private byte[] _ownerPassword;
        private string _unicodeUserPassword;
        private string _unicodeOwnerPassword;
        private EncryptionKeySize _encryptionKeySize;
        private bool _allowPrint;
        private bool _allowFullQualityPrint;
        private bool _allowModifyDocument;
        private bool _allowInteractiveEdit;
        private bool _allowFormsFill;
        private bool _allowAssembleDocument;
        private bool _allowExtractContent;
        private bool _allowAccessibilityExtractContent;
        /// <summary>
        /// Thirty-two fixed bytes that ConcatenatePasswords uses to fill out a password shorter
        /// than 32 bytes and to replace a missing user password; ComputeEncryptionKeySource also
        /// hashes or encrypts them to produce U.
        /// </summary>
        private byte[] _initialUserPassword = new byte[] {
			0x28, 0xbf, 0x4e, 0x5e, 0x4e, 0x75, 0x8a, 0x41, 0x64, 0x00, 0x4e, 0x56, 0xff, 0xfa, 0x01, 0x08,
			0x2e, 0x2e, 0x00, 0xb6, 0xd0, 0x68, 0x3e, 0x80, 0x2f, 0x0c, 0xa9, 0xfe, 0x64, 0x53, 0x69, 0x7a};

        /// <summary>
        /// Appended to the MD5 input only when the algorithm is AES (enhanced too), so AES-128 and
        /// RC4 derive different object keys from the same file key.
        /// </summary>
        private byte[] salt = new byte[] { 0x73, 0x41, 0x6C, 0x54 /* sAlT */ };
        /// <summary>
        /// RC4 permutation shared by PrepareARC4Key and EncryptARC4. Every key setup overwrites it,
        /// so each RC4 pass must follow its own PrepareARC4Key call, and two passes on one instance
        /// cannot be interleaved or run concurrently.
        /// </summary>
        private byte[] _ARC4state = new byte[256];
        /// <summary>
        /// File key for 40- and 128-bit encryption, keyLength bytes long. ComputeHashOfKeys writes
        /// it and ComputeRC4Key mixes it with object numbers; the 256-bit path leaves it unset.
        /// </summary>
        private byte[] encryptionKeySource;

        /// <summary>
        /// Passwords padded or cut to exactly 32 bytes by ConcatenatePasswords; they are the inputs
        /// to the O, file key and U computations.
        /// </summary>
        private byte[] _paddedUserPassword = new byte[32];
        private byte[] _paddedOwnerPassword = new byte[32];
        /// <summary>
        /// Value of the /U entry: 32 bytes for 40- and 128-bit keys. The 256-bit path replaces it
        /// with a 48-byte array holding a 32-byte hash followed by two 8-byte salts.
        /// </summary>
        private byte[] _kUser = new byte[32];
        /// <summary>
        /// Value of the /O entry, laid out like _kUser; when reading, ConcatenateKeys copies the
        /// file's O into it.
        /// </summary>
        private byte[] _kOwner = new byte[32];
        /// <summary>
        /// Encrypted 16-byte /Perms block, set only by GeneratePermsEntry; BuildEncryptDictionary
        /// writes /Perms only when it is not null.
        /// </summary>
        private byte[] permsKey;
        /// <summary>
        /// Random 32-byte file key of the 256-bit path; it is used directly for every object, with
        /// no per-object derivation.
        /// </summary>
        private byte[] aes256FileEncryptionKey;
        /// <summary>
        /// Key size in bytes: 5, 16 or 32 for 40, 128 or 256 bits, kept in step with
        /// _encryptionKeySize by the KeySize setter.
        /// </summary>
        private int keyLength;
        /// <summary>
        /// Per-object key length, min(keyLength + 5, 16): 10 bytes for a 40-bit file key and 16 for
        /// a 128-bit one, matching the 5 object bytes that ComputeRC4Key appends.
        /// </summary>
        private int objectKeyLength;
        private bool _isImported;
        /// <summary>
        /// Permissions read from a file. While this is 0 the Permissions getter builds the value
        /// from the Allow flags instead, so an imported value of exactly 0 is not kept.
        /// </summary>
        private long _importedPermissions = 0L;

        private Md5Hasher _md5Hasher;

        /// <summary>
        /// Revision of the document being read. Revision 3 forces the 128-bit style hashing and 20
        /// RC4 passes even for a 40-bit key; revision 6 adds ComputeStrongHash when checking
        /// 256-bit passwords.
        /// </summary>
        private int _sourceRevision;
        private byte[] _documentID;
        /// <summary>
        /// /UE and /OE values: the 256-bit file key encrypted under keys derived from the user and
        /// owner passwords. Both stay null unless the 256-bit branch of SetupEncryption runs, and
        /// that decides whether BuildEncryptDictionary writes them.
        /// </summary>
        private byte[] ueKeyUser;
        private byte[] oeKeyUser;

        /// <summary>
        /// Defaults to every right allowed, RC4 with a 128-bit key, and encrypted metadata.
        /// </summary>
        public PDFSecurityManager()
		{
            this._allowPrint = true;
            this._allowFullQualityPrint = true;
            this._allowModifyDocument = true;
            this._allowInteractiveEdit = true;
            this._allowFormsFill = true;
            this._allowAssembleDocument = true;
            this._allowExtractContent = true;
            this._allowAccessibilityExtractContent = true;
            this._userPassword = null;
            this._ownerPassword = null;
            this._encryptionKeySize = EncryptionKeySize.Use128BitKey;
            this._algorithm = EncryptionAlgorithm.RC4;
            // Set directly because the constructor bypasses the KeySize setter; 16 is the value
            // that setter derives for a 128-bit key.
            this.keyLength = 16;
            this.encryptMetadata = true;
            this._unicodeOwnerPassword = "";
            this._unicodeUserPassword = "";
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document metadata will be encrypted.
        /// </summary>
        public bool EncryptMetadata
        {
            get { return encryptMetadata; }
            set { encryptMetadata = value; }
        }

        /// <summary>
        /// Gets or sets EncryptionAlgorithm.
        /// </summary>
        public EncryptionAlgorithm EncryptionAlgorithm
        {
            get { return this._algorithm; }
            set
            {
                // Only a real change adjusts the key size. _algorithm is updated first so that the
                // KeySize setter checks against the new algorithm; for example, switching from RC4
                // with a 40-bit key to AES sets 128 bits, which AES accepts.
                if (this._algorithm != value)
                {
                    this._algorithm = value;
                    // Choosing AES always resets the size to 128 bits, even from 256, so a 256-bit
                    // AES key must be requested through KeySize after the algorithm is set.
                    if (this._algorithm == EncryptionAlgorithm.AES) this.KeySize = EncryptionKeySize.Use128BitKey;
                    if (this._algorithm == EncryptionAlgorithm.RC4 && this._encryptionKeySize == EncryptionKeySize.Use256BitKey) this.KeySize = EncryptionKeySize.Use128BitKey;
                    if (this._algorithm == EncryptionAlgorithm.AesEnhanced && this._encryptionKeySize == EncryptionKeySize.Use40BitKey) this.KeySize = EncryptionKeySize.Use128BitKey;
                }
            }
        }

        /// <summary>
        /// Gets or sets simple byte array as user password.
        /// </summary>
        public byte[] UserPassword
        {
            get { return this._userPassword; }
            set { this._userPassword = value; }
        }

        /// <summary>
        /// Gets or sets simple byte array as owner password.
        /// </summary>
        public byte[] OwnerPassword
        {
            get { return this._ownerPassword; }
            set { this._ownerPassword = value; }
        }

        /// <summary>
        /// Gets or sets Unicode string of user password.
        /// </summary>
        public string UnicodeUserPassword
        {
            get { return this._unicodeUserPassword; }
            set { this._unicodeUserPassword = value; }
        }

        /// <summary>
        /// Gets or sets Unicode string of owner password.
        /// </summary>
        public string UnicodeOwnerPassword
        {
            get { return this._unicodeOwnerPassword; }
            set { this._unicodeOwnerPassword = value; }
        }

        /// <summary>
        /// Gets or sets EncryptionKeySize.
        /// </summary>
        public EncryptionKeySize KeySize
        {
            get { return this._encryptionKeySize; }
            set
            {
                // Rejects a 40-bit key for any AES variant and a 256-bit key for RC4, leaving the
                // previous size in place.
                if (this._algorithm != EncryptionAlgorithm.RC4 && value == EncryptionKeySize.Use40BitKey) throw new ArgumentOutOfRangeException("KeySize", "AES encryption supports only 128bit and 256bit keys.");
                if (this._algorithm == EncryptionAlgorithm.RC4 && value == EncryptionKeySize.Use256BitKey) throw new ArgumentOutOfRangeException("KeySize", "RC4 encryption supports only 40bit and 128bit keys.");
                this._encryptionKeySize = value;
                // Divides the enum's bit count by 8 to get bytes; for example, 128 bits gives 16.
                this.keyLength = (int)this._encryptionKeySize / 8;
            }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to print the document.
        /// </summary>
        public bool AllowPrint
        {
            get { return this._allowPrint; }
            set { this._allowPrint = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to print the document in full quality.
        /// </summary>
        public bool FullQualityPrint
        {
            get { return this._allowFullQualityPrint; }
            set { this._allowFullQualityPrint = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to modify the document.
        /// </summary>
        public bool AllowModifyDocument
        {
            get { return this._allowModifyDocument; }
            set { this._allowModifyDocument = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to change document form fields and/or annotations.
        /// </summary>
        public bool AllowInteractiveEdit
        {
            get { return this._allowInteractiveEdit; }
            set { this._allowInteractiveEdit = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to fill in form fields (AcroForms).
        /// </summary>
        public bool AllowFormsFill
        {
            get { return this._allowFormsFill; }
            set { this._allowFormsFill = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to assemble the document.
        /// </summary>
        public bool AllowAssembleDocument
        {
            get { return this._allowAssembleDocument; }
            set { this._allowAssembleDocument = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to copy or extract text, images or other content from the document.
        /// </summary>
        public bool AllowExtractContent
        {
            get { return this._allowExtractContent; }
            set { this._allowExtractContent = value; }
        }

        /// <summary>
        /// Gets or sets whether the user (non-owner) has the right to extract content from the document for accessibility purposes.
        /// </summary>
        public bool AllowAccessibilityExtractContent
        {
            get { return this._allowAccessibilityExtractContent; }
            set { this._allowAccessibilityExtractContent = value; }
        }                

        internal int SourceRevision
        {
            get { return _sourceRevision; }
            set { _sourceRevision = value; }
        }

        internal bool IsImported
        {
            get { return this._isImported; }
            set { this._isImported = value; }
        }

        internal long ImportedPermissions
        {
            get { return this._importedPermissions; }
            set { this._importedPermissions = value; }
        }

        internal int KeyLength
        {
            get { return this.keyLength; }
            set { this.keyLength = value; }
        }

        internal long Permissions
        {
            get
            {
                // Unless a value was imported, the mask starts with every permission bit cleared
                // and each allowed right adds its own bit, so no addition can carry.
                if (this._importedPermissions == 0)
                {
                    // The 32-bit pattern is cast without sign extension, so the long holds a
                    // positive value below 2^32. With all rights allowed the sum is 0xFFFFFFFC,
                    // which the int cast in BuildEncryptDictionary turns into -4; with none
                    // allowed it is 0xFFFFF0C0, or -3904.
                    long authMask = unchecked((long)0xFFFFF0C0);
                    // Full-quality printing counts only when printing itself is allowed.
                    if (this._allowPrint)
                    {
                        authMask += 4;
                        if (this._allowFullQualityPrint) authMask += 0x800; //bit 12
                    }
                    if (this._allowModifyDocument) authMask += 8;
                    if (this._allowExtractContent) authMask += 0x10;
                    if (this._allowInteractiveEdit) authMask += 0x20;
                    if (this._allowFormsFill) authMask += 0x100;
                    if (this._allowAccessibilityExtractContent) authMask += 0x200;
                    if (this._allowAssembleDocument) authMask += 0x400;
                    return authMask;
                }
                else
                {
                    return this._importedPermissions;
                }
            }
        }
        internal byte[] DocumentID
        {
            get { return _documentID; }
            set { _documentID = value; }
        }

        /// <summary>
        /// Returns the live _kUser array, not a copy, so changes made by the caller alter the U
        /// value this instance writes and compares.
        /// </summary>
        internal byte[] UserKey
        {
            get { return this._kUser; }
        }

        #region encrypt/decrypt

        /// <summary>
        /// ownerKey is null when preparing a save, so O is computed from the passwords. When
        /// reading, the file's O is passed in and reused, so the derived file key and U match that
        /// file.
        /// </summary>
        internal void SetupEncryption(byte[] ownerKey)
		{
            // Creates a fresh MD5 hasher on each call; the 40/128-bit helpers below all use this
            // field.
            _md5Hasher = new Md5Hasher();
            // RC4 with unencrypted metadata is written as V4/R4 with a 128-bit key (see
            // BuildEncryptDictionary), so the keys of a save are derived at that size; a file
            // read (ownerKey given) keeps the size of its /Length.
            if (ownerKey == null && this._algorithm == EncryptionAlgorithm.RC4 && !this.encryptMetadata) this.KeySize = EncryptionKeySize.Use128BitKey;
			if (this._encryptionKeySize != EncryptionKeySize.Use256BitKey)
			{
				// Order matters: ConcatenateKeys needs the padded passwords, ComputeHashOfKeys
				// needs the O value, and ComputeEncryptionKeySource needs the file key that
				// ComputeHashOfKeys leaves in encryptionKeySource.
				ConcatenatePasswords();
				ConcatenateKeys(ownerKey);
				ComputeHashOfKeys();

				ComputeEncryptionKeySource();
				objectKeyLength = Math.Min( this.keyLength + 5, 16 );
			}
			else
			{
				// The 256-bit path draws the file key at random. GenerateOEntry must follow
				// GenerateUEntry because it hashes the U value just written to _kUser.
				// GeneratePermsEntry encrypts the permissions and the metadata flag under the same
				// key.
				this.aes256FileEncryptionKey = new byte[32];
				FillRandomBytes(this.aes256FileEncryptionKey, 0, this.aes256FileEncryptionKey.Length);

				GenerateUEntry(this.aes256FileEncryptionKey);
				GenerateOEntry(this.aes256FileEncryptionKey);
				GeneratePermsEntry(this.aes256FileEncryptionKey);
			}
		}

		/// <summary>
		/// Fills count bytes of buffer, starting at offset, with output from the platform's
		/// cryptographic random number generator.
		/// </summary>
		private static void FillRandomBytes(byte[] buffer, int offset, int count)
		{
			byte[] random = new byte[count];
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(random);
			}
			Array.Copy(random, 0, buffer, offset, count);
		}

		/// <summary>
		/// Builds the 48-byte U value and the 32-byte UE value for 256-bit keys from the prepared
		/// user password.
		/// </summary>
		private void GenerateUEntry(byte[] aes256FileEncryptionKey)
		{
			string Uvalidation = PasswordPreparer.StandardProcess(this._unicodeUserPassword);
			byte[] userPassword=System.Text.UTF8Encoding.UTF8.GetBytes(Uvalidation);	            
			// Only the first 127 UTF-8 bytes of the password enter the SHA-256 input.
			int n = (userPassword.Length>127)?127:userPassword.Length;
			// Draws sixteen random bytes. The first 8 are the validation salt hashed into U, and
			// the last 8 are the key salt for the key that wraps the file key; all 16 are stored
			// at the end of U.
			byte[] vSalt = new byte[16];
			FillRandomBytes(vSalt, 0, vSalt.Length);

			byte[] buf = new byte[n + 8];
			Array.Copy(userPassword,0,buf,0,n);		
			Array.Copy(vSalt,0,buf,n,8);			
            SHA256Managed sha256 = new SHA256Managed();
			// The U hash is SHA-256(password bytes || validation salt), further hashed by
			// ComputeStrongHash for AesEnhanced. U is this 32-byte hash followed by the 16 salt
			// bytes, so ValidateUserPassword later finds the validation salt at U[32..40].
			byte[] key = sha256.ComputeHash(buf);
			if (this._algorithm == EncryptionAlgorithm.AesEnhanced) key=ComputeStrongHash(userPassword,key,null);
			this._kUser = new byte[48];
			Array.Copy(key,0,this._kUser,0,key.Length);
			Array.Copy(vSalt,0,this._kUser,key.Length,vSalt.Length);

			buf = new byte[n + 8];
			Array.Copy(userPassword,0,buf,0,n);		
			Array.Copy(vSalt,8,buf,n,8);			
			// Repeats the hash with the key salt instead. The result keys an AES encryption of the
			// file key as two 16-byte blocks, giving UE, which RecoverFileKeys reverses.
			key=sha256.ComputeHash(buf);
			if (this._algorithm == EncryptionAlgorithm.AesEnhanced) key=ComputeStrongHash(userPassword,key,null);
			BlockBuffers aes=new BlockBuffers();
			aes.Init(true,new byte[16], key);
			this.ueKeyUser = new byte[32];
			aes.Process(aes256FileEncryptionKey,0,this.ueKeyUser,0);
			aes.Process(aes256FileEncryptionKey,16,this.ueKeyUser,16);			
		}
		/// <summary>
		/// Builds O and OE the same way as GenerateUEntry builds U and UE, except that every hash
		/// also takes the full 48-byte U. The owner entries are therefore bound to this user entry
		/// and must be built after it.
		/// </summary>
		private void GenerateOEntry(byte[] aes256FileEncryptionKey)
		{
			string Ovalidation = PasswordPreparer.StandardProcess(this._unicodeOwnerPassword);
			byte[] ownerPassword=System.Text.UTF8Encoding.UTF8.GetBytes(Ovalidation);	            
			int n = (ownerPassword.Length>127)?127:ownerPassword.Length;
			byte[] vSalt = new byte[16];
			FillRandomBytes(vSalt, 0, vSalt.Length);

			byte[] buf = new byte[n + 8 + this._kUser.Length];
			Array.Copy(ownerPassword,0,buf,0,n);		
			Array.Copy(vSalt,0,buf,n,8);
			Array.Copy(this._kUser,0,buf,n + 8,this._kUser.Length);
            SHA256Managed sha256 = new SHA256Managed();
			byte[] key = sha256.ComputeHash(buf);
			if (this._algorithm == EncryptionAlgorithm.AesEnhanced) key=ComputeStrongHash(ownerPassword,key,this._kUser);
			this._kOwner = new byte[48];
			Array.Copy(key,0,this._kOwner,0,key.Length);
			Array.Copy(vSalt,0,this._kOwner,key.Length,vSalt.Length);

			buf = new byte[n + 8 + this._kUser.Length];
			Array.Copy(ownerPassword,0,buf,0,n);		
			Array.Copy(vSalt,8,buf,n,8);						
			Array.Copy(this._kUser,0,buf,n + 8,this._kUser.Length);
			key=sha256.ComputeHash(buf);
			if (this._algorithm == EncryptionAlgorithm.AesEnhanced) key=ComputeStrongHash(ownerPassword,key,this._kUser);
			BlockBuffers aes=new BlockBuffers();
			aes.Init(true,new byte[16], key);
			this.oeKeyUser = new byte[32];
			aes.Process(aes256FileEncryptionKey,0,this.oeKeyUser,0);
			aes.Process(aes256FileEncryptionKey,16,this.oeKeyUser,16);
		}
		/// <summary>
		/// Iterated hash for revision 6. Each round repeats password || k || u 64 times and
		/// encrypts that with AES, using k[0..16] as the key and k[16..32] as the IV. It then
		/// hashes the result with SHA-256, SHA-384 or SHA-512, chosen from the first 16 encrypted
		/// bytes.
		/// </summary>
		protected byte[] ComputeStrongHash(byte[] password, byte[] k, byte[] u)
		{
			HashAlgorithm[] hasher=new HashAlgorithm[3];
			hasher[0]=new SHA256Managed();
			hasher[1]=new System.Security.Cryptography.SHA384Managed();
			hasher[2]=new System.Security.Cryptography.SHA512Managed();

			// Uses 64 KB buffers. One round fills 64 × (password + k + u) bytes, which is at most
			// 64 × (127 + 64 + 48) = 15,296 when the password is cut to 127 bytes.
			byte[] data=new byte[64*1024];
			byte[] k1=new byte[16];
			byte[] e1=new byte[16];

			int n=0;
			int m=0;
			// last starts at 1, so the loop test reads tmpData[0], still 0, before the first
			// round; from then on it holds the length of the latest round's output.
			int last=1;
			byte[] tmpData=new byte[64*1024];
			BlockBuffers aes;

			// At least 64 rounds run; after that, rounds continue while the last encrypted byte is
			// greater than i - 32. For example, if round 63 ends with byte 31, the test at i = 64
			// is 32 < 31, which fails, so exactly 64 rounds are done; a last byte of 200 keeps the
			// loop going.
			for (int i=0;i<64  || i - 32 < tmpData[last-1];i++)
			{
				n=0;
				for (int j=0;j<64;j++)
				{
					Buffer.BlockCopy(password,0,data,n,password.Length);
					n += password.Length;
					Buffer.BlockCopy(k,0,data,n,k.Length);
					n += k.Length;
					if (u != null)
					{
						Buffer.BlockCopy(u,0,data,n,u.Length);
						n += u.Length;
					}
				}
				
				last = n;
				Buffer.BlockCopy(k,0,k1,0,16);			
				Buffer.BlockCopy(k,16,e1,0,16);

				aes=new BlockBuffers();
				aes.Init(true,e1, k1);
				
				m=0;
				// n is 64 times the per-repeat length and so a multiple of 16, which means only
				// whole 16-byte blocks are processed.
				while (m < n) {aes.Process(data,m,tmpData,m);m += 16;}
				int mod=0;
				// mod ends as the sum of the first 16 encrypted bytes modulo 3, reduced at each
				// step; a sum of 100 gives 1 and picks SHA-384.
				for (int j=0;j<16;j++)
				{
					mod = mod%3;
					mod += tmpData[j];
					mod = mod%3;
				}
				// The next k hashes all n encrypted bytes. SHA-384 and SHA-512 give 48 or 64
				// bytes, which still leaves 32 bytes for the next round's AES key and IV.
				k=(hasher[mod]).ComputeHash(tmpData,0,n);
			}
			// Only the first 32 bytes are returned, so the result fits the 256-bit entries
			// whichever hash ran last.
			if (k.Length > 32) 
			{
				byte[] kNew = new byte[32];
				Buffer.BlockCopy(k,0,kNew,0,32);
				k = kNew;
			}
			return k;
		}

		/// <summary>
		/// Builds the 16-byte Perms block and encrypts it as one AES block under the file key.
		/// Bytes 0-7 hold the permissions in little-endian order, byte 8 is 'T' or 'F' for
		/// EncryptMetadata, bytes 9-11 are the letters 'adb', and bytes 12-15 are random.
		/// </summary>
		private void GeneratePermsEntry(byte[] aes256FileEncryptionKey)
		{
			byte[] buf=new byte[16];
			
			long permission = this.Permissions;
			int i;

			// A mask built from the Allow flags stays below 2^32, so bytes 4 to 7 come out zero;
			// for example, 0xFFFFFFFC gives FC FF FF FF 00 00 00 00.
			for (i = 0; i < 8; i++) buf[i] = (byte)(permission >> (i*8) & 0xFF);
			buf[8] = (this.encryptMetadata) ? (byte)'T' : (byte)'F';
			buf[9] = (byte)'a';
			buf[10] = (byte)'d';
			buf[11] = (byte)'b';
			FillRandomBytes(buf, 12, buf.Length - 12);

			this.permsKey = new byte[16];
			AesCipher vAes = new AesCipher();
			vAes.Init(true,aes256FileEncryptionKey);
			vAes.Process(buf,0,this.permsKey,0);
		}

		#region 40 & 128 Bit KeyLength Algorithm
		/// <summary>
		/// Makes both padded passwords exactly 32 bytes: up to 32 password bytes followed by the
		/// start of _initialUserPassword. A 5-byte user password keeps its 5 bytes and gets padding
		/// bytes 0-26. A null or empty user password becomes the padding alone, and a null or empty
		/// owner password copies the padded user password.
		/// </summary>
		private void ConcatenatePasswords()
		{
			if (this._userPassword == null) Array.Copy(this._initialUserPassword, 0,this._paddedUserPassword,0,32);
			else 
			{
				Array.Copy(this._userPassword,0,this._paddedUserPassword,0,
					Math.Min(this._userPassword.Length,32));
				if (this._userPassword.Length<32) 
					Array.Copy(this._initialUserPassword,0,this._paddedUserPassword,
						this._userPassword.Length,32-this._userPassword.Length);
			}		
			if ((this._ownerPassword == null) ||(this._ownerPassword.Length == 0))
			{
				Array.Copy(this._paddedUserPassword,0,this._paddedOwnerPassword,0,32);
				return;
			}
			Array.Copy(this._ownerPassword,0,this._paddedOwnerPassword,0,
				Math.Min(this._ownerPassword.Length,32));
			if (this._ownerPassword.Length<32) 
				Array.Copy(this._initialUserPassword,0,this._paddedOwnerPassword,
					this._ownerPassword.Length,32-this._ownerPassword.Length);
		}

		// computes the owner key from the padded passwords,
		// or takes the given owner key as it is
		private void ConcatenateKeys(byte[] key)
		{
			// On save, the RC4 key is the first keyLength bytes of MD5(padded owner password),
			// rehashed 50 more times for 128-bit keys or revision 3, and RC4 of the padded user
			// password gives O. A 40-bit key at revision 2 stops after one pass. Otherwise 19 more
			// passes follow, each keyed with the hash XOR the pass number 1..19.
			if (key == null)
			{
				byte[] hash = this._md5Hasher.ComputeMD5Hash(this._paddedOwnerPassword);
				if (this._encryptionKeySize == EncryptionKeySize.Use128BitKey || this._sourceRevision == 3)
				{
					for (int k = 0; k < 50; k++) hash = this._md5Hasher.ComputeMD5Hash(hash);
				}
				byte[] rc4Key = new byte[this.keyLength];
				Array.Copy(hash, 0, rc4Key, 0, rc4Key.Length);
				PrepareARC4Key(rc4Key, 0, rc4Key.Length);
				EncryptARC4(this._paddedUserPassword, 0, this._kOwner.Length, this._kOwner);
				if (this._encryptionKeySize != EncryptionKeySize.Use128BitKey && this._sourceRevision != 3)
				{
					return;
				}
				for (int i = 1; i < 20; i++)
				{
					for (int j = 0; j < rc4Key.Length; j++) rc4Key[j] = (byte)(hash[j] ^ i);
					PrepareARC4Key(rc4Key, 0, rc4Key.Length);
					EncryptARC4(this._kOwner, 0, this._kOwner.Length, this._kOwner);
				}
				return;
			}
			// When reading, the file's O is taken as it is, its first 32 bytes filling _kOwner.
			Array.Copy(key, 0, this._kOwner, 0, this._kOwner.Length);
		}

		// concatenates the padded user password with
		// the owner key and the permissions, to
		// compute the document encryption key
		private void ComputeHashOfKeys()
		{
			// keyLength is 5 or 16 here, since 256-bit keys never reach this method. The file key
			// is the first keyLength bytes of MD5(padded user password || O || P || document ID ||
			// FF FF FF FF when metadata is not encrypted).
			this.encryptionKeySource = new byte[keyLength];
            #region MD5
            MemoryStream ba = new MemoryStream();
            ba.Write(this._paddedUserPassword, 0, this._paddedUserPassword.Length);
            ba.Write(this._kOwner, 0, this._kOwner.Length);
			// P enters as 4 little-endian bytes of its low 32 bits, so a mask of 0xFFFFFFFC (-4)
			// adds FC FF FF FF.
			long lp=this.Permissions;
			byte[] p=new byte[4];
			p[0] = (byte)( lp );
			p[1] = (byte)( lp >> 8);
			p[2] = (byte)( lp >> 16);
			p[3] = (byte)( lp >> 24);

			ba.Write(p, 0, 4);
            if (this._documentID != null) ba.Write(_documentID, 0, this._documentID.Length);
            if (!this.encryptMetadata)
            {
                ba.WriteByte(255);
                ba.WriteByte(255);
                ba.WriteByte(255);
                ba.WriteByte(255);
            }

            byte[] hash = _md5Hasher.ComputeMD5Hash(ba.ToArray());

            Array.Copy(hash, 0, this.encryptionKeySource, 0, this.encryptionKeySource.Length);
            // For 128-bit keys and revision 3 the key is rehashed 50 times, each time taking MD5
            // of just its keyLength bytes.
            if (this._encryptionKeySize == EncryptionKeySize.Use128BitKey || this._sourceRevision == 3)
			{
				for (int k=0;k<50;k++)
				{
                    Array.Copy(_md5Hasher.ComputeMD5Hash(encryptionKeySource), 0, encryptionKeySource, 0, this.encryptionKeySource.Length);
                    _md5Hasher.ComputeMD5Hash();
				}
			}
            #endregion
		}

		// from the document encryption key,
		// compute the user key
		private void ComputeEncryptionKeySource()
		{
			// For 128-bit keys or revision 3, MD5(padding || document ID) is RC4-encrypted with
			// the file key, then 19 more times with the key XOR 1..19. The first 16 bytes are the
			// result and bytes 16-31 are random, which is why ValidateUserPassword compares only
			// 16 bytes.
			if ((this._encryptionKeySize == EncryptionKeySize.Use128BitKey) ||(this._sourceRevision == 3))
			{
				MemoryStream k=new MemoryStream();
				k.Write(this._initialUserPassword,0,this._initialUserPassword.Length);
				if (this._documentID != null) 
				{
					k.Write(this._documentID,0,this._documentID.Length);
				}
				byte[] k_=this._md5Hasher.ComputeMD5Hash(k.ToArray());
				Array.Copy(k_,0,this._kUser,0,16);
				
				PrepareARC4Key(this.encryptionKeySource,0,this.encryptionKeySource.Length);
				EncryptARC4(this._kUser,0,this._kUser.Length,this._kUser);
				for (int i = 1; i < 20; i++)
				{
					// k_ is reused as the buffer for the XORed key. Its 16 bytes are enough
					// because the file key has at most 16 bytes here.
					for (int j = 0; j < this.encryptionKeySource.Length; j++) k_[j] = (byte)(this.encryptionKeySource[j] ^ i);
					PrepareARC4Key(k_,0,this.encryptionKeySource.Length);
					EncryptARC4(this._kUser,0,16,this._kUser);
				}
				FillRandomBytes(this._kUser, 16, 16);
			}
			else
			{
				// For a 40-bit key at revision 2, U is the 32 padding bytes RC4-encrypted once
				// with the file key.
				PrepareARC4Key(this.encryptionKeySource,0,this.encryptionKeySource.Length);
				EncryptARC4(this._initialUserPassword,0,this._initialUserPassword.Length,this._kUser);
			}
		}

		// verify that the user password entered is correct
		// return true if it is correct, false if it is not
		internal bool ValidateUserPassword(byte[] uKey, byte[] oKey)
		{
			bool flag = true;
			// 256-bit keys check the Unicode user password against U directly. Shorter keys
			// rebuild U through SetupEncryption and compare it with the stored U.
			if (this._encryptionKeySize == EncryptionKeySize.Use256BitKey)
			{
				// The validation salt sits at U[32..40], right after the 32-byte hash.
				byte[] k1=new byte[8];
				byte[] k2=new byte[8];
				Array.Copy(uKey,32,k1,0,8);
				Array.Copy(uKey,40,k2,0,8);

				// Step 1
				string U = (this._unicodeUserPassword != null) ? PasswordPreparer.StandardProcess(this._unicodeUserPassword) : "";

				// Step 2
				byte[] userPassword=System.Text.UTF8Encoding.UTF8.GetBytes(U);
				int n = (userPassword.Length>127) ? 127 : userPassword.Length;
				byte[] buf1=new byte[n+8];
				Array.Copy(userPassword,0,buf1,0,n);
				Array.Copy(k1,0,buf1,n,8);

				// Step 3
				SHA256Managed sha256=new SHA256Managed();
				byte[] hash=sha256.ComputeHash(buf1);

				// Additional step for revision 6 (Algorithm 2.B)
				if (this._sourceRevision==6)
				{ 
					// Revision 6 feeds only the first 127 password bytes to the strong hash,
					// matching the SHA-256 input above.
					if (n<userPassword.Length)
					{
						byte[] userTmpPassword=new byte[n];
						Buffer.BlockCopy(userPassword,0,userTmpPassword,0,n);
						userPassword=userTmpPassword;
					}					
					hash=this.ComputeStrongHash(userPassword,hash,null);
				}
				// Only the 32 hash bytes are compared, not the salts that follow them.
				for (int i = 0 ; i < 32 ; i++)
				{
					if (uKey[i] != hash[i]) 
					{
						flag= false;
						break;
					}
				}
			}
			else
			{
				// A byte password takes precedence; the Unicode password is converted only when no
				// byte password is set.
				if (this._userPassword==null && this._unicodeUserPassword != null) this._userPassword=CharacterMap.TextEncoding.GetBytes(this._unicodeUserPassword);
				// Calling SetupEncryption with the file's O rebuilds the file key and U, so a
				// successful check also leaves the keys ready for DecryptObject.
				SetupEncryption(oKey);
				// Only 16 bytes count for 128-bit keys or revision 3, because U's last 16 bytes
				// are arbitrary and random when computed here; a 40-bit key at revision 2 compares
				// all 32.
				int length=(this._encryptionKeySize==EncryptionKeySize.Use128BitKey || this._sourceRevision == 3)?16:32;
				for (int i = 0; i < length; i++)
				{
					if (uKey[i] != this._kUser[i])
					{
						flag = false;
						break;
					}
				}
			}
			return flag;
		}

		/// <summary>
		/// For 256-bit keys, checks the owner password against O. Otherwise it decrypts the padded
		/// user password out of O with the owner password and checks that through
		/// ValidateUserPassword.
		/// </summary>
		internal bool ValidateOwnerPassword(byte[] uKey, byte[] oKey)
		{
			if (this._encryptionKeySize == EncryptionKeySize.Use256BitKey)
			{
				byte[] k1=new byte[8];
				byte[] k2=new byte[8];
				// Takes the validation salt from O[32..40]; the hash input is password || salt ||
				// the 48-byte U.
				Array.Copy(oKey,32,k1,0,8);
				Array.Copy(oKey,40,k2,0,8);

				string O = (this._unicodeOwnerPassword != null) ? PasswordPreparer.StandardProcess(this._unicodeOwnerPassword) : "";

				byte[] ownerPassword=System.Text.UTF8Encoding.UTF8.GetBytes(O);
				int n = (ownerPassword.Length>127) ? 127 : ownerPassword.Length ;
				byte[] buf2 = new byte[n+8+48];
				Array.Copy(ownerPassword,0,buf2,0,n);
				Array.Copy(k1,0,buf2,n,8);
				Array.Copy(uKey,0,buf2,n+8,48);
				SHA256Managed sha256=new SHA256Managed();
				byte[] hash=sha256.ComputeHash(buf2);
				if (this._sourceRevision==6) 
				{
					// Revision 6 uses exactly 48 bytes of U and at most 127 password bytes in the
					// strong hash.
					if (uKey.Length>48) 
					{
						byte[] uKeyTmp=new byte[48];
						Buffer.BlockCopy(uKey,0,uKeyTmp,0,48);
						uKey=uKeyTmp;
					}

					if (n<ownerPassword.Length)
					{
						byte[] ownerTmpPassword=new byte[n];
						Buffer.BlockCopy(ownerPassword,0,ownerTmpPassword,0,n);
						ownerPassword=ownerTmpPassword;
					}				
					hash=this.ComputeStrongHash(ownerPassword,hash,uKey);
				}

				bool flag = true;
				for (int i = 0 ; i < 32 ; i++)
				{
					if (oKey[i] != hash[i]) 
					{
						flag = false;
						break;
					}
				}
				return flag;
			}

            if (this._ownerPassword == null && this._unicodeOwnerPassword != null) this._ownerPassword = CharacterMap.TextEncoding.GetBytes(this._unicodeOwnerPassword);
            // A new hasher is needed because this path runs ConcatenatePasswords before any
            // SetupEncryption call.
            this._md5Hasher = new Md5Hasher();
            ConcatenatePasswords();

			// Builds the same RC4 key that ConcatenateKeys builds for O: MD5 of the padded owner
			// password, with 50 extra rounds for 128-bit keys or revision 3, keeping the first 16
			// or 5 bytes.
			byte[] result=_md5Hasher.ComputeMD5Hash(this._paddedOwnerPassword);
			if ((this._encryptionKeySize==EncryptionKeySize.Use128BitKey)|| (this._sourceRevision == 3))
			{
				for (int k=0;k<50;++k) result = _md5Hasher.ComputeMD5Hash(result);
			}
			byte[] preccomputedKey=new byte[(this._encryptionKeySize==EncryptionKeySize.Use128BitKey)?16:5];
			Array.Copy(result,0,preccomputedKey,0,preccomputedKey.Length);

			byte[] key=new byte[32];
			// A 40-bit key at revision 2 used one RC4 pass, and RC4 encryption is its own inverse,
			// so one pass decrypts O.
			if ((this._encryptionKeySize==EncryptionKeySize.Use40BitKey) &&(this._sourceRevision != 3))
			{ // 40 bit 	
				PrepareARC4Key(preccomputedKey,0,preccomputedKey.Length);
				EncryptARC4(oKey,0,oKey.Length,key);
			}
			else
			{
				Array.Copy(oKey,0,key,0,key.Length);
				// Undoes the 20 passes of ConcatenateKeys in reverse order, with keys XOR 19 down
				// to 0; the last pass uses the plain hash, as the first pass did.
				for (int k=19;k>=0;--k)
				{ // 128 bit
					for (int i=0;i<preccomputedKey.Length;++i)
						preccomputedKey[i]=(byte)(result[i]^k);

					PrepareARC4Key(preccomputedKey,0,preccomputedKey.Length);
					EncryptARC4(key,0,key.Length,key);
				}
			}
			// The decrypted 32 bytes are the padded user password. ConcatenatePasswords keeps them
			// unchanged, so ValidateUserPassword then rebuilds U from them and checks it.
			this._userPassword=key; 
			return this.ValidateUserPassword(uKey, oKey); 
		}

		// encrypts the data of one object with the object key
		internal byte[] EncryptObject(byte[] data, int objectNumber, int generationNumber)
        {
			byte[] data2=null;
            // RC4 objects get a per-object key from ComputeRC4Key and one keystream pass into a
            // new array of the same length.
            if (this._algorithm == EncryptionAlgorithm.RC4)
            { // RC4 (used for 40 and 128 bit enc)
                byte[] desKey=ComputeRC4Key(objectNumber, generationNumber);
                PrepareARC4Key(desKey, 0, desKey.Length);

                data2 = new byte[data.Length];
                EncryptARC4(data, 0, data.Length, data2);
            }
			else if ((this._algorithm == EncryptionAlgorithm.AES) || (this._algorithm == EncryptionAlgorithm.AesEnhanced))
			{ // AES (used for 128 and 256)
				// random IV
                byte[] iv = new byte[16];
				// Each object gets a fresh random 16-byte IV. AES-128 uses the salted per-object
				// key, while AES-256 uses the file key itself.
				FillRandomBytes(iv, 0, iv.Length);
			  			    
			    byte[] key=this._encryptionKeySize == EncryptionKeySize.Use128BitKey ? ComputeRC4Key(objectNumber, generationNumber) : this.aes256FileEncryptionKey;

			    global::Cryptography.CipherTransform aes=new global::Cryptography.CipherTransform(true,key,iv);
			    data2=aes.TransformAll(data);			    
			}
			return data2;	
        }


		/// <summary>
		/// Returns null when AES data has 16 bytes or fewer, or when decryption throws, so callers
		/// must handle null.
		/// </summary>
		internal byte[] DecryptObject(byte[] data, int objectNumber, int generationNumber)
		{
			byte[] data2=null;

			if (this._algorithm == EncryptionAlgorithm.RC4)
			{
				// RC4 (used for 40 and 128 bit encryption)

				byte[] desKey=ComputeRC4Key(objectNumber, generationNumber);
                PrepareARC4Key(desKey, 0, desKey.Length);
				
			    data2=new byte[data.Length];
				// RC4 decryption is the same keystream XOR as encryption.
				EncryptARC4(data, 0, data.Length, data2);
			}
			else if ((this._algorithm == EncryptionAlgorithm.AES) || (this._algorithm == EncryptionAlgorithm.AesEnhanced))
			{ // AES (used for 128 and 256)
				// AES data starts with its 16-byte IV, and the rest is ciphertext.
				if (data.Length > 16)
				{
					// IV is at front of data
					byte[] iv=new Byte[16];				    
					Array.Copy(data,0,iv,0,iv.Length);
					byte[] datanew = new byte[data.Length-iv.Length];
					Array.Copy(data,iv.Length,datanew,0,datanew.Length);
             
					byte[] key=this._encryptionKeySize == EncryptionKeySize.Use128BitKey ? ComputeRC4Key(objectNumber, generationNumber) : this.aes256FileEncryptionKey;
					global::Cryptography.CipherTransform aes=new global::Cryptography.CipherTransform(false,key,iv);
					// Any exception from the transform is swallowed and leaves data2 null.
					try 
					{
						data2=aes.TransformAll(datanew);
					}
					catch {}
				}
				
			} 
			return data2;
		}
		/// <summary>
		/// Builds the per-object key: MD5(file key || low 3 bytes of the object number || low 2
		/// bytes of the generation number || salt for AES), with numbers little-endian, cut to
		/// objectKeyLength. Object 300 at generation 0 gives 2C 01 00 00 00, and with a 5-byte RC4
		/// file key both the MD5 input and the resulting key are 10 bytes. This needs
		/// encryptionKeySource, so it works only after 40/128-bit setup.
		/// </summary>
		private byte[] ComputeRC4Key(int objectNumber, int generationNumber)
		{
			byte[] buffer=new byte[5]; 

			buffer[0]=(byte)objectNumber;
			buffer[1]=(byte)(objectNumber >> 8);
			buffer[2]=(byte)(objectNumber >> 16);
			buffer[3]=(byte)generationNumber;

			buffer[4]=(byte)(generationNumber>> 8);
			MemoryStream stream=new MemoryStream();
			stream.Write(this.encryptionKeySource,0,this.encryptionKeySource.Length);
			stream.Write(buffer,0,buffer.Length);
			if (this._algorithm != EncryptionAlgorithm.RC4) stream.Write(this.salt,0,this.salt.Length);
			byte[] tmp=this._md5Hasher.ComputeMD5Hash(stream.ToArray());
			byte[] ret=new byte[objectKeyLength];
			Array.Copy(tmp,0,ret,0,objectKeyLength);
			return ret;
		}

        /// <summary>
        /// Runs the RC4 key schedule: it resets the permutation to 0..255, then swaps each entry
        /// with one chosen by a running sum that cycles through key[offset .. offset+length).
        /// length must be at least 1.
        /// </summary>
        private void PrepareARC4Key(byte[] key, int offset, int length)
        {
            int _x = 0;
            int _y = 0;

            for (int i = 0; i < 256; i++)
            {
                this._ARC4state[i] = (byte)i;
            }

            for (int i = 0; i < 256; i++)
            {
                _y = (key[_x + offset] + this._ARC4state[i] + _y) & 0xFF;
                byte tmp = this._ARC4state[i];
                this._ARC4state[i] = this._ARC4state[_y];
                this._ARC4state[_y] = tmp;

                _x = (_x + 1) % length;
            }
        }

        /// <summary>
        /// XORs dataIn[offset .. offset+length) with the RC4 keystream into dataOut, starting at
        /// index 0. Both indices restart at 0, so each call needs a fresh PrepareARC4Key to start
        /// its keystream. Each input byte is read before its output slot is written, so dataIn and
        /// dataOut may be the same array when offset is 0.
        /// </summary>
        private void EncryptARC4(byte[] dataIn, int offset, int length, byte[] dataOut)
        {
            length += offset;
			int i1=0;
			int i2=0;
			for (int k=offset; k<length; ++k)
			{
				i1 = ( i1 + 1 ) & 0xff;
				i2 = ( ( (int)this._ARC4state[i1] ) + i2 ) & 0xff;
				
				byte tmp = this._ARC4state[i1];
				this._ARC4state[i1] = this._ARC4state[i2];
				this._ARC4state[i2] = tmp;
				// + binds tighter than &, so the index is (S[i1] + S[i2]) & 0xFF.
				dataOut[k-offset] = (byte)(dataIn[k] ^ this._ARC4state[this._ARC4state[i1]+this._ARC4state[i2] &0xff]);			
			}
        }


		#endregion 40-128 bit

		#region 256 Bit KeyLength Algorithm
		
		/// <summary>
		/// Rebuilds the 256-bit file key from UE with the user password or from OE with the owner
		/// password. The password is not checked here; that is left to the Validate methods, and a
		/// wrong password simply yields a wrong key.
		/// </summary>
		internal void RecoverFileKeys(bool isUserPassword, 
			byte[] uKey, byte[] ueKey, byte[] oKey, byte[] oeKey, byte[] permsKey)
		{
			byte[] k=new byte[8];
			byte[] md5Byte=new byte[16];
			byte[] key=null;			
			byte[] b=null;
			// A null password counts as empty. After preparation only its first 127 UTF-8 bytes
			// are used, and U is cut to 48 bytes, as in the validation code.
			string pass=isUserPassword ? this.UnicodeUserPassword : this.UnicodeOwnerPassword;
			if (pass==null) pass="";
			string p = PasswordPreparer.StandardProcess(pass);
			byte[] ownerPassword=System.Text.UTF8Encoding.UTF8.GetBytes(p);
			int n = (ownerPassword.Length>127) ? 127 : ownerPassword.Length ;
			
			// Algorithm 2.A: retrieving the file encryption key from an encrypted document
			if (uKey.Length>48) 
			{
				byte[] uKeyTmp=new byte[48];
				Buffer.BlockCopy(uKey,0,uKeyTmp,0,48);
				uKey=uKeyTmp;
			}
			if (n<ownerPassword.Length)
			{
				byte[] ownerTmpPassword=new byte[n];
				Buffer.BlockCopy(ownerPassword,0,ownerTmpPassword,0,n);
				ownerPassword=ownerTmpPassword;
			}				


			// The key salt is at bytes 40..48 of U or O. The owner hash also takes the 48-byte U,
			// mirroring GenerateOEntry.
			if (isUserPassword)
			{ 
				b = ueKey;
				Array.Copy(uKey,40,k,0,8);
                key = new byte[n + 8];
				Array.Copy(ownerPassword,0,key,0,n);
				Array.Copy(k,0,key,n,8);
			}
			else 
			{ 
				b = oeKey; 
				Array.Copy(oKey,40,k,0,8);
                key = new byte[n + 8 + 48];
				Array.Copy(ownerPassword,0,key,0,n);
				Array.Copy(k,0,key,n,8);
				Array.Copy(uKey,0,key,(n + 8),48); 
			}
            SHA256Managed sha256=new SHA256Managed();
			byte[] hash=sha256.ComputeHash(key);

			if (this.SourceRevision == 6) 
			{
				if (isUserPassword) hash=this.ComputeStrongHash(ownerPassword,hash,null);
				else hash=this.ComputeStrongHash(ownerPassword,hash,uKey);
			}
			// Decrypts the 32-byte UE or OE as two 16-byte blocks, setting aes256FileEncryptionKey
			// for later DecryptObject calls.
			byte[] vIV=new byte[16];
			BlockBuffers aes=new BlockBuffers();
			aes.Init(false,vIV,hash);
			this.aes256FileEncryptionKey=new byte[32];
			aes.Process(b,0,aes256FileEncryptionKey,0);
			aes.Process(b,16,aes256FileEncryptionKey,16);

			AesCipher aes2=new AesCipher();
			aes2.Init(false,this.aes256FileEncryptionKey);
			aes2.Process(permsKey,0,md5Byte,0);
		}

		#endregion

        #endregion

        /// <summary>
        /// Builds the /Encrypt dictionary from the state left by SetupEncryption, so it must be
        /// called after that method; /O and /U come straight from _kOwner and _kUser.
        /// </summary>
        internal GARSALIX.Components.PDF4NET.Cos.PDFCosObject BuildEncryptDictionary()
		{
			int length;
            int v;
            int r;
            string AESV;
			// For AES, a 256-bit key gives /Length 256, V5, R6 for AesEnhanced or R5 otherwise,
			// and filter /AESV3; a 128-bit key gives V4, R4 and /AESV2.
			if (this._algorithm == EncryptionAlgorithm.AES || this._algorithm == EncryptionAlgorithm.AesEnhanced)
			{
                if (this._encryptionKeySize == EncryptionKeySize.Use256BitKey)
                {
                    length = 256;
                    v = 5;
                    r = (this._algorithm == EncryptionAlgorithm.AesEnhanced) ? 6 : 5;
                    AESV = "/AESV3";
                }
                else
                {
                    length = 128;
                    v = 4;
                    r = 4;
                    AESV = "/AESV2";
                }
            }
            else
            {
                // /V2 is read only as the crypt filter method, which is written just for the V4
                // case.
                AESV = "/V2";
                // RC4 without metadata encryption is written as V4/R4 at 128 bits, the only RC4
                // layout here that can carry /EncryptMetadata false. Otherwise a 128-bit key gives
                // V2/R3 and a 40-bit key gives V1/R2.
                if (!this.encryptMetadata)
                {
                    length = 128;
                    v = 4;
                    r = 4;
                }
                else
                {
  				    if (this._encryptionKeySize == EncryptionKeySize.Use128BitKey)
                    {
                        length = 128;
                        v = 2;
                        r = 3;
                    }
                    else
                    {
                        length = 40;
                        v = 1;
                        r = 2;
                    }
				}
            }			

			PDFDictionary encrpytDict=new PDFDictionary();
			encrpytDict["/Filter"]=new PDFName("/Standard");					
			encrpytDict["/Length"]=new PDFNumber(length);						
			encrpytDict["/O"]=new PDFString(this._kOwner);
            encrpytDict["/U"]=new PDFString(this._kUser);
            // /OE, /UE and /Perms appear only after the 256-bit branch of SetupEncryption has set
            // them.
            if (this.oeKeyUser != null) encrpytDict["/OE"] = new PDFString(this.oeKeyUser);
            if (this.ueKeyUser != null) encrpytDict["/UE"] = new PDFString(this.ueKeyUser);
            if (this.permsKey != null) encrpytDict["/Perms"] = new PDFString(this.permsKey);
			
			// The long mask is cast to int, so a flags-built value such as 0xFFFFFFFC is written
			// as -4.
			encrpytDict["/P"]=new PDFNumber((int)this.Permissions);
			encrpytDict["/V"]=new PDFNumber(v);
			encrpytDict["/R"]=new PDFNumber(r);
			// Crypt filters are written for V4/R4 and for V5 (R5 and R6).
			if ((v == 4 && r == 4) || v == 5)
			{ // crypt filter dictionary

				encrpytDict["/StmF"] = new PDFName("/StdCF");
				encrpytDict["/StrF"] = new PDFName("/StdCF");

                PDFDictionary vStdCF = new PDFDictionary();

                vStdCF["/CFM"] = new PDFName(AESV);

                vStdCF["/AuthEvent"] = new PDFName("/DocOpen");

                vStdCF["/Length"] = new PDFNumber(length);
				
				PDFDictionary cfDic=new PDFDictionary();
				cfDic["/StdCF"]=vStdCF;
				encrpytDict["/CF"]=cfDic;
				if (!this.encryptMetadata) encrpytDict["/EncryptMetadata"]=new PDFBoolean(false);

			}

			return new PDFCosObject(encrpytDict);
		
		}
	}
}

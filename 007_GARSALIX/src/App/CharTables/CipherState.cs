/*
 * Holds encryption settings and working buffers: permission flags, owner and user passwords and
 * keys, the key size, a mode, fixed byte tables, the 256-byte rc4State and a HashContext. The
 * constructor only sets defaults. Every permission is allowed, no keys are set, the key size is
 * 128 bits with a 16-byte key length, the mode is Revision3, and metadata encryption is on.
 */
using App.Buffering;
using App.Digest;
namespace App.CharTables
{
	internal class CipherState
	{

		private bool encryptMetadata;

		private App.Utilities.CipherMode mode;

		private byte[] ownerKey;

		private byte[] userKey;

		private string ownerPassword;

		private string userPassword;

		private KeySizeOption keySize;

		private bool allowPrint;

		private bool allowModify;

		private bool allowCopy;

		private bool allowAnnotations;

		private bool allowFillForms;

		private bool allowExtract;

		private bool allowAssemble;

		private bool allowHighQualityPrint;

		private object syncRoot;

		private byte[] documentId;

		private int permissions;

		private long currentObjectId;

		private int keyLength;

		private byte[] encryptionKey;

		/// <summary>
		/// This fixed table is 32 bytes, the same length as the owner and user value arrays below.
		/// </summary>
		private byte[] passwordPadding = new byte[]
		{
			40,
			191,
			78,
			94,
			78,
			117,
			138,
			65,
			100,
			0,
			78,
			86,
			255,
			250,
			1,
			8,
			46,
			46,
			0,
			182,
			208,
			104,
			62,
			128,
			47,
			12,
			169,
			254,
			100,
			83,
			105,
			122
		};

		private byte[] saltSuffix = new byte[]
		{
			115,
			65,
			108,
			84
		};

		/// <summary>
		/// The table has 256 entries, one per possible byte value.
		/// </summary>
		private byte[] rc4State = new byte[256];

		private byte[] objectKey;

		private int objectKeyLength;

		private HashContext hash;

		/// <summary>
		/// These arrays are allocated when the fields are initialized, before the constructor body
		/// runs.
		/// </summary>
		private byte[] ownerValue = new byte[32];

		private byte[] userValue = new byte[32];

		private byte[] ownerKeyValue = new byte[32];

		private byte[] userKeyValue = new byte[32];

		private byte[] tempKey;

		private byte[] tempInput;

		private byte[] tempOutput;

		public CipherState()
		{
			this.allowPrint = true;
			this.allowModify = true;
			this.allowCopy = true;
			this.allowAnnotations = true;
			this.allowFillForms = true;
			this.allowExtract = true;
			this.allowAssemble = true;
			this.allowHighQualityPrint = true;
			this.ownerKey = null;
			this.userKey = null;
			this.keySize = KeySizeOption.Bits128;
			this.mode = App.Utilities.CipherMode.Revision3;
			// Sixteen bytes match the 128-bit key size set just above.
			this.keyLength = 16;
			this.encryptMetadata = true;
			this.syncRoot = new object();
		}
	}
}

using System.Security.Cryptography;

namespace GARSALIX.Components.PDF4NET.Security
{
	/// <summary>
	/// MD5 digests for the standard security handler's key and password computations.
	/// </summary>
	internal class Md5Hasher
	{
		/// <summary>
		/// Returns the MD5 digest of the bytes (of no bytes when none are given).
		/// </summary>
		internal byte[] ComputeMD5Hash(params byte[] data)
		{
			using (MD5 md5 = MD5.Create())
				return md5.ComputeHash(data);
		}
	}
}

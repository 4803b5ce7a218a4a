namespace Cloning
{
	/// <summary>
	/// Object-keyed cache (clones of objects already copied, loaded fonts); a missing key reads
	/// as null.
	/// </summary>
	internal class ObjectDictionary : System.Collections.Hashtable
	{
	}
}

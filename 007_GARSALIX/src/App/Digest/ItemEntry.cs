namespace App.Digest
{
	/// <summary>
	/// One entry of a Grouping.ItemGroup. Nothing reads an entry's content, so it declares none.
	/// </summary>
	internal class ItemEntry
	{
	}
}

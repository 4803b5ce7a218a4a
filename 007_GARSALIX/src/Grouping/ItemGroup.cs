/*
 * Groups an amount and code with an array of entries.
 */
namespace Grouping
{
    internal class ItemGroup
    {
        public double Amount;
        public ushort Code;
        public App.Digest.ItemEntry[] Entries;
    }
}

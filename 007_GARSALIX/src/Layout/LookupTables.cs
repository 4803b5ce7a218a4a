/*
 * The static tables are shared by all instances, and the empty constructor does not fill them, so
 * they stay null until something assigns them.
 */
namespace Layout
{
    internal class LookupTables
    {
        internal static string[] nameTable;
        internal static string[][] nameTables;
        internal static string[] encodingTable;
        internal static string[] glyphNameTable;
        internal static int[] indexTable;
        internal static string[] valueNameTable;
        internal static double[][] widthTables;

        public LookupTables()
        {
        }
    }
}

/*
 * Holds a set of static character and string tables in one internal class, so any code in the same
 * assembly can read or assign them through the type name without creating an instance.
 */
namespace App.CharTables
{
    internal class CharacterTables
    {
        /// <summary>
        /// A jagged array, so each inner array can have its own length and must be bounds-checked
        /// on its own; like every field here it has no initializer and holds null until assigned.
        /// </summary>
        internal static char[][] PrimaryCharMap;
        internal static char[] DelimiterChars;
        internal static char[] WhitespaceChars;
        internal static string[] KeywordNames;
        internal static char[] SeparatorChars;
        internal static string[] OperatorNames;
        internal static char[] TerminatorChars;
        internal static char[] QuoteChars;
        internal static char[][] HexCharMap;
        internal static char[][] OctalCharMap;
        internal static char[][] StandardCharMap;
        internal static char[][] ExtendedCharMap;
        internal static char[][] SymbolCharMap;
        internal static char[][] DingbatCharMap;
        internal static char[][] WinAnsiCharMap;
        internal static char[][] MacRomanCharMap;
        internal static char[][] PdfDocCharMap;
        internal static char[][] StandardEncodingMap;
    }
}

using System.Text;

namespace CosInternal
{
    /// <summary>
    /// Prepares the passwords of AES-256 security handlers with SASLprep (RFC 4013), as PDF 2.0
    /// asks before they are UTF-8 encoded.
    /// </summary>
    internal partial class PasswordPreparer
    {
        /// <summary>
        /// Maps non-ASCII spaces to a space, drops the characters mapped to nothing (soft
        /// hyphen, joiners, variation selectors ...) and normalizes to NFKC.
        /// </summary>
        internal static string StandardProcess(string password)
        {
            StringBuilder mapped = new StringBuilder();
            foreach (char c in password)
            {
                if (c == '\u00AD' || c == '\u034F' || c == '\u1806' || (c >= '\u180B' && c <= '\u180D') || c == '\u200B' || c == '\u200C' || c == '\u200D' || c == '\u2060' || (c >= '\uFE00' && c <= '\uFE0F') || c == '\uFEFF')
                    continue;
                mapped.Append(c != ' ' && char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.SpaceSeparator ? ' ' : c);
            }
            return mapped.ToString().Normalize(NormalizationForm.FormKC);
        }
    }
}

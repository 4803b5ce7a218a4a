/*
 * Gives the partial class PasswordPreparer and the class PdfSecurityPlaceholder public
 * constructors with empty bodies.
 */
namespace CosInternal
{
    internal partial class PasswordPreparer
    {
        public PasswordPreparer()
        {
        }
    }
}

namespace ColorSpaceModels
{
    internal class PdfSecurityPlaceholder
    {
        public PdfSecurityPlaceholder()
        {
        }
    }
}

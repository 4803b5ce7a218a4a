/*
 * Converts logical units to PDF units separately for x and y. The base class returns 1.0 whatever
 * its input, and the subclass multiplies by a fixed factor instead.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
    public abstract class PDFLogicalUnitBase
    {
        public PDFLogicalUnitBase()
        {
        }

        public virtual double ToPDFUnitX(double unit)
        {
            return 1.0;
        }

        public virtual double ToPDFUnitY(double unit)
        {
            return 1.0;
        }
    }

    public class PDFCMLogicalUnit : PDFLogicalUnitBase
    {
        public PDFCMLogicalUnit()
        {
        }

        public override double ToPDFUnitX(double unit)
        {
            // For example, an input of 2 returns about 56.6929.
            return (unit * 28.346460342407227);
        }

        public override double ToPDFUnitY(double unit)
        {
            return (unit * 28.346460342407227);
        }
    }


}

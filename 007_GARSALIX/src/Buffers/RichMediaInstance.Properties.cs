/*
 * Exposes the COS object behind a rich media instance and keeps two typed properties in step with
 * its dictionary. Setting Parameters or Asset stores the value in its field and writes the value's
 * own COS object under /Params or /Asset.
 */
using GARSALIX.Components.PDF4NET.Cos;

namespace Buffers
{
    internal partial class RichMediaInstance
    {
        internal PDFCosObject RichMediaInstanceObject
        {
            // The object the setters write into, so a value set through Parameters or Asset is
            // also found in its dictionary.
            get { return this.cosObject; }
        }

        /// <summary>
        /// The player parameters, written as /Params.
        /// </summary>
        internal App.Utilities.RichMediaParams Parameters
        {
            get { return this.parameters; }
            set
            {
                this.parameters = value;
                this.cosObject.Dictionary.SetCosObject("/Params", value.RichMediaParametersObject);
            }
        }

        /// <summary>
        /// The file the instance plays, written as /Asset.
        /// </summary>
        internal Cloning.FileSpecification Asset
        {
            get { return this.asset; }
            set
            {
                this.asset = value;
                this.cosObject.Dictionary.SetCosObject("/Asset", value.FileSpecificationObject);
            }
        }
    }
}

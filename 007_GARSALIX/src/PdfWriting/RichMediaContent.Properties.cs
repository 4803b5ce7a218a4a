/*
 * Gives access to a rich media content's COS object and keeps two of its entries in step with the
 * properties: setting Configuration rebuilds /Configurations as a one-item array, and setting
 * Assets stores the asset set's object as /Assets.
 */
using GARSALIX.Components.PDF4NET.Cos;

namespace PdfWriting
{
    internal partial class RichMediaContent
    {
        internal PDFCosObject RichMediaContentObject
        {
            get { return this.cosObject; }
        }

        /// <summary>
        /// The configuration, written as the only entry of /Configurations.
        /// </summary>
        internal App.Digest.RichMediaConfiguration Configuration
        {
            get { return this.configuration; }
            set
            {
                this.configuration = value;
                // A new array on each set replaces any earlier configuration list instead of
                // extending it.
                PDFArray configurations = new PDFArray();
                configurations.Add(value.RichMediaConfigurationObject);
                this.cosObject.Dictionary.SetArray("/Configurations", configurations);
            }
        }

        /// <summary>
        /// The assets, written as /Assets.
        /// </summary>
        internal App.Buffers.RichMediaAssetSet Assets
        {
            get { return this.assets; }
            set
            {
                this.assets = value;
                this.cosObject.Dictionary.SetCosObject("/Assets", value.RichMediaAssetsObject);
            }
        }
    }
}

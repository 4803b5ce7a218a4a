using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace App.Buffers
{
	internal class RichMediaAssetSet
	{
		#region Private Members

		private PDFCosObject richMediaAssetsObject;
		private Cloning.FileSpecification fileSpecification;
		#endregion

		internal RichMediaAssetSet()
		{
			this.richMediaAssetsObject = new PDFCosObject();
			this.richMediaAssetsObject.Dictionary["/Names"] = new PDFArray();
		}

		internal RichMediaAssetSet(PDFCosObject richMediaAssetsObject)
		{
			this.richMediaAssetsObject = richMediaAssetsObject;
            PDFArray namesArray = richMediaAssetsObject.Dictionary["/Names"] as PDFArray;
            // /Names holds name/value pairs; only the first value at index 1 is read, either as an
            // indirect object or as an inline dictionary that gets wrapped.
            if (namesArray != null && namesArray.Length > 1)
            {
                PDFCosObject assetObject = namesArray[1] as PDFCosObject;
                if (assetObject == null)
                {
                    PDFDictionary assetDictionary = namesArray[1] as PDFDictionary;
                    if (assetDictionary != null)
                        assetObject = new PDFCosObject(assetDictionary);
                }

                if (assetObject != null)
                    fileSpecification = new Cloning.FileSpecification(assetObject);
            }
		}
	}
}

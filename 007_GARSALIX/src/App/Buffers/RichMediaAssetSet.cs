/*
 * Wraps a rich media assets object whose /Names array holds one pair: the name at index 0 and the
 * file specification at index 1. Loading reads the file from an existing array. FileAsset replaces
 * the whole array and AssetName renames item 0, so set FileAsset before AssetName or the name is
 * lost.
 */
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

		/// <summary>
		/// Starts with an empty /Names array, so AssetName does nothing until FileAsset has been
		/// set.
		/// </summary>
		internal RichMediaAssetSet()
		{
			this.richMediaAssetsObject = new PDFCosObject();
			this.richMediaAssetsObject.Dictionary["/Names"] = new PDFArray();
		}

		internal RichMediaAssetSet(PDFCosObject richMediaAssetsObject)
		{
			this.richMediaAssetsObject = richMediaAssetsObject;
            PDFArray namesArray = richMediaAssetsObject.Dictionary["/Names"] as PDFArray;
            // Needs at least two items and reads only the first pair; with fewer items FileAsset
            // stays null. Item 1 may be an object or an inline dictionary, which is wrapped in a
            // new object.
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

		internal PDFCosObject RichMediaAssetsObject
		{
			get { return this.richMediaAssetsObject; }
		}

		/// <summary>
		/// The file of the only asset: the value of the /Names pair.
		/// </summary>
		internal Cloning.FileSpecification FileAsset
		{
			get { return this.fileSpecification; }
			set
			{
				this.fileSpecification = value;
				PDFArray names = new PDFArray();
				names.Add(new PDFString(""));
				names.Add(value.FileSpecificationObject);
				this.richMediaAssetsObject.Dictionary["/Names"] = names;
			}
		}

		/// <summary>
		/// The name of the only asset: the key of the /Names pair.
		/// </summary>
		internal string AssetName
		{
			set
			{
				PDFArray names = this.richMediaAssetsObject.Dictionary.GetArray("/Names", null);
				if (names != null && names.Length > 0)
					names[0] = new PDFString(value);
			}
		}
	}
}

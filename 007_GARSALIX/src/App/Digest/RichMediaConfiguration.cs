/*
 * Wraps a rich media configuration dictionary and the single instance this class tracks. The
 * default constructor builds a new Flash configuration. The loading constructor keeps the given
 * object and reads only the first entry of /Instances.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace App.Digest
{
	internal partial class RichMediaConfiguration
	{
		#region Private Members

		private PDFCosObject richMediaConfigurationObject;
		private global::Buffers.RichMediaInstance richMediaInstance;
		#endregion

		internal RichMediaConfiguration()
		{
			this.richMediaConfigurationObject = new PDFCosObject();
			this.richMediaConfigurationObject.Dictionary.SetName("/Type", "/RichMediaConfiguration");
			this.richMediaConfigurationObject.Dictionary.SetName("/Subtype", "/Flash");
			this.richMediaConfigurationObject.Dictionary.SetText("/Name", "Flash");

			// Goes through the Instance property, while the loading constructor writes the field
			// directly.
			this.Instance = new global::Buffers.RichMediaInstance();
		}

		internal RichMediaConfiguration(PDFCosObject richMediaConfigurationObject)
		{
			this.richMediaConfigurationObject = richMediaConfigurationObject;

            PDFArray instancesArray = richMediaConfigurationObject.Dictionary["/Instances"] as PDFArray;
            // An empty or missing /Instances array leaves the instance null; an inline dictionary
            // entry is wrapped in a new object.
            if (instancesArray != null && instancesArray.Length > 0)
            {
                PDFCosObject instanceObject = instancesArray[0] as PDFCosObject;
                if (instanceObject == null)
                {
                    PDFDictionary instanceDictionary = instancesArray[0] as PDFDictionary;
                    if (instanceDictionary != null)
                        instanceObject = new PDFCosObject(instanceDictionary);
                }

                if (instanceObject != null)
                    richMediaInstance = new global::Buffers.RichMediaInstance(instanceObject);
            }
		}
	}
}

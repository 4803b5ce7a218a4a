/*
 * Exposes the configuration's COS object and its instance; setting Instance stores it and replaces
 * /Instances with a new array holding only that instance's object.
 */
using GARSALIX.Components.PDF4NET.Cos;

namespace App.Digest
{
	internal partial class RichMediaConfiguration
	{
		internal PDFCosObject RichMediaConfigurationObject
		{
			get { return this.richMediaConfigurationObject; }
		}

		/// <summary>
		/// The instance, written as the only entry of /Instances.
		/// </summary>
		internal global::Buffers.RichMediaInstance Instance
		{
			get { return this.richMediaInstance; }
			set
			{
				this.richMediaInstance = value;
				PDFArray instances = new PDFArray();
				instances.Add(value.RichMediaInstanceObject);
				this.richMediaConfigurationObject.Dictionary.SetArray("/Instances", instances);
			}
		}
	}
}

/*
 * Converts tint values to colors through a tint-transform function into an alternate color space,
 * caching results for single-component inputs. The constructor reads the colorant names from
 * element 1, builds the alternate space from element 2 and the function from element 3. With only
 * two elements, the alternate name stays /DeviceCMYK and no transform exists, so every color comes
 * out black.
 */
using System.Collections.Generic;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfFunctions;

namespace ViewerRendering
{
	internal class DeviceNColorSpace : ColorSpace
	{
		private PdfArray colorantNames;
		private ColorSpace alternateSpace;
		private string alternateSpaceName;
		private PdfFunction tintTransform;
		private Dictionary<double, PdfColor> colorCache;

		public DeviceNColorSpace(string name, PdfObject obj) : base(name, obj)
		{
			colorCache = new Dictionary<double, PdfColor>();
			var array = obj as PdfArray;
			colorantNames = array[1] as PdfArray;
			alternateSpaceName = "/DeviceCMYK";
			if(array.Length > 2)
			{
				var alternate = array[2];
				var alternateArray = alternate as PdfArray;
				if(alternateArray != null)
					alternateSpace = ColorSpace.CreateColorSpace("", alternateArray);
				else
					alternateSpace = ColorSpace.CreateColorSpace("", alternate);
				alternateSpaceName = alternateSpace.GetSpaceName();
				if(array.Length > 3)
					tintTransform = PdfFunction.Create(array[3]);
			}
		}

		internal int GetColorantCount()
		{
			return colorantNames.Length;
		}

		internal ColorSpace GetAlternateSpace()
		{
			return alternateSpace;
		}

		public override string GetSpaceName()
		{
			return alternateSpaceName;
		}

		/// <summary>
		/// Byte components are scaled to 0..1, so 255 becomes 1.0, before the double overload runs.
		/// </summary>
		public override PdfColor ToColor(byte[] components)
		{
			var array = new double[components.Length];
			for(var i = 0; i < array.Length; i++)
				array[i] = components[i] / 255.0f;
			return ToColor(array);
		}

		public override PdfColor ToColor(double[] components)
		{
			PdfColor color = new RgbColor(0.0, 0.0, 0.0);
			// The cache key is the single tint value. Results are stored only for single-component
			// input and only after a transform was tried, so a black result from an unsupported
			// alternate is cached as well.
			if(components.Length == 1 && colorCache.ContainsKey(components[0]))
			{
				color = colorCache[components[0]];
			}
			else if(tintTransform != null && tintTransform.GetInputCount() == colorantNames.Length)
			{
				// Four outputs are read as CMYK only when the alternate name is /DeviceCMYK or
				// /ICCBased. Three outputs are read as RGB for DeviceRGB, CalRGB or ICCBased
				// alternates, or passed to a Lab space's own ToColor; any other combination leaves
				// black.
				if(tintTransform.GetOutputCount() == 4 && (alternateSpaceName == "/DeviceCMYK" || alternateSpaceName == "/ICCBased"))
				{
					var cmyk = tintTransform.Evaluate(components);
					color = new CmykColor(cmyk[0], cmyk[1], cmyk[2], cmyk[3]);
				}
				else if(tintTransform.GetOutputCount() == 3)
				{
					var values = tintTransform.Evaluate(components);
					if(alternateSpace.Type == "/DeviceRGB" || alternateSpace.Type == "/CalRGB" || alternateSpace.Type == "/ICCBased")
						color = new RgbColor(values[0], values[1], values[2]);
					else if(alternateSpace.Type == "/Lab")
						color = alternateSpace.ToColor(values);
				}

				if(components.Length == 1)
					colorCache[components[0]] = color;
			}

			return color;
		}

	}
}

/*
 * Marks a pattern dictionary as a shading pattern (PatternType 2) and writes a new random /Name on
 * every instance, from which CacheKey is built with an "SP:" prefix.
 */
using System;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF shading pattern object.
	/// </summary>
	public class PDFShadingPattern : PDFPattern
	{
		/// <summary>
		/// Initialize a PDFShadingPattern instance.
		/// </summary>
		public PDFShadingPattern()
		{
			Guid g = Guid.NewGuid();
			String guid = g.ToString("N").ToUpper();

			// Set pattern properties.
			this.GraphicsContainerObject.Dictionary.SetName("/Type", "/Pattern");
			this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Pattern_" + guid);
			this.GraphicsContainerObject.Dictionary.SetInteger("/PatternType", 2);
			this.CacheKey = "SP:" + this.Name;
		}

		/// <summary>
		/// Overwrites any /Name already in the raw object before CacheKey is derived.
		/// </summary>
		internal PDFShadingPattern(PDFCosObject rawFormXObject) : base(rawFormXObject)
		{
			Guid g = Guid.NewGuid();
			String guid = g.ToString("N").ToUpper();
			this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Pattern_" + guid);
			this.CacheKey = "SP:" + this.Name;
		}
	}
}

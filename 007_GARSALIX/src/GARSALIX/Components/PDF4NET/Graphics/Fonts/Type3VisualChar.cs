using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using App.Digest;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	///<summary>
	/// Represents a shape of font's single character.
	///</summary>
	public class Type3VisualChar : PDFGraphicsContainer
	{
		public Type3VisualChar() : this(false) {}
		/// <summary>
		/// Creates an instance of <see cref="Type3VisualChar"/> class.
		/// </summary>
		public Type3VisualChar(bool includeColorInfo) : base(new PDFCosObject())
		{
			// The canvas writes into an in-memory stream on this container's object, and that
			// object is what the collection puts under CharProcs.
			this.canvas = new PDFBasicCanvas(this);
			this.canvas.RawStream = this.GraphicsContainerObject;
			this.canvas.RawStream.InternalStream = new System.IO.MemoryStream();

			this.includeColorInfo = includeColorInfo;
		}


        private bool includeColorInfo;

        private PDFBasicCanvas canvas;


		/// <summary>
		/// Gets the character canvas.
		/// </summary>
		/// <value>The character canvas.</value>
		public PDFBasicCanvas Canvas
		{
			get
			{
                return this.canvas;
			}
		}


		///<summary>
		/// Sets width of character.
		///</summary>
		///<param name="width">Character width.</param>
		public void SetCharWidth(double width)
		{
			// Color-capable glyphs write only their width. Otherwise the width is written together
			// with a bounding box of all zeros.
			if (includeColorInfo)
			{
				ColorSpaceInfo.WriteGlyphWidth(this.canvas.RawStream.InternalStream, width);
				return;
			}
			ColorSpaceInfo.WriteGlyphWidthAndBoundingBox(this.canvas.RawStream.InternalStream, width, 0, 0, 0, 0);
		}
	}
}

using System.Collections.Generic;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace ByteGrids
{
	/// <summary>
	/// Parser for content stream. Cannot be used to parse usual streams.
	/// </summary>
    internal partial class ContentStreamParser
    {
        private PDFGraphicsContainer context;
        private byte[] contentStream;
        protected PDFDictionary resources;
        protected System.Collections.Stack graphicsStateStack;
        private List<PDFGraphicOperator> operators;

        /// <summary>
        /// Creates an instance of parser. Usually this constructor is used for parsing content stream.
        /// </summary>
		/// <param name="context">The owner <see cref="PDFGraphicsContainer"/> object.</param>
        /// <param name="contentStream">Content stream to parse.</param>
		/// <param name="resources">Dictionary of resources.</param>
        public ContentStreamParser(PDFGraphicsContainer context, byte[] contentStream, PDFDictionary resources)
        {
            // The context argument is not stored, so the context field stays null.
            this.resources = resources;
            this.contentStream = contentStream;
            // Starts with room for 8 saved graphics states. The stack grows as needed.
            this.graphicsStateStack = new System.Collections.Stack(8);
            this.operators = new List<PDFGraphicOperator>();
        }
    }
}

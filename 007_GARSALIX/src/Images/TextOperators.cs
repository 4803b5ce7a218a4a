using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

using Cloning;
using Annotations;
namespace Images
{
    /// <summary>
    /// PDF content stream processor that processes text related operations.
    /// </summary>
    internal class TextOperators : Content.ContentParserBase
    {
        #region Private Fields

        // keeps the text properties of the objects 
        private List<GARSALIX.Components.PDF4NET.Text.PDFTextRun> textRuns;

        #endregion

        #region Public Constructors

        /// <summary>
        /// Ctor.
        /// </summary>        
        public TextOperators(byte[] contentStream, PDFDictionary resources, ObjectDictionary globalCache)
            : base(contentStream, resources, globalCache)
        {
        }

        #endregion

        /// <summary>
        /// The text runs of the content in drawing order. The page content interpreter reads the
        /// content with the same text state operators, and only its text objects are kept.
        /// </summary>
        internal List<GARSALIX.Components.PDF4NET.Text.PDFTextRun> ExtractTextRun()
        {
            textRuns = new List<GARSALIX.Components.PDF4NET.Text.PDFTextRun>();
            ByteGrids.PageContentInterpreter interpreter = new ByteGrids.PageContentInterpreter(null, 0, ContentStream, Resources, GlobalCache);
            interpreter.TextOnly = true;
            foreach (GARSALIX.Components.PDF4NET.PageObjects.PDFPageObject pageObject in interpreter.ExtractPageObjects())
            {
                GARSALIX.Components.PDF4NET.PageObjects.PDFTextPageObject textObject = pageObject as GARSALIX.Components.PDF4NET.PageObjects.PDFTextPageObject;
                if (textObject != null)
                    textRuns.Add(textObject.TextRun);
            }
            interpreter.Dispose();
            return textRuns;
        }

        #region Text State Operator Handlers
        
        #region *** Td Operator ***
        /// <summary>
        /// Td Operator: Move to the start of the next line, offset from the start of the current line by [tx ty] .
        /// </summary>
        private void MoveTextPosition()
        {
            // Operands sit on the stack in source order, so ty is popped before tx; swapping these
            // pops would transpose the offset.
            double valY = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            double valX = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());

            // The offset is applied to the line matrix, so a later Td is measured from the start
            // of this line and not from wherever the last glyph ended.
            ActiveGraphicState.TextMatrix.Translate(valX, valY);

            // The draw matrix gets a fresh copy instead of sharing the reference, so glyph
            // advances can move it while the line start stays fixed.
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }
        #endregion

        #region *** T* Operator ***
        /// <summary>
        /// T* Operator: Move to the start of the next line.
        /// </summary>
        private void MoveToNextLine()
        {
            // Leading is stored as a positive distance, so negating it moves down the page; with
            // zero leading the position stays put.
            ActiveGraphicState.TextMatrix.Translate(0, -ActiveGraphicState.TextLeading);

            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }
        #endregion

        #region *** TD Operator ***
        /// <summary>
        /// TD Operator: Move to the start of the next line, offset from the start of the current line by (tx , ty). As a side effect, this operator sets the leading parameter in the text state.
        /// </summary>
        private void MoveTextPositionSetLeading()
        {
            double valY = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());
            double valX = StreamFilters.DateFormatter.ParseNumber((byte[])Operands.Pop());

            ActiveGraphicState.TextMatrix.Translate(valX, valY);

            // Setting leading to -ty means a later T* repeats this vertical step. For example, "0
            // -14 TD" sets leading to 14.
            ActiveGraphicState.TextLeading = -valY;

            // This runs last so the copy picks up the translation applied above.
            ActiveGraphicState.TextDrawMatrix = new PDFMatrix(ActiveGraphicState.TextMatrix);
        }
        #endregion

        #endregion
    }
}

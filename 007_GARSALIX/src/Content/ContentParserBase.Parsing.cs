using GARSALIX.Components.PDF4NET.Graphics;
using PdfCore;
using ViewerRendering;

namespace Content
{
    internal partial class ContentParserBase
    {
        /// <summary>
        /// The content stream being parsed.
        /// </summary>
        protected byte[] ContentStream
        {
            get { return this.contentStream; }
        }

        /// <summary>
        /// Reads the content stream token by token with the tokenizer of the PDF core: operands are
        /// pushed on the operand stack as raw tokens, each operator goes to ProcessOperator and then
        /// its operands are dropped. The data of an inline image (ID ... EI) is skipped.
        /// </summary>
        protected void ParseContent()
        {
            int index = 0;
            TokenKind type = PdfTokenizer.PeekTokenType(this.contentStream, index);
            while (type != TokenKind.Ev_End_Of_Data)
            {
                byte[] token = PdfTokenizer.ParseTokenOfType(type, this.contentStream, index, out index);
                if (type == TokenKind.Ev_Keyword)
                {
                    OperatorType op = OperatorResolver.GetOperatorType(token);
                    if (op == OperatorType.ID)
                        index = SkipInlineImageData(this.contentStream, index);
                    else
                        ProcessOperator(op);
                    this.Operands.Clear();
                }
                else if (type != TokenKind.Ev_Not_Intialized && type != TokenKind.Ev_Comment_EOL)
                    this.Operands.Push(token);
                type = PdfTokenizer.PeekTokenType(this.contentStream, index);
            }
        }

        /// <summary>
        /// The position after the EI that ends the inline image data starting at index: an EI with
        /// white space before it and white space or the end of the data after it.
        /// </summary>
        internal static int SkipInlineImageData(byte[] contentStream, int index)
        {
            for (int i = index + 1; i + 1 < contentStream.Length; i++)
            {
                if (contentStream[i] == 'E' && contentStream[i + 1] == 'I' && PdfTokenizer.IsWhitespace(contentStream[i - 1]) &&
                    (i + 2 == contentStream.Length || PdfTokenizer.IsWhitespace(contentStream[i + 2])))
                    return i + 2;
            }
            return contentStream.Length;
        }

        /// <summary>
        /// Carries out the operators of the graphics state stack and the current transformation
        /// matrix (q, Q, cm); derived parsers handle the others and hand these on to this method.
        /// </summary>
        protected virtual void ProcessOperator(OperatorType op)
        {
            switch (op)
            {
                case OperatorType.q:
                    this.GraphicsStates.Push(new App.Buffering.GraphicState(this.ActiveGraphicState));
                    break;
                case OperatorType.Q:
                    // The first state is the page's own and is never removed.
                    if (this.GraphicsStates.Count > 1)
                        this.GraphicsStates.Pop();
                    break;
                case OperatorType.cm:
                    double[] elements = new double[6];
                    for (int i = 5; i >= 0; i--)
                        elements[i] = StreamFilters.DateFormatter.ParseNumber((byte[])this.Operands.Pop());
                    this.ActiveGraphicState.GdiMatrix.Multiply(new PDFMatrix(elements));
                    break;
            }
        }
    }
}

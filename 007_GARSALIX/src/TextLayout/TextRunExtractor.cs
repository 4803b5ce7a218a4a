/*
 * Walks a page or form content stream token by token and turns its text-showing operators into
 * TextRun objects with an overall box and one box per glyph. ExtractTextRuns pushes each
 * non-keyword token onto an operand stack as raw bytes, and each keyword is passed to
 * processOperator, whose handler pops its operands and updates the graphics state on top of a
 * state stack. The operand stack is cleared after every operator. Form XObjects are handled by a
 * child extractor that shares the font cache and inherits the current transformation, and its runs
 * are appended in stream order. Fonts loaded through Tf are cached by object id in the caller's
 * table; Dispose prunes fonts that have no Program from it.
 */
using System;
using System.Text;
using System.Collections;
using GARSALIX.Components.PDFRender4NET;
using GARSALIX.Components.PDFRender4NET.Exceptions;
using GARSALIX.Components.PDFView4NET;
using System.Collections.Generic;
using StreamFilters;
using PdfCore;
using ViewerRendering;
using Fonts;

namespace TextLayout
{
    /// <summary>
    /// Holds per-stream parsing state; the Hashtable of cached resources is owned by the caller and
    /// shared with child extractors.
    /// </summary>
    internal class TextRunExtractor: IDisposable
    {
        /// <summary>
        /// Graphics states, bottom entry created by the constructor; q pushes a copy and Q pops it,
        /// so the top is always the active state.
        /// </summary>
        private Stack m_StateStack;
        private bool m_Disposed = false;
        /// <summary>
        /// Decoded content stream bytes; set to null by Dispose.
        /// </summary>
        private byte[] m_ContentStreamBytes;
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary m_Resources;
        /// <summary>
        /// Shared font cache keyed by the font object's id as an invariant-culture string, so a
        /// font used by several forms or pages is loaded once.
        /// </summary>
        private Hashtable m_CachedResources;
        private Hashtable m_Font2IDs;
        /// <summary>
        /// Operand tokens as raw byte arrays waiting for the next operator; handlers pop them in
        /// reverse order of appearance.
        /// </summary>
        private Stack m_StackObjects;
        /// <summary>
        /// Ids of the form XObjects this extractor is nested inside, so a form that draws itself
        /// directly or indirectly is skipped instead of recursing without end.
        /// </summary>
        private List<long> m_FormIds = new List<long>();

        #region [ Construction/Destruction ]
        /// <summary>
        /// Starts with one default graphics state so CurrentState always has something to peek.
        /// </summary>
        public TextRunExtractor(byte[] contentStreamBytes, GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary resources, Hashtable cachedResources)
        {
            m_Resources = resources;
            m_ContentStreamBytes = contentStreamBytes;
            m_CachedResources = cachedResources;
            m_StackObjects = new Stack(8);
            m_Font2IDs = new Hashtable();
            m_StateStack = new Stack();
            PdfGraphicsState gsState = new PdfGraphicsState();
            m_StateStack.Push(gsState);
        }


        /// <summary>
        /// Never fails on an empty stack in practice: the base state pushed in the constructor is
        /// protected by op_Q.
        /// </summary>
        public PdfGraphicsState CurrentState()
        {
            return (PdfGraphicsState)m_StateStack.Peek();
        }
        #endregion


        /// <summary>
        /// Any exception, including an unbalanced Q or a missing operand, ends the scan; the runs
        /// collected up to that point are still returned.
        /// </summary>
        internal List<TextRun> ExtractTextRuns()
        {
            List<TextRun> textRuns = new List<TextRun>();
            int idx = 0;
            try
            {
                TokenKind type;
                // Peek first so the loop can stop at end of data without consuming a token.
                type = PdfTokenizer.PeekTokenType(m_ContentStreamBytes, idx);
                while (type != TokenKind.Ev_End_Of_Data)
                {
                    // Parsing returns the token bytes and advances idx past them through the out
                    // parameter.
                    byte[] val = PdfTokenizer.ParseTokenOfType(type, m_ContentStreamBytes, idx, out idx);
                    if (type == TokenKind.Ev_Keyword)
                    {
                        OperatorType op = OperatorResolver.GetOperatorType(val);
                        this.processOperator(op, textRuns);
                        // After ID the bytes up to EI are image data, not tokens, so the index is
                        // moved past them before the next peek.
                        if (op == OperatorType.ID)
                            this.moveToLastTextOrFormOperand(m_ContentStreamBytes, ref idx); //EI
                    }
                    else
                        if (type != TokenKind.Ev_Not_Intialized)
                            m_StackObjects.Push(val);
                    // Tokens of the Ev_Not_Intialized kind are consumed above but not pushed, so
                    // they never become operands.
                    type = PdfTokenizer.PeekTokenType(m_ContentStreamBytes, idx);
                }
            }
            catch
            {
            }
            return textRuns;
        }

        #region [ Process Operators -> Operation ]
        /// <summary>
        /// Dispatches one operator; painting, clipping, inline image and Tr operators are accepted
        /// but do nothing here because they do not affect text placement.
        /// </summary>
        private void processOperator(OperatorType op, List<TextRun> textRuns)
        {
            switch (op)
            {
                case OperatorType.q:
                    this.op_q();
                    break;
                case OperatorType.Q:
                    this.op_Q();
                    break;
                case OperatorType.cm:
                    this.op_cm();
                    break;
                case OperatorType.Do:
                    this.op_Do(textRuns);
                    break;
                case OperatorType.BT:
                    this.op_BT();
                    break;
                case OperatorType.ET:
                    this.op_ET();
                    break;
                case OperatorType.Tm:
                    this.op_Tm();
                    break;
                case OperatorType.Tc:
                    this.op_Tc();
                    break;
                case OperatorType.Tw:
                    this.op_Tw();
                    break;
                case OperatorType.Tz:
                    this.op_Tz();
                    break;
                case OperatorType.Ts:
                    this.op_Ts();
                    break;
                case OperatorType.TL:
                    this.op_TL();
                    break;
                case OperatorType.Tf:
                    this.op_Tf();
                    break;
                case OperatorType.Td:
                    this.op_Td();
                    break;
                case OperatorType.TD:
                    this.op_TD();
                    break;
                case OperatorType.TStar:
                    this.op_TStar();
                    break;
                case OperatorType.Tj:
                case OperatorType.TJ:
                    this.op_Tj_TJ(textRuns);
                    break;
                case OperatorType.Tnl:
                    this.op_Tnl(textRuns);
                    break;
                case OperatorType.Tnls:
                    this.op_Tnls(textRuns);
                    break;
                case OperatorType.BI:
                    break;
                case OperatorType.ID:
                    break;
                case OperatorType.EI:
                    break;
                case OperatorType.S:
                    break;
                case OperatorType.s:
                    break;
                case OperatorType.f:
                    break;
                case OperatorType.fStar:
                    break;
                case OperatorType.B:
                    break;
                case OperatorType.b:
                    break;
                case OperatorType.BStar:
                    break;
                case OperatorType.bStar:
                    break;
                case OperatorType.W:
                    break;
                case OperatorType.WStar:
                    break;
                case OperatorType.Tr:
                    break;
                default:
                    break;
            }

            // Clearing here discards operands of ignored operators and any extras, so they cannot
            // be popped by a later operator.
            this.m_StackObjects.Clear();

        }



        /// <summary>
        /// Scans forward for "EI" and leaves idx on its 'E' when it is preceded by CR LF, by a lone
        /// LF, by a lone CR, or by "&gt; "; the main loop then reads EI as an ordinary keyword.
        /// Other occurrences of "EI" are treated as image data and skipped.
        /// </summary>
        private void moveToLastTextOrFormOperand(byte[] contentStreamBytes, ref int idx)
        {
            idx++;//Escape the ID
            // Stops one byte short of the end because each check also reads idx + 1.
            for (; idx < contentStreamBytes.Length - 1; idx++)
            {
                if (contentStreamBytes[idx] == (int)'E' && contentStreamBytes[idx + 1] == (int)'I')
                {
                    if (contentStreamBytes[idx - 1] == 10)
                    {//In this case, EI might be the end tag of inline image data.
                        if (contentStreamBytes[idx - 2] == 13)
                            break;
                        else
                            return;
                    }
                    else if (contentStreamBytes[idx - 1] == 13)//13 -> \r inline image should always have some data preceeding the EI tag
                        return;
                    else if (contentStreamBytes[idx - 1] == 32 && contentStreamBytes[idx - 2] == 62)//32 -> space
                        return;
                }
            }
        }


        #endregion


        #region [ Process Graphics Stack Operators -> Operation ]
        /// <summary>
        /// Saves state by pushing a copy of the current one, so later changes affect only the copy
        /// until Q.
        /// </summary>
        private void op_q()
        {
            PdfGraphicsState gsState = new PdfGraphicsState(this.CurrentState());
            this.m_StateStack.Push(gsState);
        }

        private void op_Q()
        {
            // The base state must stay on the stack; the exception is caught by ExtractTextRuns
            // and ends extraction.
            if (m_StateStack.Count == 1)
                throw new PdfCore.PdfException2("Invalid graphic state restore operation.");
            PdfGraphicsState gsState = (PdfGraphicsState)m_StateStack.Pop();
            gsState.Dispose();
        }

        /// <summary>
        /// Operands a b c d e f arrive in that order, so they are popped from f back to a.
        /// </summary>
        private void op_cm()
        {
            double[] elements = new double[6];
            elements[5] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[4] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[3] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[2] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[1] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[0] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));

            PDFMatrix matrix = new PDFMatrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);
            // Concatenates the new matrix into the current CTM in place.
            this.CurrentState().GetCtm().Multiply(matrix);

            // The text matrix is reset to the new CTM so text placed afterwards uses the updated
            // transformation.
            this.CurrentState().SetTextMatrix(new PDFMatrix(this.CurrentState().GetCtm()));
        }

        /// <summary>
        /// Only form XObjects produce text; image XObjects and unknown names are ignored.
        /// </summary>
        private void op_Do(List<TextRun> textRuns)
        {
            string XObjectName = System.Text.Encoding.ASCII.GetString((byte[])(this.m_StackObjects.Pop()));
            if (m_Resources != null)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary xObjects = m_Resources.GetSubDictionary("/XObject", null);
                if (xObjects != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject xObject = xObjects[XObjectName] as GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject;
                    if (xObject != null)
                    {
                        string subType = xObject.GetDictionary().GetObjectText("/Subtype", "");
                        if (subType == "/Form")
                        {
                            long formId = xObject.GetObjectId();
                            // The form is already being processed higher up the chain, so drawing
                            // it again would recurse without end.
                            if (m_FormIds.Contains(formId))
                                return;

                            //Extract text runs for form
                            byte[] buffer = StreamDecoder.Decode(xObject.GetRawStream(), xObject.GetDictionary().GetObjectText("/Filter", ""));

                            // The form's own /Resources are used when present, otherwise the
                            // parent's; the font cache is shared.
                            TextRunExtractor extractor = new TextRunExtractor(buffer, xObject.GetDictionary().GetSubDictionary("/Resources", m_Resources), m_CachedResources);
                            // The child gets a copy of the ancestor list plus this form, so
                            // sibling calls to the same form in the parent are not blocked.
                            extractor.m_FormIds = new List<long>(m_FormIds);
                            extractor.m_FormIds.Add(formId);
                            // The form starts from the parent's CTM so its text lands in the same
                            // coordinate space as the page text.
                            extractor.CurrentState().SetCtm(new PDFMatrix(this.CurrentState().GetCtm()));

                            GARSALIX.Components.PDFEngine.PDFObjects.PdfArray matrixObject = xObject.GetDictionary()["/Matrix"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfArray;
                            if (matrixObject != null)
                            {
                                double[] matrixElems = matrixObject.ToDoubleArray();
                                PDFMatrix formMatrix = new PDFMatrix(matrixElems[0], matrixElems[1], matrixElems[2], matrixElems[3], matrixElems[4], matrixElems[5]);
                                // The optional /Matrix is multiplied into the inherited CTM before
                                // any of the form's operators run.
                                extractor.CurrentState().GetCtm().Multiply(formMatrix);
                            }

                            List<TextRun> newTextRuns = extractor.ExtractTextRuns();
                            textRuns.AddRange(newTextRuns);
                            // Disposing the child also removes fonts without a Program from the
                            // cache it shares with this extractor.
                            extractor.Dispose();
                        }
                    }
                }
            }

        }

        #endregion


        #region [ Process Text Operators -> Operation ]

        /// <summary>
        /// BT and ET both reset the text matrix and the text line matrix to copies of the CTM, so
        /// positions from an earlier text object do not carry over.
        /// </summary>
        private void op_BT()
        {
            this.CurrentState().SetTextMatrix(new PDFMatrix(this.CurrentState().GetCtm()));
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().GetCtm()));
        }

        private void op_ET()
        {
            this.CurrentState().SetTextMatrix(new PDFMatrix(this.CurrentState().GetCtm()));
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().GetCtm()));
        }

        /// <summary>
        /// Tm replaces rather than accumulates: the text matrix becomes the CTM times the six
        /// operands, popped from last to first.
        /// </summary>
        private void op_Tm()
        {
            double[] elements = new double[6];

            elements[5] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[4] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));

            elements[3] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[2] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[1] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            elements[0] = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));

            this.CurrentState().SetTextMatrix(new PDFMatrix(this.CurrentState().GetCtm()));

            PDFMatrix matrix = new PDFMatrix(elements[0], elements[1], elements[2], elements[3], elements[4], elements[5]);

            this.CurrentState().TextMatrix.Multiply(matrix);
            // The line matrix starts as a copy so later changes to one do not move the other.
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().TextMatrix));
        }

        private void op_Tc()
        {
            double lineCharSpace = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            this.CurrentState().SetCharSpacing(lineCharSpace);
        }

        private void op_Tw()
        {
            double lineWordSpace = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            this.CurrentState().SetWordSpacing(lineWordSpace);
        }

        private void op_Tz()
        {
            double horScaling = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            this.CurrentState().SetHorizontalScaling(horScaling);
        }

        private void op_Ts()
        {
            double textRise = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            this.CurrentState().SetTextRise(textRise);
        }

        private void op_TL()
        {
            double leading = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            this.CurrentState().SetLeading(leading);
        }


        /// <summary>
        /// Operands are a name then a size, so the size is popped first; for example "/F1 12 Tf"
        /// yields size 12 and name "/F1".
        /// </summary>
        private void op_Tf()
        {
            double size = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            string name = System.Text.Encoding.ASCII.GetString((byte[])(m_StackObjects.Pop()));
            PdfFont font = null;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary fontDictionary = m_Resources != null ? m_Resources.GetSubDictionary("/Font", null) : null;
            if (fontDictionary != null)
            {
                // A stream-object entry has an object id and is cached under it; a plain
                // dictionary entry is loaded each time without caching.
                GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject fontObject = fontDictionary[name] as GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject;

                if (fontObject != null)
                {
                    long fontReferenceID = fontObject.GetObjectId();
                    string fontIdKey = fontReferenceID.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    if (m_CachedResources[fontIdKey] != null)//this font was already loaded
                        font = m_CachedResources[fontIdKey] as PdfFont;
                    else
                    {//this is the font created this time
                        font = PdfFont.Load(fontObject.GetDictionary(), false);
                        m_CachedResources[fontIdKey] = font; //cache the font
                    }
                }
                else
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary fontBasicDictionary = fontDictionary[name] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (fontBasicDictionary != null)
                        font = PdfFont.Load(fontBasicDictionary);
                }
            }
            // The font may be null here when the name is not found, in which case op_Tj_TJ
            // produces no run for later strings.
            this.CurrentState().SetFont(font);


            this.CurrentState().SetFontSize(size);
            this.CurrentState().SetFontResourceName(name);

        }



        /// <summary>
        /// The first pop is the vertical offset and the second the horizontal one, so the Translate
        /// call receives them in operand order; for example "5 -14 Td" translates by 5 and -14.
        /// </summary>
        private void op_Td()
        {
            double tx = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            double ty = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));

            this.CurrentState().TextMatrix.Translate(ty, tx);
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().TextMatrix));
        }

        /// <summary>
        /// Moves to the next line by the current leading; the line matrix then follows the text
        /// matrix.
        /// </summary>
        private void op_TStar()
        {
            this.CurrentState().TextMatrix.Translate(0, -this.CurrentState().GetLeading());
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().TextMatrix));
        }

        private void op_TD()
        {

            double tx = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            double ty = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));


            this.CurrentState().TextMatrix.Translate(ty, tx);
            // TD also sets leading to the negated vertical offset, so "0 -14 TD" sets leading 14
            // for later T* moves.
            this.CurrentState().SetLeading(-tx);
            this.CurrentState().SetTextLineMatrix(new PDFMatrix(this.CurrentState().TextMatrix));
        }

        /// <summary>
        /// Next-line then show: the string operand is still on the stack when op_Tj_TJ pops it.
        /// </summary>
        private void op_Tnl(List<TextRun> textRuns)
        {
            this.op_TStar();
            this.op_Tj_TJ(textRuns);
        }
        private void op_Tnls(List<TextRun> textRuns)
        {
            // The string is popped first to reach the two spacing numbers beneath it, then pushed
            // back so op_Tj_TJ finds it on top.
            byte[] strObj = (byte[])(m_StackObjects.Pop());

            // With operands "aw ac string" the second pop gives ac, which becomes character
            // spacing, and the third gives aw, word spacing.
            double charSpace = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));
            double wordSpace = DateFormatter.ParseNumber((byte[])(m_StackObjects.Pop()));

            this.CurrentState().SetCharSpacing(charSpace);
            this.CurrentState().SetWordSpacing(wordSpace);

            m_StackObjects.Push(strObj);

            this.op_TStar();
            this.op_Tj_TJ(textRuns);
        }


        /// <summary>
        /// Handles both Tj strings and TJ arrays; the raw token bytes are passed on unchanged,
        /// including their delimiters.
        /// </summary>
        private void op_Tj_TJ(List<TextRun> textRuns)
        {
            byte[] textBytes = (byte[])(m_StackObjects.Pop());
            TextRun run = new TextRun();
            System.Collections.Generic.List<int> extraSpaces = new System.Collections.Generic.List<int>();
            if (this.CurrentState().GetFont() != null)
                run.Text = this.CurrentState().GetFont().DecodeText(textBytes, extraSpaces);
            // A missing font or text that decodes to nothing produces no run and leaves the line
            // matrix unmoved.
            if (!string.IsNullOrEmpty(run.Text))
            {
                run.FontName = this.CurrentState().GetFont().BaseName;
                run.FontSize = (float) this.CurrentState().FontSize;
                // Stores a copy of the line matrix as it was before this run advances it.
                run.TextMatrix = (new PDFMatrix(this.CurrentState().GetTextLineMatrix()));

                List<PdfRectangle> charBounds = this.GetCharsBounds(textBytes);

                // The first entry of the list is the bounding box of the whole string; the rest
                // are per glyph.
                run.Bounds = charBounds[0];
                charBounds.RemoveAt(0);
                // Advances the line matrix by the run's width so the next Tj on the same line
                // starts where this one ended.
                this.CurrentState().GetTextLineMatrix().Translate(run.Bounds.Width, 0);

                // For each position reported by DecodeText that is no greater than the current
                // count, a zero-size box is inserted there.
                for (int i = 0; i < extraSpaces.Count; i++)
                    if (extraSpaces[i] <= charBounds.Count)
                        charBounds.Insert(extraSpaces[i], new PdfRectangle(0, 0, 0, 0));

                run.GlyphBounds = charBounds.ToArray();
                run.RecalculateGlyphBounds();
                textRuns.Add(run);
            }

        }


        /// <summary>
        /// Returns the whole-string box first, then one box per character code, laid out left to
        /// right from the line matrix origin. Only the matrix's TX and TY are used, so rotation or
        /// scaling in the matrix does not change the boxes.
        /// </summary>
        private List<PdfRectangle> GetCharsBounds(byte[] textBytes)
        {
            List<PdfRectangle> charsBounds = new List<PdfRectangle>();
            PdfGraphicsState state = this.CurrentState();
            PdfFont font = state.GetFont();
            //default
            if (font == null)
            {
                charsBounds.Add(new PdfRectangle(0, 0, 0, 0));
                return charsBounds;
            }

            // Glyph units per text unit; with the common FontMatrix entry 0.001 this is 1 / 0.001
            // = 1000, the same as the default.
            double fontMatrix = 1000;
            double pow = 1.0;

            if (font.FontMatrix != null)
            {
                fontMatrix = 1.0 / font.FontMatrix[0];
                // Scale for TJ adjustment numbers; 0.001 / 0.001 = 1 for the common case, so
                // adjustments are used as given.
                pow = 0.001 / font.FontMatrix[0];
            }

            ArrayList parsedTexts = null;

            // A TJ operand is one token starting with '['; it is split into strings and numbers,
            // while a Tj string is wrapped as a single element.
            if (textBytes[0] == '[')  //check if is an array object
                parsedTexts = PdfTokenizer.ParseArrayTokens(textBytes);
            else
            {
                parsedTexts = new ArrayList();
                parsedTexts.Add(textBytes);
            }

            double width = 0;
            double charWidth = 0;
            // Converts glyph units to text space; for example size 12, fontMatrix 1000 and Tz 100
            // give 12 / 1000 * 1 = 0.012 per unit.
            double charUnitWidth = state.FontSize / fontMatrix * (state.GetHorizontalScaling() / 100);
            double fontFactor = Math.Abs(state.FontSize / 1000);

            // Box height falls back from Ascent to CapHeight to 750 glyph units when the font
            // reports no positive value.
            double fontHeight = font.Ascent;
            if (fontHeight <= 0)
            {
                fontHeight = font.CapHeight;
                if (fontHeight <= 0)
                    fontHeight = (double)750;//750 is a post script recommended height
            }


            int i = 0;
            for (; i < parsedTexts.Count; i++)  //iterate every texts(which is byte[])
            {
                textBytes = (byte[])(parsedTexts[i]);
                if (PdfTokenizer.GetTokenType(textBytes) == TokenKind.Ev_Numerical_Value)
                {
                    // A TJ number moves the next glyph left by that many glyph units, so it is
                    // subtracted; -250 widens the gap by 250 units.
                    double val = PdfTokenizer.ParseReal(textBytes);
                    val *= pow;
                    width -= val;
                }
                else if (font.IsCid)  //this is a composite font
                {
                    int j = 0;
                    // Codes are read as two-byte pairs from index 1, past the opening byte; for
                    // length 6, last_index is 5 and pairs start at 1 and 3.
                    int last_index = textBytes.Length % 2 == 0 ? textBytes.Length - 1 : textBytes.Length;

                    for (int m = 1; m < last_index; m += 2)  //iterate every character
                    {
                        charWidth = 0;

                        //character code
                        j = textBytes[m] * 256 + textBytes[m + 1];

                        //try to get width from width dictionary of Font object directly
                        if (font.CidWidths != null)
                        {
                            string key = "CID:" + j.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            if (font.CidWidths[key] != null)
                                charWidth = (double)font.CidWidths[key];
                        }

                        //try to get width from the font program
                        if (charWidth == 0 && font.Program != null)
                            charWidth = font.Program.GetGlyphWidth(j) / font.Program.Scale;

                        //take the default width for this Font object
                        if (charWidth == 0)
                            charWidth = font.DefaultWidth;

                        // Character spacing is in text units, so it is converted to glyph units;
                        // Tc 0.5 at size 10 adds 0.5 * 1000 / 10 = 50.
                        if (state.FontSize != 0)
                            charWidth += state.GetCharSpacing() * fontMatrix / state.FontSize;
                        else
                            charWidth = 0;


                        width += charWidth;

                        PdfRectangle box = new PdfRectangle(0, 0, 0, 0);
                        // The left edge is the running width before this glyph and the right edge
                        // the width after it, both offset from the line origin.
                        box.LLX = state.GetTextLineMatrix().TX + (width - charWidth) * charUnitWidth;
                        box.LLY = state.GetTextLineMatrix().TY + state.GetTextRise();
                        box.URX = state.GetTextLineMatrix().TX + width * charUnitWidth;
                        box.URY = box.LLY + fontHeight * fontFactor;


                        charsBounds.Add(box);
                    }
                }
                else  //this is a simple font
                {
                    // Starts at index 1 to skip the opening delimiter byte; each byte indexes the
                    // font's Widths table.
                    for (int j = 1; j < textBytes.Length; j++)  //iterate every character
                    {
                        charWidth = 0;

                        if (state.FontSize != 0)
                            charWidth = font.Widths[(int)textBytes[j]] + state.GetCharSpacing() * fontMatrix / state.FontSize;
                        else
                            charWidth = 0;

                        // char width for white space should also count word space
                        if ((textBytes[j] == 32) && (state.FontSize != 0)) //space
                            charWidth += state.GetWordSpacing() * fontMatrix / state.FontSize;

                        width += charWidth;

                        PdfRectangle box = new PdfRectangle(0, 0, 0, 0);
                        box.LLX = state.GetTextLineMatrix().TX + (width - charWidth) * charUnitWidth;
                        box.LLY = state.GetTextLineMatrix().TY + state.GetTextRise();
                        box.URX = state.GetTextLineMatrix().TX + width * charUnitWidth;
                        box.URY = box.LLY + fontHeight * fontFactor;

                        charsBounds.Add(box);

                    }
                }

            }

            //init the whole neatline
            PdfRectangle neatLine = new PdfRectangle(0, 0, 0, 0);
            neatLine.LLX = state.GetTextLineMatrix().TX;
            neatLine.LLY = state.GetTextLineMatrix().TY + state.GetTextRise();
            // The absolute value keeps the box's right edge to the right of its left edge when the
            // total width is negative, for example after large TJ adjustments.
            neatLine.URX = neatLine.LLX + Math.Abs(width * charUnitWidth);
            neatLine.URY = neatLine.LLY + fontHeight * fontFactor;
            // Inserted at index 0 because op_Tj_TJ reads the first entry as the run's overall
            // bounds.
            charsBounds.Insert(0, neatLine);

            return charsBounds;
        }

        #endregion

       
        /// <summary>
        /// Runs once; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                this.m_Font2IDs.Clear();
                this.m_Font2IDs = null;

                List<string> keys = new List<string>();

                // Keys are collected first and removed afterwards because a Hashtable cannot be
                // changed while it is being enumerated.
                foreach (DictionaryEntry item in m_CachedResources)
                {
                    PdfFont font = item.Value as PdfFont;
                    if (font != null)
                        if (font.Program == null)
                            keys.Add(item.Key.ToString());
                }

                for (int i = 0; i < keys.Count; i++)
                    m_CachedResources.Remove(keys[i]);

                // Only this extractor's reference to the shared cache is dropped; the table itself
                // and its remaining fonts stay with the caller.
                this.m_CachedResources = null;
                this.m_ContentStreamBytes = null;
                this.m_Resources = null;
                m_StackObjects.Clear();
                this.m_StackObjects = null;
                m_Disposed = true;
            }
        }
    }
}

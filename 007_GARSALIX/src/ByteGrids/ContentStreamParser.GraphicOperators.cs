/*
 * Turns a content stream into a list of operator objects. ExtractGraphicOperators walks the tokens
 * with PdfTokenizer, gathers operands until a keyword arrives, then builds an operator whose class
 * depends on whether those operands were all numbers. ToCosObject turns non-numeric operands into
 * PDF objects, calling itself for arrays and dictionaries, with Slice removing the string marker.
 * Context is read as each operator is made, so it has to be set before extraction;
 * ExtractGraphicOperators appends to the list without clearing it.
 */
using System.Collections;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using PdfCore;

namespace ByteGrids
{
    internal partial class ContentStreamParser
    {
        /// <summary>
        /// The container whose resources the operators name; it is handed on to every operator.
        /// </summary>
        internal PDFGraphicsContainer Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        /// <summary>
        /// The operators read by ExtractGraphicOperators, in content order.
        /// </summary>
        internal List<PDFGraphicOperator> GraphicOperators
        {
            get { return this.operators; }
        }

        /// <summary>
        /// Reads the content into operators: one without operands is a PDFGraphicOperator, one with
        /// numbers only a PDFNumericParamOperator, any other a PDFCosObjectParamOperator. Inline
        /// image data (ID ... EI) is passed over.
        /// </summary>
        internal void ExtractGraphicOperators()
        {
            // Operands are kept as raw tokens until their keyword is read; numeric stays true only
            // while every operand since the last keyword is a number.
            List<byte[]> operands = new List<byte[]>();
            bool numeric = true;
            int index = 0;
            // Peek gives the type of the next token; ParseTokenOfType then reads it and returns
            // the index after it through the out parameter.
            TokenKind type = PdfTokenizer.PeekTokenType(this.contentStream, index);
            while (type != TokenKind.Ev_End_Of_Data)
            {
                byte[] token = PdfTokenizer.ParseTokenOfType(type, this.contentStream, index, out index);
                if (type == TokenKind.Ev_Keyword)
                {
                    string name = System.Text.Encoding.ASCII.GetString(token);
                    PDFGraphicOperator op;
                    if (operands.Count == 0)
                        op = new PDFGraphicOperator(name);
                    else if (numeric)
                    {
                        // Each operand is parsed in content order, so "1 0 0 1 50 60 cm" gives the
                        // parameters {1, 0, 0, 1, 50, 60}.
                        double[] parameters = new double[operands.Count];
                        for (int i = 0; i < parameters.Length; i++)
                            parameters[i] = StreamFilters.DateFormatter.ParseNumber(operands[i]);
                        op = new PDFNumericParamOperator(name);
                        ((PDFNumericParamOperator)op).Parameters = parameters;
                    }
                    else
                    {
                        // Mixed operands, as in "/F1 12 Tf", each become a PDF object: here a
                        // PDFName and a PDFNumber.
                        PDFObject[] parameters = new PDFObject[operands.Count];
                        for (int i = 0; i < parameters.Length; i++)
                            parameters[i] = ToCosObject(operands[i]);
                        op = new PDFCosObjectParamOperator(name);
                        ((PDFCosObjectParamOperator)op).Parameters = parameters;
                    }
                    op.Context = this.context;
                    // BI and ID are built but not kept, so the inline image's dictionary entries,
                    // which are ID's operands, never reach the list.
                    if (name != "BI" && name != "ID")
                        this.operators.Add(op);
                    // After ID the index jumps past the image bytes, so binary data is not read as
                    // tokens.
                    if (name == "ID")
                        index = Content.ContentParserBase.SkipInlineImageData(this.contentStream, index);
                    // The operand list and the numeric flag start afresh for the next operator.
                    operands.Clear();
                    numeric = true;
                }
                else if (type != TokenKind.Ev_Not_Intialized && type != TokenKind.Ev_Comment_EOL)
                {
                    operands.Add(token);
                    // A single non-numeric operand sends the whole operand list to the PDF object
                    // branch.
                    numeric &= type == TokenKind.Ev_Numerical_Value;
                }
                type = PdfTokenizer.PeekTokenType(this.contentStream, index);
            }
        }

        /// <summary>
        /// An operand token as a PDF object: numbers, names, strings (tokens that start with the
        /// '#' marker), booleans, and arrays and dictionaries of these.
        /// </summary>
        private static PDFObject ToCosObject(byte[] token)
        {
            // String tokens carry a leading '#' marker; the string is built from the bytes after
            // it.
            if (token.Length > 0 && token[0] == '#')
                return new PDFString(Slice(token, 1));
            // The trimmed text is used for the name and boolean cases and for cutting the
            // dictionary delimiters.
            string text = CharacterMap.TextEncoding.GetString(token).Trim();
            switch (PdfTokenizer.GetTokenType(token))
            {
                case TokenKind.Ev_Numerical_Value:
                    return new PDFNumber(StreamFilters.DateFormatter.ParseNumber(token));
                case TokenKind.Ev_Literal_Name:
                    return new PDFName(text);
                case TokenKind.Ev_Boolean_Value:
                    // Any boolean token other than "true" gives false.
                    return new PDFBoolean(text == "true");
                case TokenKind.Ev_Literal_Open:
                    PDFArray array = new PDFArray();
                    // Nested arrays and dictionaries are converted by the same method, item by
                    // item.
                    foreach (byte[] item in PdfTokenizer.ParseArrayTokens(token))
                        array.Add(ToCosObject(item));
                    return array;
                case TokenKind.Ev_Double_Less_Than:
                    // The entries are read as the items of an array: key, value, key, value ...
                    byte[] entries = CharacterMap.TextEncoding.GetBytes("[" + text.Substring(2, text.Length - 4) + "]");
                    ArrayList items = PdfTokenizer.ParseArrayTokens(entries);
                    PDFDictionary dictionary = new PDFDictionary();
                    // Items are taken in pairs; with an odd count the last key has no value and is
                    // left out.
                    for (int i = 0; i + 1 < items.Count; i += 2)
                        dictionary[CharacterMap.TextEncoding.GetString((byte[])items[i])] = ToCosObject((byte[])items[i + 1]);
                    return dictionary;
                default:
                    // A token of any other type becomes PDFNull.
                    return new PDFNull();
            }
        }

        private static byte[] Slice(byte[] data, int start)
        {
            // start is at most the length; a token of only the marker gives an empty array.
            byte[] result = new byte[data.Length - start];
            System.Array.Copy(data, start, result, 0, result.Length);
            return result;
        }
    }
}

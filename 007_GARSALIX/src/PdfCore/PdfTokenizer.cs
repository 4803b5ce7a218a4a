/*
 * Turns raw PDF object bytes into tokens and values. GetTokenType classifies the token at an
 * offset and looks up to two tokens ahead, so 'N G R' and 'N G obj' are recognized at their first
 * digit. The slicing methods then cut that token out: each skips leading whitespace and reports
 * through nextTokenStart where the next token begins. ParseToken, ParseNextToken and
 * ParseTokenOfType dispatch to the array, dictionary, string, reference, header and comment
 * slicers, while ParseReal, ParseInt and the array helpers turn slices into numbers.
 * ParseKeyValuePairs walks a dictionary with these pieces and fills a PdfDictionary with raw value
 * bytes, and ParseObjectContent and ExtractStreamData strip an object's header or isolate its
 * stream bytes. The tokenizer keeps no state between calls, and malformed input surfaces either as
 * a PdfParseException from ThrowParseError or as a null result, depending on the method.
 */
using System;
using System.Collections;
using System.Text;
using System.Globalization;
namespace PdfCore
{
	/// <summary>
	/// Carries tokenizer failures; in this file it is raised only by ThrowParseError, whose message
	/// embeds the Base64 of the whole buffer and the offset passed in.
	/// </summary>
	internal class PdfParseException : System.ApplicationException
	{
		public PdfParseException(string msg) : base(msg) {}
	}
	/// <summary>
	/// Most parsers here share one calling convention: take the buffer and a start offset, skip
	/// leading whitespace, return the token's bytes, and report through nextTokenStart the index
	/// just past the token, so callers chain calls by feeding that index back in.
	/// </summary>
	internal class PdfTokenizer
	{
		/// <summary>
		/// Protected, so the class can only be instantiated through a subclass; every member shown
		/// is static.
		/// </summary>
		protected PdfTokenizer()
		{
		}
		#region Static helper methods.

        /// <summary>
        /// Determines if the given byte is a delimiter/special character.
        /// </summary>
        public static bool IsDelimiterOrWhitespace(byte data)
        {
            // The accepted set is exactly the union of the bytes accepted by IsWhitespace and
            // IsDelimiter; ParseTokenOfType uses it as its single stop test for bare words.
            switch ((byte)data)
            {
                case 0:
                case 10:
                case 9:
                case 12:
                case 13:
                case 32:
                case 40:
                case 41:
                case 60:
                case 62:
                case 47:
                case 91:
                case 93:
                case 123:
                case 125:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines if the given char is a whitespace.
        /// </summary>
        public static bool IsWhitespace(byte data)
        {
            // Every routine below uses this set to skip the padding before a token and, together
            // with IsDelimiter, to find where a bare word ends.
            switch ((byte)data)
            {
                case 0:
                case 9:
                case 10:
                case 12:
                case 13:
                case 32:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines if the given byte is a delimiter.
        /// </summary>
        public static bool IsDelimiter(byte data)
        {
            // A byte in this set ends a bare word even with no whitespace before it, so '/A/B' is
            // cut at the second '/'; '%' is not in the set, which is why ParseToken rescans
            // numbers for it.
            switch ((byte)data)
            {
                case 40:
                case 41:
                case 60:
                case 62:
                case 47:
                case 91:
                case 93:
                case 123:
                case 125:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines if the given array starts with an indirect reference.
        /// </summary>
        public static bool IsIndirectReference(byte[] data)
        {
            // Because GetTokenType looks ahead up to two tokens, this is true for input like '12 0
            // R' and false for '12 0 obj', which reports Ev_Start_Of_Object instead.
            return GetTokenType(data) == TokenKind.Ev_Indirect_Reference_Object ;
        }

        /// <summary>
        /// Determines the object id and the generation nunber from the given indirect reference.
        /// </summary>
        /// <param name="indirectReference">Indirect refernce object. In form of: '1 0 R'.</param>
        /// <param name="objectID">The object id.</param>
        /// <param name="generationNumber">Generation number.</param>
        public static void ParseIndirectReference(byte[] indirectReference, out int objectID, out int generationNumber)
        {            
            // Both outputs are -1 when the buffer is null; otherwise they are overwritten below.
            objectID = -1;
            generationNumber = -1;
            if (indirectReference != null)
            {
                int offset = 0;
                // Reads the first number from index 0 and the second from where the first ended;
                // the trailing 'R' is never read. Example: '12 0 R' gives objectID 12 with offset
                // 1, then generation 0 with offset 4. A token that double.Parse rejects ends in a
                // PdfParseException.
                objectID = PdfTokenizer.ParseInt(indirectReference, out offset);
                generationNumber = PdfTokenizer.ParseInt(indirectReference, offset, out offset);                
            }
        }

        /// <summary>
        /// Determines an array of byte street that represents the object that the given start point belongs. 
        /// </summary>
        public static ArrayList ParseArrayTokens(byte[] data)
        {
            // The list stays empty unless the first non-whitespace byte is '['.
            ArrayList valuesList = new ArrayList();
            if (PdfTokenizer.GetTokenType(data) == TokenKind.Ev_Literal_Open)
            {
                int start = 0;
                // Walks over the leading whitespace to the opening bracket, whose presence the
                // type check above guarantees, then steps past it.
                while (data[start] != (byte)'[')
                    start++;
                start++;

                // The loop stops at the buffer end or at any byte GetTokenType cannot classify,
                // which includes the closing ']' and any unknown keyword, so only the outer
                // array's elements are gathered. Example: '[ 1 /A [2 3] ]' yields '1', '/A' and
                // '[2 3]', with the nested array kept as one entry.
                while (PdfTokenizer.GetTokenType(data, start, 0) != TokenKind.Ev_End_Of_Data &&
                    PdfTokenizer.GetTokenType(data, start, 0) != TokenKind.Ev_Not_Intialized)
                {
                    // ParseNextToken has no branch for '{', so it returns an empty array there
                    // without moving; the else branch steps over such a byte so the loop keeps
                    // advancing.
                    byte[] val = PdfTokenizer.ParseNextToken(data, start, out start);
                    if (val != null &&
                        val.Length > 0)
                    {
                        valuesList.Add(val);
                    }
                    else
                        start++;
                }
            }
            return valuesList;
        }

        /// <summary>
        /// Determines a double array of values from the given byte array.
        /// </summary>
        /// <param name="data">Data stream in form of: '[ 123 34 45 ]'</param>
        public static double[] ParseRealArray(byte[] data)
        {
            // Each element is read with ParseReal, which parses only the element's first
            // whitespace- or delimiter-bounded run; a name element such as '/A' gives an empty
            // run, so double.Parse fails and PdfParseException is raised.
            ArrayList valuesCollection = PdfTokenizer.ParseArrayTokens(data);
            double[] values = new double[valuesCollection.Count];

            for (int i = 0; i < valuesCollection.Count; i++)
            {                
                byte[] val = (byte[])valuesCollection[i];
                values[i] = PdfTokenizer.ParseReal(val);
            }

            return values;
        }

        /// <summary>
        /// Determines an integer array of values from the given byte array.
        /// </summary>
        /// <param name="data">Data stream in form of: '[ 123 34 45 ]'.</param>
        public static int[] ParseIntArray(byte[] data)
        {
            // Same traversal as ParseRealArray, but each value goes through ParseInt, which
            // truncates the parsed double toward zero, so '[1.9 -2.5]' gives {1, -2}. A reference
            // element such as '1 0 R' arrives as one entry and yields its first number.
            ArrayList valuesCollection = PdfTokenizer.ParseArrayTokens(data);
            int[] values = new int[valuesCollection.Count];

            for (int i = 0; i < valuesCollection.Count; i++)
            {
                byte[] val = (byte[])valuesCollection[i];
                values[i] = PdfTokenizer.ParseInt(val);
            }

            return values;
        }

        /// <summary>
        /// Determines the token type of the given start point/byte array.
        /// </summary>
        public static TokenKind GetTokenType(byte[] data)
        {
            // Classifies from index 0 with no lookahead used yet.
            return PdfTokenizer.GetTokenType(data, 0, 0);
        }
        /// <summary>
        /// Determines the token type of the given start point/byte array.
        /// </summary>
        public static TokenKind GetTokenType(byte[] data, int start, int eolCount)
        {
            // A null buffer is treated the same as exhausted input.
            if (data == null)
                return TokenKind.Ev_End_Of_Data;

            int i = start;
            while (i < data.Length &&
                PdfTokenizer.IsWhitespace(data[i]) == true)
                i++;

            if (i >= data.Length)
                return TokenKind.Ev_End_Of_Data;

            // Placeholder only; every branch of the switch below assigns its own type.
            TokenKind tokenType = TokenKind.Ev_End_Of_Data;

            // The first byte after the whitespace picks the branch; only numbers and keywords read
            // further bytes.
            switch ((char)data[i])
            {
                case (char)'%':
                    {
                        tokenType = TokenKind.Ev_Comment_EOL;
                        break;
                    }
                case (char)'/':
                    {
                        tokenType = TokenKind.Ev_Literal_Name;
                        break;
                    }
                case (char)'[':
                    {
                        tokenType = TokenKind.Ev_Literal_Open;
                        break;
                    }
                // '<<' opens a dictionary, a single '<' is taken as the start of a hex string, and
                // a '<' that is the very last byte is left unclassified.
                case (char)'<':
                    {
                        if (i + 1 < data.Length)
                        {
                            if (data[i + 1] == '<')
                                tokenType = TokenKind.Ev_Double_Less_Than;
                            else
                                tokenType = TokenKind.Ev_Literal_String;
                        }
                        else
                            tokenType = TokenKind.Ev_Not_Intialized;

                        break;
                    }
                // '#' is grouped with strings; results of ParseStringToken begin with '#', so such
                // a result classifies as a string again when it is re-read here.
                case (char)'#':
                case (char)'(':
                    {
                        tokenType = TokenKind.Ev_Literal_String;
                        break;
                    }
                case (char)'{':
                    {
                        tokenType = TokenKind.Ev_PostScript_Open;
                        break;
                    }
                // The scan consumes the whole bare word; the lookahead below decides whether this
                // number begins an indirect reference or an object header.
                case (char)'-':
                case (char)'.':
                case (char)'0':
                case (char)'1':
                case (char)'2':
                case (char)'3':
                case (char)'4':
                case (char)'5':
                case (char)'6':
                case (char)'7':
                case (char)'8':
                case (char)'9':
                    {
                        while (i < data.Length &&
                               PdfTokenizer.IsWhitespace(data[i]) == false &&
                               PdfTokenizer.IsDelimiter(data[i]) == false)
                            i++;

                        // A number followed directly by a delimiter or by the buffer end cannot
                        // start a reference or a header.
                        if (i == data.Length ||
                            PdfTokenizer.IsDelimiter(data[i]) == true)
                        {
                            tokenType = TokenKind.Ev_Numerical_Value;
                        }
                        else
                        {
                            // eolCount counts the numbers already stepped over, so the recursion
                            // is at most two levels deep. Traces: '1 0 R' recurses at depth 1 on
                            // '0' and at depth 2 on 'R', which yields the reference. '1 R' reaches
                            // 'R' at depth 1, gets Ev_Not_Intialized and so reports a number. '5
                            // /N' sees a name and also reports a number.
                            if (eolCount < 2)
                            {
                                tokenType = PdfTokenizer.GetTokenType(data, i, eolCount + 1);
                                switch (tokenType)
                                {
                                    // Only these results are passed up, so a reference or header
                                    // found deeper replaces the number's own type; 'N obj' and 'N
                                    // G obj' both report Ev_Start_Of_Object.
                                    case TokenKind.Ev_Numerical_Value:
                                    case TokenKind.Ev_Indirect_Reference_Object:
                                    case TokenKind.Ev_Start_Of_Object:
                                        {
                                            // Do nothing.
                                            break;
                                        }
                                    default:
                                        {
                                            tokenType = TokenKind.Ev_Numerical_Value;
                                            break;
                                        }
                                }   // End - switch statemetn. 
                            }   // End - if statement. 
                            else
                                tokenType = TokenKind.Ev_Numerical_Value;
                        }
                        break;
                    }
                case 'R':
                case 'r':
                    {
                        // An 'R' is a reference marker only when reached as the third token of the
                        // lookahead; met on its own it is left unclassified.
                        if (eolCount == 2)
                            tokenType =  TokenKind.Ev_Indirect_Reference_Object ;
                        else
                            tokenType = TokenKind.Ev_Not_Intialized ;

                        break;
                    }
                case 'n':
                    {
                        // Keyword tests compare only the leading bytes and require enough bytes to
                        // remain; the byte after the keyword is not checked, so 'nullx' also reads
                        // as a null value.
                        if (i + 3 < data.Length)
                        {
                            if (data[i] == (byte)'n' &&
                                data[i + 1] == (byte)'u' &&
                                data[i + 2] == (byte)'l' &&
                                data[i + 3] == (byte)'l')
                                tokenType =  TokenKind.Ev_Null_Value ;
                            else
                                tokenType =  TokenKind.Ev_Not_Intialized ;
                        }
                        else
                            tokenType =  TokenKind.Ev_Not_Intialized ;

                        break;
                    }
                case 'o':
                    {
                        if (i + 2 < data.Length)
                        {
                            if (data[i] == (byte)'o' &&
                                data[i + 1] == (byte)'b' &&
                                data[i + 2] == (byte)'j')
                                tokenType =  TokenKind.Ev_Start_Of_Object ;
                            else
                                tokenType =  TokenKind.Ev_Not_Intialized ;
                        }
                        else
                            tokenType =  TokenKind.Ev_Not_Intialized ;

                        break;
                    }
                case 't':
                case 'f':
                    {
                        // 'true', 'false' and 'trailer' share this branch because they begin with
                        // 't' or 'f'; 'trailer' is tried only when neither boolean matches.
                        bool trueCondition = false;
                        bool falseCondition = false;

                        if (i + 3 < data.Length)
                            trueCondition = data[i] == (byte)'t' &&
                                            data[i + 1] == (byte)'r' &&
                                            data[i + 2] == (byte)'u' &&
                                            data[i + 3] == (byte)'e';

                        if (i + 4 < data.Length)
                            falseCondition = data[i] == (byte)'f' &&
                                             data[i + 1] == (byte)'a' &&
                                             data[i + 2] == (byte)'l' &&
                                             data[i + 3] == (byte)'s' &&
                                             data[i + 4] == (byte)'e';

                        if (trueCondition ||
                            falseCondition)
                            tokenType =  TokenKind.Ev_Boolean_Value ;
                        else
                        {
                            if (i + 6 < data.Length)
                            {
                                if (data[i] == (byte)'t' &&
                                                            data[i + 1] == (byte)'r' &&
                                                            data[i + 2] == (byte)'a' &&
                                                            data[i + 3] == (byte)'i' &&
                                                            data[i + 4] == (byte)'l' &&
                                                            data[i + 5] == (byte)'e' &&
                                                            data[i + 6] == (byte)'r')
                                    tokenType =  TokenKind.Ev_Trailer ;
                                else
                                    tokenType =  TokenKind.Ev_Not_Intialized;
                            }
                            else
                                tokenType =  TokenKind.Ev_Not_Intialized;
                        }

                        break;
                    }
                case 'e':
                    {
                        // Needs six bytes from i for 'endobj'; with fewer bytes left the token
                        // stays unclassified.
                        if (i + 5 < data.Length)
                        {
                            if (data[i] == (byte)'e' &&
                                                        data[i + 1] == (byte)'n' &&
                                                        data[i + 2] == (byte)'d' &&
                                                        data[i + 3] == (byte)'o' &&
                                                        data[i + 4] == (byte)'b' &&
                                                        data[i + 5] == (byte)'j')
                                tokenType =  TokenKind.Ev_End_Of_Object;
                            else
                                tokenType =  TokenKind.Ev_Not_Intialized;
                        }
                        else
                            tokenType =  TokenKind.Ev_Not_Intialized;

                        break;
                    }
                // Any other first byte, including ']', ')', '>' and '}', is left unclassified;
                // ParseArrayTokens stops on this result at the closing bracket, and
                // ParseKeyValuePairs skips such bytes.
                default:
                    {
                        tokenType =  TokenKind.Ev_Not_Intialized;
                        break;
                    }
            }

            return tokenType;
        }

        /// <summary>
        /// Determines the token type of the given start point/byte array.
        /// </summary>
        public static TokenKind PeekTokenType(byte[] data, int start)
        {
            // A single-position classifier with no lookahead: '+' counts as numeric, ')' and '>'
            // are unclassified, and every other byte, including '#', '{', ']' and the starts of
            // 'null', 'obj' and 'endobj', becomes Ev_Keyword unless it begins 'true' or 'false'.
            if (data == null)
                return TokenKind.Ev_End_Of_Data;

            int i = start;
            while (i < data.Length &&
                PdfTokenizer.IsWhitespace(data[i]) == true)
                i++;

            if (i >= data.Length)
                return TokenKind.Ev_End_Of_Data;

            TokenKind tokenType = TokenKind.Ev_End_Of_Data;

            switch ((char)data[i])
            {
                case '%':
                    {
                        tokenType = TokenKind.Ev_Comment_EOL;
                        break;
                    }
                case '/':
                    {
                        tokenType = TokenKind.Ev_Literal_Name;
                        break;
                    }
                case '[':
                    {
                        tokenType = TokenKind.Ev_Literal_Open;
                        break;
                    }
                case '(':
                    {
                        tokenType = TokenKind.Ev_Literal_String;
                        break;
                    }
                case ')':
                    {
                        tokenType = TokenKind.Ev_Not_Intialized;
                        break;
                    }
                case '<':
                    {
                        if (i + 1 < data.Length)
                        {
                            if (data[i + 1] == '<')
                                tokenType = TokenKind.Ev_Double_Less_Than;
                            else
                                tokenType = TokenKind.Ev_Literal_String;
                        }
                        else
                            tokenType = TokenKind.Ev_Not_Intialized;

                        break;
                    }
                case '>':
                    {
                        tokenType =  TokenKind.Ev_Not_Intialized ;
                        break;
                    }
                case '+':
                case '-':
                case '.':
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        tokenType =  TokenKind.Ev_Numerical_Value  ;
                        break;
                    }
                default:
                    {
                        tokenType =  TokenKind.Ev_Keyword ;
                        // Bounds are checked byte by byte, so a truncated 'tru' at the buffer end
                        // stays a keyword.
                        if (data[i] == (byte)'t' &&
                            i + 1 < data.Length &&
                            data[i + 1] == (byte)'r' &&
                            i + 2 < data.Length &&
                            data[i + 2] == (byte)'u' &&
                            i + 3 < data.Length &&
                            data[i + 3] == (byte)'e')
                            tokenType = TokenKind.Ev_Boolean_Value;
                        else if (data[i] == (byte)'f' &&
                                 i + 1 < data.Length &&
                                 data[i + 1] == (byte)'a' &&
                                 i + 2 < data.Length &&
                                 data[i + 2] == (byte)'l' &&
                                 i + 3 < data.Length &&
                                 data[i + 3] == (byte)'s' &&
                                 i + 4 < data.Length &&
                                 data[i + 4] == (byte)'e')
                            tokenType = TokenKind.Ev_Boolean_Value;
                        break;
                    }
            }

            return tokenType;
        }

        /// <summary>
        /// Determines the object id within the given byte array.
        /// </summary>
        public static int ParseInt(byte[] data)
        {
            // The end position is discarded; only the value read from index 0 is returned.
            int initVal = 0;
            return PdfTokenizer.ParseInt(data, 0, out initVal);
        }

        /// <summary>
        /// Determines the object id from the given byte array.
        /// </summary>
        public static int ParseInt(byte[] data, out int nextTokenStart)
        {
            return PdfTokenizer.ParseInt(data, 0, out nextTokenStart);
        }

        /// <summary>
        /// Determines the object id from the given byte array.
        /// </summary>
        public static int ParseInt(byte[] data, int start, out int nextTokenStart)
        {
            // Parsing goes through double, so '3.7' yields 3 by truncation toward zero and an
            // exponent form such as '1e2' yields 100; a token that double.Parse rejects raises
            // PdfParseException.
            return (int)PdfTokenizer.ParseRealToken(data, start, out nextTokenStart);
        }

        /// <summary>
        /// Determines the numerical value within the given byte array.
        /// </summary>
        public static double ParseReal(byte[] data)
        {
            // Reads the first token from index 0 and discards its end position.
            int initVal = 0 ;
            return PdfTokenizer.ParseReal(data, 0, out initVal);
        }

        /// <summary>
        /// Determines the numerical value from the given byte array.
        /// </summary>
        public static double ParseReal(byte[] data, int start, out int nextTokenStart)
        {
            // The token is the run after the leading whitespace up to the next whitespace or
            // delimiter byte; for '  -0.5]' it is '-0.5', and nextTokenStart lands on the ']'.
            int dataStart = start;
            while (dataStart < data.Length &&
                   PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            while (nextTokenStart < data.Length &&
                            PdfTokenizer.IsWhitespace(data[nextTokenStart]) == false &&
                            PdfTokenizer.IsDelimiter(data[nextTokenStart]) == false)
                nextTokenStart++;

            byte[] dataVal = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)dataVal, 0, dataVal.Length);
            
            string strVal = System.Text.Encoding.ASCII.GetString(dataVal);
            double val = 0;
            // Invariant culture keeps '.' as the decimal point whatever the machine locale. Every
            // exception from double.Parse, including the one for an empty token, becomes a
            // PdfParseException that reports the original start rather than the position after the
            // whitespace.
            try
            {
                val = double.Parse(strVal, CultureInfo.InvariantCulture);
            }
            catch
            {
                PdfTokenizer.ThrowParseError("Can not parse numerical value.", data, start);
            }

            // Reached only on success, since ThrowParseError never returns normally.
            return val;
        }

        /// <summary>
        /// Determines the numerical value within the given byte array.
        /// </summary>
        public static double ParseRealToken(byte[] data, int start, out int nextTokenStart)
        {
            // Same steps as the three-argument ParseReal; the ParseInt overloads route through
            // this method.
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            while (nextTokenStart < data.Length &&
                            PdfTokenizer.IsWhitespace(data[nextTokenStart]) == false &&
                            PdfTokenizer.IsDelimiter(data[nextTokenStart]) == false)
                nextTokenStart++;

            byte[] dataVal = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)dataVal, 0, dataVal.Length);

            string strVal = System.Text.Encoding.ASCII.GetString(dataVal);
            double val = 0;
            try
            {
                val = double.Parse(strVal, CultureInfo.InvariantCulture);
            }
            catch
            {
                PdfTokenizer.ThrowParseError("Can not parse numerical value.", data, start);
            }

            return val;
        }

        /// <summary>
        /// Determines the string following the given start position.
        /// </summary>
        public static string ParseToken(byte[] data, int start, out int nextTokenStart)
        {
            // Composite tokens are handed to their slicers and returned trimmed; everything else
            // is cut here as a bare word.
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // Because of GetTokenType's lookahead, a leading '12 0 R' comes back whole as a
            // reference and '12 0 obj' as the header up to 'obj', not just as '12'.
            TokenKind tokenType = PdfTokenizer.GetTokenType(data, dataStart, 0);
            if (tokenType == TokenKind.Ev_Literal_Open)
            {
                byte[] val = PdfTokenizer.ParseArrayDefinition(data, dataStart, out nextTokenStart);
                return System.Text.Encoding.ASCII.GetString(val).Trim();
            }
            else if (tokenType == TokenKind.Ev_PostScript_Open)
            {
                byte[] val = PdfTokenizer.ParsePostScriptFunction(data, dataStart, out nextTokenStart);
                return System.Text.Encoding.ASCII.GetString(val).Trim();
            }
            else if(tokenType == TokenKind.Ev_Indirect_Reference_Object)
            {
                byte[] val = PdfTokenizer.ParseReferenceToken(data, dataStart, out nextTokenStart);
                return System.Text.Encoding.ASCII.GetString(val).Trim();
            }
            else if (tokenType == TokenKind.Ev_Start_Of_Object)
            {
                byte[] val = PdfTokenizer.ParseObjToken(data, dataStart, out nextTokenStart);
                return System.Text.Encoding.ASCII.GetString(val).Trim();
            }
            else if (tokenType == TokenKind.Ev_Double_Less_Than)
            {
                // ParseDictionaryToken returns null for an unterminated dictionary, and
                // Encoding.GetString then throws ArgumentNullException.
                byte[] val = PdfTokenizer.ParseDictionaryToken(data, dataStart, out nextTokenStart);
                return System.Text.Encoding.ASCII.GetString(val).Trim();
            }
            else
            {
                // The '/' is stepped over first because it is itself a delimiter and would
                // otherwise stop the scan at once. The text still starts at dataStart and keeps
                // the slash, so '/Type /Page' gives '/Type' with nextTokenStart 5. A token that
                // starts with another delimiter, such as '(', yields an empty string and leaves
                // nextTokenStart unchanged.
                if (data[nextTokenStart] == '/')
                    nextTokenStart++;

                // Get the end of the current token.
                while (nextTokenStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[nextTokenStart]) == false &&
                    PdfTokenizer.IsDelimiter(data[nextTokenStart]) == false)
                    nextTokenStart++;

                // If the token is a numerical value, a comment may follow it directly.
                // In this case the first '%' is taken as the end of the value.
                if (tokenType == TokenKind.Ev_Numerical_Value)
                {
                    // Example: for '12%note' the first scan runs to the end of the whole run, and
                    // this rescan stops at the '%', returning '12' with nextTokenStart on the '%'.
                    int tempNextTokenStart = dataStart;
                    while (tempNextTokenStart < nextTokenStart &&
                        data[tempNextTokenStart] != '%' &&
                        PdfTokenizer.IsWhitespace(data[tempNextTokenStart]) == false &&
                        PdfTokenizer.IsDelimiter(data[tempNextTokenStart]) == false)
                        tempNextTokenStart++;

                    nextTokenStart = tempNextTokenStart;
                }

                byte[] val = new byte[nextTokenStart - dataStart];
                Array.Copy((Array)data, dataStart, (Array)val, 0, val.Length);

                // No Trim here, unlike the delegated branches; the scan already leaves out the
                // surrounding whitespace.
                return System.Text.Encoding.ASCII.GetString(val);
            }            
        }
        /// <summary>
        /// Determines a literal or hexadecimal string from the given data array 
        /// </summary>
        public static byte[] ParseStringToken(byte[] data, int start, out int nextTokenStart)
        {
            // Two forms are handled: one opened by '<' runs to the first '>', and any other form
            // is treated as a parenthesized string with nesting.
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // The hex form has no nesting check; the slice ends at the first '>' after the opening
            // byte.
            if (nextTokenStart < data.Length &&
                data[nextTokenStart] == '<')
                while (nextTokenStart < data.Length &&
                        data[nextTokenStart] != '>')
                        nextTokenStart++;

            else
            {
                // arrayStartCount tracks parenthesis depth; getOut becomes true when an unescaped
                // ')' brings the depth back to zero, and nextTokenStart then stays on that closing
                // byte.
                bool getOut = false;
                int arrayStartCount = 0;
                while (nextTokenStart < data.Length &&
                        getOut == false)
                {
                    if (data[nextTokenStart] == '(')
                    {
                        // A parenthesis counts only when preceded by an even number of
                        // backslashes, since an odd count means it is escaped; this backward scan
                        // may look at bytes before dataStart.
                        int slashCount = 0;
                        int tempNextTokenStart = nextTokenStart - 1;

                        while (tempNextTokenStart >= 0 &&
                            data[tempNextTokenStart] == '\\')
                        {
                            slashCount++;
                            tempNextTokenStart--;
                        }

                        if (slashCount % 2 == 0)
                            arrayStartCount++;
                    }
                    if (data[nextTokenStart] == ')')
                    {
                        int slashCount = 0;
                        int tempNextTokenStart = nextTokenStart - 1;

                        while (tempNextTokenStart >= 0 &&
                            data[tempNextTokenStart] == '\\')
                        {
                            slashCount++;
                            tempNextTokenStart--;
                        }

                        // Example: for the bytes ( a \ ) b ) the ')' after one backslash is
                        // skipped and the final ')' closes the string at depth zero; for '(x(y)z)'
                        // the inner pair raises and lowers the depth, so only the last ')' ends
                        // the string.
                        if (slashCount % 2 == 0)
                            arrayStartCount--;
                        getOut = (arrayStartCount == 0);
                    }

                    if (getOut == false)
                        nextTokenStart++;
                }
            }
            // Takes the closing '>' or ')' into the slice; when the buffer ends first,
            // nextTokenStart already equals its length and the slice simply runs to the end.
            if(nextTokenStart < data.Length)
                nextTokenStart ++;
            
            byte[] val = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)val, 0, val.Length);

            // The extracted bytes, including their delimiters, pass through DateFormatter.UnescapeString
            // before the '#' marker is prepended. Callers receive '#' followed by the result of
            // that call.
            val = StreamFilters.DateFormatter.UnescapeString(val);

            // The result is one byte longer than what UnescapeString returned.
            byte[] v = new byte[val.Length + 1];
            v[0] = (byte)'#';
            Array.Copy((Array)val, 0, (Array)v, 1, val.Length);

            return v;
        }
        /// <summary>
        /// Determines an indirect reference object from the given data stream.
        /// </summary>
        public static byte[] ParseReferenceToken(byte[] data, int start, out int nextTokenStart)
        {
            // No numbers are parsed here: the slice runs from the first non-whitespace byte
            // through the first 'R' or 'r', so '12 0 R /Next' gives '12 0 R' with nextTokenStart
            // 6. ParseIndirectReference can then turn the slice into its two numbers.
            int dataStart = start;
            while (dataStart < data.Length &&
                PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            while (nextTokenStart < data.Length &&
                data[nextTokenStart] != (byte)'R' &&
                data[nextTokenStart] != (byte)'r')
                nextTokenStart++;

            // With no 'R' anywhere after the start, the call fails through ThrowParseError instead
            // of returning.
            if (nextTokenStart >= data.Length)
                PdfTokenizer.ThrowParseError("Invalid indirect reference.", data, dataStart);

            // Steps over the 'R' so that it becomes part of the slice.
            nextTokenStart++;

            byte[] indirectRef = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)indirectRef, 0, indirectRef.Length);
            return indirectRef;
        }
        /// <summary>
        /// Determines a keyword token from the given data.
        /// </summary>
        public static byte[] ParseKeywordToken(byte[] data, int start, out int nextTokenStart)
        {
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // A leading delimiter is consumed as part of the token, so every call makes progress:
            // '>>' yields '>' on each of two calls, and 'obj <<' yields 'obj'.
            if (PdfTokenizer.IsDelimiter(data[nextTokenStart]) == true)
                nextTokenStart++;

            while (nextTokenStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[nextTokenStart]) == false &&
                    PdfTokenizer.IsDelimiter(data[nextTokenStart]) == false)
                nextTokenStart++;

            byte[] val = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)val, 0, val.Length);
            
            return val;
        }

        /// <summary>
        /// Determines the data up to and including the 'obj' keyword from the given data stream.
        /// </summary>
        public static byte[] ParseObjToken(byte[] data, int start, out int nextTokenStart)
        {
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // Searches byte by byte for the first 'obj' sequence, without regard to token
            // boundaries, so '3 0 obj <<' gives '3 0 obj' with nextTokenStart just after the 'j'.
            while (nextTokenStart + 2 < data.Length &&
                   !(data[nextTokenStart] == (byte)'o' &&
                     data[nextTokenStart + 1] == (byte)'b' &&
                     data[nextTokenStart + 2] == (byte)'j'))
                nextTokenStart++;

            // Fails when no 'obj' with all three bytes lies inside the buffer.
            if (nextTokenStart + 2 >= data.Length)
                PdfTokenizer.ThrowParseError("Invalid object definition.", data, dataStart);

            // The three increments move past 'o', 'b' and 'j'.
            nextTokenStart++;
            nextTokenStart++;
            nextTokenStart++;

            byte[] booleanVal = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)booleanVal, 0, booleanVal.Length);
            
            return booleanVal;
        }

        /// <summary>
        /// Determines a comment from the given data.
        /// </summary>
        public static byte[] ParseCommentLine(byte[] data, int start, out int nextTokenStart)
        {
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // The comment runs from the first non-whitespace byte up to, but not including, the
            // first byte 13 or 10, where nextTokenStart stops; that line-end byte is left for the
            // next whitespace skip. Without a line end the comment runs to the buffer end.
            while(nextTokenStart < data.Length &&
                data[nextTokenStart] != (byte)13 &&
                data[nextTokenStart] != (byte)10)
                nextTokenStart++;

            byte[] comment = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)comment, 0, comment.Length);
            
            return comment;
        }

        /// <summary>
        /// Determines the array notation from the given data in case that data array represent an array.
        /// </summary>
        public static byte[] ParseNextToken(byte[] data, int start, out int nextTokenStart)
        {
            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            // Only whitespace is left: the result is null with nextTokenStart at the buffer end.
            if (dataStart >= data.Length)
            {
                nextTokenStart = dataStart;
                return null;
            }

            nextTokenStart = dataStart;
            // Unlike ParseToken, there is no branch for PostScript procedures or object headers
            // here, so a header such as '3 0 obj' is cut as the bare word '3', and '{' comes back
            // empty.
            TokenKind tokenType = PdfTokenizer.GetTokenType(data, dataStart, 0);
            byte[] val = null;
            if (tokenType == TokenKind.Ev_Literal_Open)
                return PdfTokenizer.ParseArrayDefinition(data, dataStart, out nextTokenStart);
            else if (tokenType == TokenKind.Ev_Indirect_Reference_Object)
                return PdfTokenizer.ParseReferenceToken(data, dataStart, out nextTokenStart);
            else if (tokenType == TokenKind.Ev_Double_Less_Than)
                return PdfTokenizer.ParseDictionaryToken(data, dataStart, out nextTokenStart);
            else if(tokenType == TokenKind.Ev_Literal_String)
                return PdfTokenizer.ParseStringToken(data, dataStart, out nextTokenStart);

            else
            {
                // Same bare-word rule as ParseToken: a name keeps its leading '/', and a token
                // that begins with any other unhandled delimiter gives an empty array without
                // moving nextTokenStart.
                if (data[nextTokenStart] == '/')
                    nextTokenStart++;

                // Get the end of the current token.
                while (nextTokenStart < data.Length &&
                        PdfTokenizer.IsWhitespace(data[nextTokenStart]) == false &&
                        PdfTokenizer.IsDelimiter(data[nextTokenStart]) == false)
                    nextTokenStart++;

                val = new byte[nextTokenStart - dataStart];
                Array.Copy((Array)data, dataStart, (Array)val, 0, val.Length);
                
                return val;
            }            
        }

        /// <summary>
        /// Determines the next token from the given array.
        /// </summary>
        public static byte[] ParseTokenOfType(TokenKind tokenType, byte[] data, int start, out int nextTokenStart)
        {
            // The caller's type decides the slicer, and no classification happens here. For an
            // unclassified byte the result is null and the position moves one byte past start,
            // without a whitespace skip, so a caller looping on this method always advances.
            if(tokenType == TokenKind.Ev_Not_Intialized )
            {
                nextTokenStart = start + 1;
                return null;
            }

            int dataStart = start;
            while (dataStart < data.Length &&
                    PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            byte[] val = null;
            switch (tokenType)
            {
                case TokenKind.Ev_Literal_Open:
                    {
                        val = PdfTokenizer.ParseArrayDefinition(data, dataStart, out nextTokenStart);
                        break;
                    }
                case TokenKind.Ev_Indirect_Reference_Object:
                    {
                        val = PdfTokenizer.ParseReferenceToken(data, dataStart, out nextTokenStart);
                        break;
                    }
                case TokenKind.Ev_Double_Less_Than:
                    {
                        val = PdfTokenizer.ParseDictionaryToken(data, dataStart, out nextTokenStart);
                        break;
                    }
                case TokenKind.Ev_Literal_String:
                    {
                        val = PdfTokenizer.ParseStringToken(data, dataStart, out nextTokenStart);
                        break;
                    }
                // A comment runs to the line end, so any spaces inside it belong to the slice.
                case TokenKind.Ev_Comment_EOL:
                    {
                        val = PdfTokenizer.ParseCommentLine(data, dataStart, out nextTokenStart);
                        break;
                    }
                // Boolean, keyword and every type without its own case, such as numbers and names,
                // are cut as bare words.
                case TokenKind.Ev_Boolean_Value:
                case TokenKind.Ev_Keyword:
                default:
                    {
                        // The starting '/' is taken into account within the length of the 
                        // given name will act as a delimiter.   
                        if (data[nextTokenStart] == (byte)'/')
                            nextTokenStart++;

                        // Stopping on the IsDelimiterOrWhitespace set is the same as stopping on
                        // either IsWhitespace or IsDelimiter.
                        while (nextTokenStart < data.Length &&
                                PdfTokenizer.IsDelimiterOrWhitespace(data[nextTokenStart]) == false)
                            nextTokenStart++;

                        // A token that starts with a delimiter other than '/', for example ']',
                        // still yields that one byte, so this branch never returns an empty slice
                        // and the caller always advances.
                        if (nextTokenStart == dataStart)
                            nextTokenStart++;

                        val = new byte[nextTokenStart - dataStart];
                        Array.Copy((Array)data, dataStart, (Array)val, 0, val.Length);                      
                        break;
                    }
            }

            return val;
        }

        /// <summary>
        /// Determines an array of byte streams representing a PDF array object.
        /// </summary>
        public static byte[] ParseArrayDefinition(byte[] data, int start, out int nextTokenStart)
        {
            int dataStart = start;
            while (dataStart < data.Length &&
                PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // arrayStartCount is the bracket depth and inRoundBracket marks the inside of a
            // parenthesized string, where brackets are ignored; the loop breaks with
            // nextTokenStart on the ']' that returns the depth to zero.
            int arrayStartCount = 0;
            bool inRoundBracket = false;
            do
            {
                if (data[nextTokenStart] == (byte)'[' &&
                    inRoundBracket == false)
                    arrayStartCount++;

                if (data[nextTokenStart] == (byte)']' &&
                    inRoundBracket == false)
                {
                    arrayStartCount--;
                    if (arrayStartCount == 0)
                        break;
                }
                // A '(' opens string mode only when the byte before it is not a backslash;
                // parentheses inside string mode are not counted, so the first unescaped ')' ends
                // it.
                if (data[nextTokenStart] == (byte)'(' &&
                    data[nextTokenStart - 1] != (byte)'\\' &&
                    inRoundBracket == false)
                    inRoundBracket = true;

                // A ')' ends string mode only after an even number of backslashes, so in the bytes
                // ( a \ ) ] ) the ']' stays ignored and the last ')' ends the string.
                if (data[nextTokenStart] == (byte)')')
                {
                    if (inRoundBracket == true)
                    {
                        int slashCount = 0;
                        int tempNextTokenStart = nextTokenStart - 1;

                        while (data[tempNextTokenStart] == '\\')
                        {
                            slashCount++;
                            tempNextTokenStart--;
                        }

                        inRoundBracket = !(slashCount % 2 == 0);
                    }
                }

                ++nextTokenStart;
            }
            while (nextTokenStart != data.Length);

            // Reaching the buffer end means no matching ']' was found, and ThrowParseError aborts.
            // Example: '[1 [2] (x]) 3] /N' returns '[1 [2] (x]) 3]', with nextTokenStart just
            // after the final ']'.
            if (nextTokenStart == data.Length)
                PdfTokenizer.ThrowParseError("Invalid array definition.", data, dataStart);

            // Moves past the closing ']' so that it is included in the slice.
            nextTokenStart ++;
            byte[] array = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)array, 0, array.Length);
            
            return array;
        }

        /// <summary>
        /// Determines an array of byte streams representing a PostScript notation.
        /// </summary>
        public static byte[] ParsePostScriptFunction(byte[] data, int start, out int nextTokenStart)
        {
            // Same depth-and-string scan as ParseArrayDefinition, but counting '{' and '}', so '{
            // 1 { 2 } if }' is returned whole with its nested braces.
            int dataStart = start;
            while (dataStart < data.Length &&
                PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            int arrayStartCount = 0;
            bool inRoundBracket = false;
            do
            {
                if (data[nextTokenStart] == (byte)'{' &&
                    inRoundBracket == false)
                    arrayStartCount++;

                if (data[nextTokenStart] == (byte)'}' &&
                    inRoundBracket == false)
                {
                    arrayStartCount--;
                    if (arrayStartCount == 0)
                        break;
                }
                if (data[nextTokenStart] == (byte)'(' &&
                    data[nextTokenStart - 1] != (byte)'\\' &&
                    inRoundBracket == false)
                    inRoundBracket = true;

                if (data[nextTokenStart] == (byte)')')
                {
                    if (inRoundBracket == true)
                    {
                        int slashCount = 0;
                        int tempNextTokenStart = nextTokenStart - 1;

                        while (data[tempNextTokenStart] == '\\')
                        {
                            slashCount++;
                            tempNextTokenStart--;
                        }

                        inRoundBracket = !(slashCount % 2 == 0);
                    }
                }

                ++nextTokenStart;
            }
            while (nextTokenStart != data.Length);

            // With no matching '}' before the buffer end, PdfParseException is raised.
            if (nextTokenStart == data.Length)
                PdfTokenizer.ThrowParseError("Invalid PostScript function definition.", data, dataStart);

            nextTokenStart++;
            byte[] array = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)array, 0, array.Length);

            return array;
        }

        /// <summary>
        /// Determines an array of byte streams representing a PDF dictionary object.
        /// </summary>
        public static byte[] ParseDictionaryToken(byte[] data, int start, out int nextTokenStart)
        {
            // Works on a copy one byte longer whose last byte is zero-valued, so the two-byte
            // checks below can read data[nextTokenStart + 1] at the last real byte. From here on
            // data.Length means that padded length; the caller's array is not changed.
            byte[] temp = new byte[data.Length + 1];
            Array.Copy((Array)data, 0, (Array)temp, 0, data.Length);
            data = temp;

            int dataStart = start;
            while (dataStart < data.Length &&
                PdfTokenizer.IsWhitespace(data[dataStart]) == true)
                dataStart++;

            nextTokenStart = dataStart;
            // arrayStartCount counts '<<' openings against '>>' closings outside parenthesized
            // strings; the single '<' and '>' of a hex string form no pair and are not counted
            // unless two of them sit side by side.
            int arrayStartCount = 0;
            bool inRoundBracket = false;
            bool bFlag = false; 
            do
            {
                if (data[nextTokenStart] == (byte)'<' &&
                    data[nextTokenStart + 1] == (byte)'<' &&
                    inRoundBracket == false)
                    arrayStartCount++;

                if (data[nextTokenStart] == (byte)'>' &&
                    data[nextTokenStart + 1] == (byte)'>' &&
                    inRoundBracket == false)
                {
                    // bFlag is set when an inner '>>' closes, and the extra step after the
                    // increment below skips that pair's second '>'. In '>>>>' the inner and outer
                    // pairs are therefore matched at their own positions; without the skip, the
                    // second and third bytes would be read as the outer pair and the last '>'
                    // would be cut off. Example: '<< /A << /B 1 >> >>' ends with nextTokenStart on
                    // the outer '>>'.
                    arrayStartCount--;
                    if (arrayStartCount == 0)
                        break;
                    else
                        bFlag = true; 
                }
                if (data[nextTokenStart] == (byte)'(' &&
                    data[nextTokenStart - 1] != (byte)'\\' &&
                    inRoundBracket == false)
                    inRoundBracket = true;

                if (data[nextTokenStart] == (byte)')')
                {
                    if (inRoundBracket == true)
                    {
                        int slashCount = 0;
                        int tempNextTokenStart = nextTokenStart - 1;

                        while (data[tempNextTokenStart] == '\\')
                        {
                            slashCount++;
                            tempNextTokenStart--;
                        }

                        inRoundBracket = !(slashCount % 2 == 0);
                    }
                }

                ++nextTokenStart;
                if (bFlag)
                {
                    nextTokenStart++;
                    bFlag = false; 
                }
            }
            while (nextTokenStart < data.Length );

            // Ending the scan at the padded length means no closing '>>' was found, and the result
            // is null rather than an exception, unlike the array and PostScript scanners.
            if (nextTokenStart == data.Length)
                return null;

            // Steps over both bytes of the closing '>>'; for '<<>>' the break comes at index 2,
            // and the slice is all four bytes.
            nextTokenStart ++;
            nextTokenStart ++;
            byte[] dictionary = new byte[nextTokenStart - dataStart];
            Array.Copy((Array)data, dataStart, (Array)dictionary, 0, dictionary.Length);

            return dictionary;
        }

        /// <summary>
        /// Retrieves the PDF dictionary from the given byte array.
        /// </summary>
        public static PdfDictionary ParseKeyValuePairs(byte[] pdfObject, Hashtable validTypes)
        {
            // Create the dictionary.
            PdfDictionary dictionary = new PdfDictionary();

            // currDictKey holds the pending key, with the empty string meaning none, and
            // currDictVal holds the value parsed for it; a pair is stored only after a value case
            // runs while a key is pending.
            int start = 0;
            int nextTokenStart = start;
            string currDictKey = "";
            byte[] currDictVal = null;


            // Skip the leading white spaces and the dictionary opening.
            if (pdfObject == null)
            {
                // A null object gives an empty dictionary, not null.
                return dictionary;
            }
            while (start < pdfObject.Length &&
                    PdfTokenizer.IsWhitespace(pdfObject[start]) == true)
                start++;
            // Precondition: the first non-whitespace bytes are the two-byte '<<' opener, and they
            // are stepped over as they are.
            start += 2;

            TokenKind tokenType = PdfTokenizer.GetTokenType(pdfObject, start, 0);
            // Trace for '<< /Type /Page /Count 3 >>' with no validTypes: '/Type' becomes the key
            // and '/Page' its value, then '/Count' the next key and '3' its value. Each closing
            // '>' is unclassified and skipped one byte at a time, and the loop ends at
            // Ev_End_Of_Data with every key stored including its '/'.
            while (tokenType != TokenKind.Ev_End_Of_Data)
            {
                // A name read while no key is pending is always taken as a key.
                if (tokenType == TokenKind.Ev_Literal_Name &&
                    currDictKey == "")
                {
                    currDictKey = PdfTokenizer.ParseToken(pdfObject, start, out nextTokenStart);
                    start = nextTokenStart;
                    tokenType = PdfTokenizer.GetTokenType(pdfObject, start, 0);
                }
                else
                {
                    switch (tokenType)
                    {
                        case TokenKind.Ev_Literal_Name:
                            {                                
                                // Check if the current string is an object if not let's hold it.
                                string tempHolder = PdfTokenizer.ParseToken(pdfObject, start, out nextTokenStart);
                                // With a key pending, a name found in validTypes becomes the new
                                // key, and the earlier key is dropped without an entry; any other
                                // name becomes the pending key's value. The lookup uses the text
                                // with its '/', so validTypes has to be keyed that way.
                                if (validTypes != null &&
                                    validTypes[tempHolder] != null)
                                {
                                    currDictKey = tempHolder;
                                    
                                    start = nextTokenStart;
                                    tokenType = PdfTokenizer.GetTokenType(pdfObject, start, 0);
                                    continue;
                                }                                
                                else
                                {
                                    currDictVal = System.Text.Encoding.ASCII.GetBytes(tempHolder);
                                    start = nextTokenStart;
                                }
                                break;
                            }
                        // Comments are skipped without touching the pending key.
                        case TokenKind.Ev_Comment_EOL:
                            {
                                PdfTokenizer.ParseCommentLine(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                tokenType = PdfTokenizer.GetTokenType(pdfObject, start, 0);
                                continue;
                            }
                        // Arrays, nested dictionaries, references and strings are stored as their
                        // raw bytes, so the caller parses those values further, for example with
                        // ParseIntArray or ParseIndirectReference.
                        case TokenKind.Ev_Literal_Open:
                            {
                                currDictVal = PdfTokenizer.ParseArrayDefinition(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                break;
                            }
                        case TokenKind.Ev_Boolean_Value:
                            {
                                string dictVal = PdfTokenizer.ParseToken(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                currDictVal = System.Text.Encoding.ASCII.GetBytes(dictVal);
                                break;
                            }
                        case TokenKind.Ev_Double_Less_Than:
                            {
                                // A '<<' with no pending key is stepped over, and its contents
                                // join the same flat scan; with a key, the nested dictionary is
                                // sliced whole as that key's value. If it has no closing '>>', the
                                // value is null and start moves past the buffer end.
                                if (currDictKey != "")
                                {
                                    currDictVal = PdfTokenizer.ParseDictionaryToken(pdfObject, start, out nextTokenStart);
                                    start = nextTokenStart;
                                }
                                else
                                    start += 2;

                                break;                                
                            }
                        // Because of GetTokenType's lookahead, '5 0 R' arrives here as a
                        // reference, not as the number 5.
                        case TokenKind.Ev_Indirect_Reference_Object:
                            {
                                currDictVal = PdfTokenizer.ParseReferenceToken(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                break;
                            }
                        case TokenKind.Ev_Literal_String:
                            {
                                currDictVal = PdfTokenizer.ParseStringToken(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                break;
                            }
                        // A number not followed by a reference marker or by 'obj' is kept as its
                        // text, for example '3'.
                        case TokenKind.Ev_Numerical_Value:
                            {
                                string holdThisValue = PdfTokenizer.ParseToken(pdfObject, start, out nextTokenStart);
                                start = nextTokenStart;
                                currDictVal = System.Text.Encoding.ASCII.GetBytes(holdThisValue);
                                break;
                            }
                        // A null value clears the pending key, so that key is left out of the
                        // dictionary altogether instead of being stored with a null value.
                        case TokenKind.Ev_Null_Value:
                            {                                
                                PdfTokenizer.ParseToken(pdfObject, start, out nextTokenStart);                                
                                start = nextTokenStart;
                                currDictKey = "";
                                break;
                            }
                        // Anything unclassified, including the closing '>' bytes, 'obj', 'endobj',
                        // '{' and 'trailer', is skipped one keyword at a time and discards the
                        // pending key.
                        case TokenKind.Ev_Not_Intialized:
                        case TokenKind.Ev_Start_Of_Object:
                        case TokenKind.Ev_End_Of_Object:
                        case TokenKind.Ev_PostScript_Open:
                        case TokenKind.Ev_Trailer:
                            {                                                    
                                PdfTokenizer.ParseKeywordToken(pdfObject, start, out nextTokenStart);                            
                                start = nextTokenStart;
                                currDictKey = "";
                                break;
                            }
                    }

                    // Storing through the indexer overwrites an earlier value for a repeated key,
                    // so the last occurrence wins.
                    if (currDictKey != "")
                    {
                        dictionary[currDictKey] = currDictVal;
                        currDictKey = "";
                        currDictVal = null;
                    }
                    // Re-classifies from the new position, which each case above has moved forward
                    // past the token it handled.
                    tokenType = PdfTokenizer.GetTokenType(pdfObject, start, 0);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Skips the object header and determines the token type of the object's content.
        /// </summary>
        public static TokenKind ParseObjectHeader(byte[] pdfObject, int start, out int contentStartPostion)
        {
            // Accepts a header of up to three tokens (number, number, 'obj') and returns early
            // when 'obj' appears in the first or second position. GetTokenType already recognizes
            // '3 0 obj' at its first digit, so that common input takes the first else branch,
            // where ParseToken slices the whole header in one call.
            int tempStart = start;
            int nextTokenStart = tempStart;

            // Check if the first token is an object.
            TokenKind tokenType = PdfTokenizer.GetTokenType(pdfObject, tempStart, 0);
            // Any other leading token raises PdfParseException.
            if (tokenType != TokenKind.Ev_Numerical_Value &&
                tokenType != TokenKind.Ev_Start_Of_Object)
                PdfTokenizer.ThrowParseError("Unexpected token found on first position.", pdfObject, tempStart);

            // Get the next token, which is the ending of the current one.
            if (tokenType == TokenKind.Ev_Numerical_Value)
            {                
                // Reached only when GetTokenType's lookahead finds no reference marker or header
                // after the first number, so only that number is consumed.
                PdfTokenizer.ParseToken(pdfObject, tempStart, out nextTokenStart);                
                tempStart = nextTokenStart;
            }
            else
            {
                // contentStartPostion is set just after 'obj'; leading comments are then skipped
                // and the content's type is returned, for example Ev_Double_Less_Than for '3 0
                // obj' followed by a line break and '<<'.
                PdfTokenizer.ParseToken(pdfObject, tempStart, out contentStartPostion);
                tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);

                while (tokenType == TokenKind.Ev_Comment_EOL)
                {
                    PdfTokenizer.ParseCommentLine(pdfObject, contentStartPostion, out contentStartPostion);
                    tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);
                }
                return tokenType;
            }

            // Check if the second token is an object.
            tokenType = PdfTokenizer.GetTokenType(pdfObject, tempStart, 0);
            if (tokenType != TokenKind.Ev_Numerical_Value &&
                tokenType != TokenKind.Ev_Start_Of_Object)
                PdfTokenizer.ThrowParseError("Unexpected token found on second position.", pdfObject, tempStart);

            // Get the next token, which is the ending of the current one.
            if (tokenType == TokenKind.Ev_Numerical_Value)
            {                
                PdfTokenizer.ParseToken(pdfObject, tempStart, out nextTokenStart);                                
                tempStart = nextTokenStart;
            }
            else
            {
                PdfTokenizer.ParseToken(pdfObject, tempStart, out contentStartPostion);
                tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);

                while (tokenType == TokenKind.Ev_Comment_EOL)
                {
                    PdfTokenizer.ParseCommentLine(pdfObject, contentStartPostion, out contentStartPostion);
                    tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);
                }
                return tokenType;
            }

            // Check if the third token is the 'obj' token.
            tokenType = PdfTokenizer.GetTokenType(pdfObject, tempStart, 0);
            // After two numbers, the third token must be 'obj'.
            if(tokenType != TokenKind.Ev_Start_Of_Object)
                PdfTokenizer.ThrowParseError("Unexpected token found on third position.", pdfObject, tempStart);

            PdfTokenizer.ParseToken(pdfObject, tempStart, out contentStartPostion);
            tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);
            while (tokenType == TokenKind.Ev_Comment_EOL)
            {
                PdfTokenizer.ParseCommentLine(pdfObject, contentStartPostion, out contentStartPostion);
                tokenType = PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);
            }

            // Gives the same result as tokenType holds after the comment loop.
            return PdfTokenizer.GetTokenType(pdfObject, contentStartPostion, 0);
        }

        /// <summary>
        /// Extracts the object defintion from the given array.
        /// </summary>
        public static byte[] ParseObjectContent(byte[] data)
        {
            // Validate the given object.
            if (data == null)
                return null;
            
            // Starts at index 0 and skips leading comments before the object check.
            int valueStartPos = 0;
            byte[] objectDef = null;

            // Remove the leading comments.
            TokenKind tokenType = PdfTokenizer.GetTokenType(data);
            while (tokenType == TokenKind.Ev_Comment_EOL)
            {
                PdfTokenizer.ParseCommentLine(data, valueStartPos, out valueStartPos);
                tokenType = PdfTokenizer.GetTokenType(data, valueStartPos, 0);
            }

            // Check if the given array is an object.
            if (PdfTokenizer.GetTokenType(data, valueStartPos, 0) == TokenKind.Ev_Start_Of_Object)
            {                
                // Only input that GetTokenType sees as an object header is unwrapped; any other
                // input is returned as the same array that was passed in. The header is skipped
                // and the content sliced by its type. Example: '3 0 obj << /A 1 >> endobj' returns
                // '<< /A 1 >>'.
                tokenType = PdfTokenizer.ParseObjectHeader(data, valueStartPos, out valueStartPos);                
                if (tokenType == TokenKind.Ev_Literal_Open)                
                    objectDef = PdfTokenizer.ParseArrayDefinition(data, valueStartPos, out valueStartPos);                
                if (tokenType == TokenKind.Ev_Double_Less_Than )
                    objectDef = PdfTokenizer.ParseDictionaryToken(data, valueStartPos, out valueStartPos);
                if (tokenType == TokenKind.Ev_Indirect_Reference_Object)
                    objectDef = PdfTokenizer.ParseReferenceToken(data, valueStartPos, out valueStartPos);
                if(tokenType == TokenKind.Ev_Literal_String)
                    objectDef = PdfTokenizer.ParseStringToken(data, valueStartPos, out valueStartPos);

                // This switch handles the scalar and name types left over by the checks above; any
                // other content type, such as an unclassified byte, leaves the result null.
                switch (tokenType)
                {
                    case TokenKind.Ev_Boolean_Value:
                    case TokenKind.Ev_Numerical_Value:
                    case TokenKind.Ev_Null_Value:
                    case TokenKind.Ev_Literal_Name:
                    {
                        string holdThisval = PdfTokenizer.ParseToken(data, valueStartPos, out valueStartPos);                        
                        objectDef = System.Text.Encoding.ASCII.GetBytes(holdThisval);
                        break;
                    }
                }
            }
            else  
                objectDef = data;                 


            return objectDef;
        }

        /// <summary>
        /// Extracts a stream from the given object description.
        /// </summary>
        /// <param name="streamLength">
        /// The stream length defined into the dictionary. 
        /// </param>
        public static byte[] ExtractStreamData(byte[] data, int streamLength)
        {
            // stream stays null on every path that finds no data.
            byte[] stream = null;
            // Validate the given object.
            if (data == null)
                return stream;

            // A zero length is answered without copying: a one-element array holding byte 32 when
            // a 'stream' text comes before 'endstream', otherwise null. IndexOf finds the first
            // 'stream' text, which may be the tail of 'endstream'. When only 'endstream' is
            // present, that match starts three bytes after it, so the test fails; when neither is
            // present, both indices are -1 and the test fails too.
            if (streamLength == 0)
            {
                string strData = System.Text.Encoding.ASCII.GetString(data);
                if (strData.IndexOf("stream") < strData.IndexOf("endstream"))
                {
                    stream = new byte[1];
                    stream[0] = (byte)32;
                }
                return stream;
            }

            // The dictionary is found through the first '<' and skipped with ParseDictionaryToken;
            // if it has no closing '>>', start ends past the buffer and the null checks below
            // apply.
            int start = 0;
            while (start < data.Length &&
                data[start] != (byte)'<')
                start++;

            if (start >= data.Length)
                return null;

            PdfTokenizer.ParseDictionaryToken(data, start, out start);

            // After the dictionary: skip whitespace, skip the next non-whitespace run, which is
            // the keyword, then run to the first byte 13 or 10; each step returns null if the
            // buffer ends first.
            while (start < data.Length &&
                PdfTokenizer.IsWhitespace(data[start]) == true)
                start++;

            if (start >= data.Length)
                return null;

            while (start < data.Length &&
                PdfTokenizer.IsWhitespace(data[start]) == false)
                start++;

            if (start >= data.Length)
                return null;

            while (start < data.Length &&
                data[start] != (byte)13 &&
                data[start] != (byte)10)
                start++;

            if (start >= data.Length)
                return null;

            // One line ending is consumed: 13 alone, 13 followed by 10, or 10 alone; the stream
            // data starts at the byte after it.
            if (data[start] == (byte)13)
            {
                start++;
                if (start < data.Length &&
                    data[start] == (byte)10)
                    start++;
            }
            else if (data[start] == (byte)10)
                start++;

            // The declared length is used only when it is positive, smaller than the bytes that
            // remain, and leaves fewer than 24 bytes after it. Example: with 120 bytes remaining
            // and streamLength 100, the gap is 20, so exactly 100 bytes are copied; with 130
            // remaining the gap is 30, and the end marker is searched for instead.
            int totalSize = data.Length - start;
            if (streamLength > 0 &&
                streamLength < totalSize &&
                (totalSize - streamLength) < 24)
            {
                stream = new byte[streamLength];
                Array.Copy((Array)data, start, (Array)stream, 0, stream.Length);
            }
            else
            {
                // Searches backwards from the last position where 'endstream' fits, so the last
                // occurrence in the buffer is found; a buffer shorter than nine bytes starts at a
                // negative index and finds nothing.
                int endStart = data.Length - 9;                
                bool result = (endStart >= 0 &&
                               data[endStart + 0] == (byte)'e' &&
                               data[endStart + 1] == (byte)'n' &&
                               data[endStart + 2] == (byte)'d' &&
                               data[endStart + 3] == (byte)'s' &&
                               data[endStart + 4] == (byte)'t' &&
                               data[endStart + 5] == (byte)'r' &&
                               data[endStart + 6] == (byte)'e' &&
                               data[endStart + 7] == (byte)'a' &&
                               data[endStart + 8] == (byte)'m');
                while (result == false &&
                       endStart > 0)
                {
                    --endStart ;
                    result = (data[endStart + 0] == (byte)'e' &&
                               data[endStart + 1] == (byte)'n' &&
                               data[endStart + 2] == (byte)'d' &&
                               data[endStart + 3] == (byte)'s' &&
                               data[endStart + 4] == (byte)'t' &&
                               data[endStart + 5] == (byte)'r' &&
                               data[endStart + 6] == (byte)'e' &&
                               data[endStart + 7] == (byte)'a' &&
                               data[endStart + 8] == (byte)'m');
                }
                
                // A marker at or before the data start gives null.
                if (result && endStart > start)
                {
                    // The byte just before 'endstream' is always left out, and when that byte is
                    // 10 with a 13 before it, the 13 is left out too. Example: data, then 13 and
                    // 10, then 'endstream' gives the data without either byte; data then 10 gives
                    // the data without the 10.
                    endStart--;

                    if (data[endStart] == 10 &&
                        data[endStart - 1] == 13)
                        endStart--;
                    stream = new byte[endStart - start];
                    Array.Copy((Array)data, start, (Array)stream, 0, stream.Length);
                }
                else
                    stream = null;
            }
            return stream;
        }

        /// <summary>
        /// Generates trow procedure.
        /// </summary>
        public static void ThrowParseError(string msg, byte[] data, int start)
        {
            // The entire buffer, not only the part near start, is Base64-encoded into the message
            // along with start, so the message grows with the input; the method never returns
            // normally.
            string content = Convert.ToBase64String(data);

            throw new PdfParseException(
                string.Format("\r\n{0}\r\nData: {1}\r\nStart: {2}", msg, content, start));
        }
        #endregion
	}

    /// <summary>
    /// Maps key text, including the leading '/' that ParseKeyValuePairs keeps, to raw value bytes.
    /// </summary>
    internal class PdfDictionary
    {
        /// <summary>
        /// Holds every entry; GetEntries hands out this same table, so changes made through it are
        /// visible through the indexer.
        /// </summary>
        private System.Collections.Hashtable m_dictionary;
        public PdfDictionary()
        {
            m_dictionary = new System.Collections.Hashtable();
        }

        [System.Runtime.CompilerServices.SpecialName]
        public System.Collections.Hashtable GetEntries()
        {
            return m_dictionary;
        }

        public byte[] this[string key]
        {
            // A missing key reads as null, because the Hashtable indexer returns null for absent
            // keys. The cast fails for a value that is not a byte array, and such a value can only
            // be added through GetEntries.
            get { return (byte[])m_dictionary[key]; }
            // Assigning to an existing key replaces its value.
            set { m_dictionary[key] = value; }
        }
    }     
}

/*
 * Encodes text as a Code 128 barcode that can change code set partway through, choosing among sets
 * A, B and C as it goes. GetDataToEncode clears the symbol table, picks a start set, and walks the
 * input. For each character, set switch or shift it appends a key to an encoded string, and it
 * copies the matching entry from a fresh set A, B or C instance into barcodeSymbols under a unique
 * key from GetOffsetSymbol. GetCheckSumSymbols calls GetDataToEncode first, so the table, start
 * symbol and checkSumOffset it reads are rebuilt from the current data. GetPatternsByValue builds
 * a value-indexed width table from set A.
 */
using System;
using System.Text;
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    public class PDFCode128Barcode : PDFUnidimensionalBarcode
    {
        /// <summary>
        /// True for this mixed encoder; the set A subclass's constructors set it to false. It
        /// decides whether GetCheckSumSymbols finds the check character through checkSumOffset or
        /// by value.
        /// </summary>
        protected bool isMixedBarcode;
        /// <summary>
        /// Distance from the check sum value to the key under which GetDataToEncode stored the
        /// check symbol's entry. It is 0 when that key was free and grows by 256 for each taken key
        /// GetOffsetSymbol skipped. Example: sum 33 with key '!' already used gives key 0x121 and
        /// an offset of 256.
        /// </summary>
        private int checkSumOffset;

        public PDFCode128Barcode()
        {
            // Both quiet zones start at 10 and mixed mode is on by default. A subclass constructor
            // body runs after this and can switch mixed mode off.
            leftQuietZone = rightQuietZone = 10;
            isMixedBarcode = true;
        }

        public PDFCode128Barcode(string data, double left, double top)
            : this()
        {
            // this() has already run, so the defaults are in place before data and position are
            // assigned.
            this.Data = data;
            this.left = left;
            this.top = top;
        }

        public PDFCode128Barcode(string data)
            : this(data, 0, 0)
        {
        }

        protected override void Initialize()
        {
            // The stop key 'ÿ' is fixed here, but for this class GetDataToEncode copies in its
            // entry from set A. Subclasses call this first and then replace allowedSymbols.
            this.stopSymbol = 'ÿ';
            // Characters 0x00 through 0x7F plus ð to ô.
            this.allowedSymbols = "\x00\x01\x02\x03\x04\x05\x06\x07\x08\x09\x0a\x0b\x0c\x0d\x0e\x0f\x10\x11\x12\x13\x14\x15\x16\x17\x18\x19\x1a\x1b\x1c\x1d\x1e\x1f !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~\x7fðñòóô";
            this.intercharacterGapSize = 0;
            // GetCheckSumSymbols returns null unless this stays true.
            this.enableCheckSum = true;
            this.displayCheckSum = false;
        }

        /// <summary>
        /// Returns the one check character as a table key, computed from the start symbol and the
        /// encoded data.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (this.enableCheckSum)
            {
                // For this class the call also clears and rebuilds barcodeSymbols, startSymbol and
                // checkSumOffset. The start symbol must therefore be read after it, as on the next
                // line.
                string dataToEncode = this.GetDataToEncode(this.data);
                BarcodeSymbol symbol = (BarcodeSymbol)this.barcodeSymbols[this.startSymbol];
                int checkSum = symbol.GetValue();
                // Weights run 1, 2, 3 by position in the encoded string. GetDataToEncode
                // increments its own weight once per appended character, switches and shifts
                // included, so the two sums agree. Characters without a table entry add nothing.
                for (int i = 0; i < dataToEncode.Length; i++)
                {
                    symbol = (BarcodeSymbol)this.barcodeSymbols[dataToEncode[i]];
                    if (symbol != null)
                    {
                        checkSum += symbol.GetValue() * (i + 1);
                    }
                }
                // Example for set A data "AB": 103 + 33 × 1 + 34 × 2 = 204, and 204 % 103 = 101.
                checkSum %= 103;
                char checkSymbol = '\0';
                if (this.isMixedBarcode)
                {
                    // The mixed table holds the check entry at key sum plus checkSumOffset, as
                    // stored by GetDataToEncode. For sum 33 with offset 0 that key is '!'.
                    checkSymbol = (char)(checkSum + checkSumOffset);
                }
                else
                {
                    // A single-set table has one entry per value, so the check character is found
                    // by value. In set A, value 101 is 'ó'.
                    checkSymbol = this.GetSymbolByValue(checkSum);
                }
                return new char[]
                {
                    checkSymbol
                };
            }
            // With check sums disabled, no check character is produced.
            return null;
        }

        /// <summary>
        /// Builds barcodeSymbols and the encoded string together. Each encoded character is a key
        /// whose entry carries the Code 128 value and widths from set A, B or C. The method also
        /// computes the same weighted sum as GetCheckSumSymbols, used here only to store the check
        /// entry and checkSumOffset.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            int checkSum = 0;
            BarcodeSymbol symbol = null;
            // Fresh single-set instances supply start and stop symbols, table entries and allowed
            // characters; they are only read from.
            PDFCode128ABarcode codeA = new PDFCode128ABarcode();
            PDFCode128BBarcode codeB = new PDFCode128BBarcode();
            PDFCode128CBarcode codeC = new PDFCode128CBarcode();
            // Starting from an empty table removes entries left from earlier data and lets
            // GetOffsetSymbol hand out unshifted keys first.
            this.barcodeSymbols.Clear();
            if (string.IsNullOrEmpty(originalData))
            {
                // Empty data gets set A's start and stop entries plus set A's '\0' entry, and
                // nothing to encode.
                startSymbol = codeA.StartSymbol;
                barcodeSymbols[codeA.StartSymbol] = codeA.BarcodeSymbols[codeA.StartSymbol];
                stopSymbol = codeA.StopSymbol;
                barcodeSymbols[codeA.StopSymbol] = codeA.BarcodeSymbols[codeA.StopSymbol];
                barcodeSymbols['\0'] = codeA.BarcodeSymbols['\0'];
                return "";
            }
            if (originalData.Length == 1)
            {
                // A single character is kept as its own key. It is written in set A if set A
                // accepts it, otherwise in set B. Its check entry is stored under both the set's
                // own check character and an offset key.
                if (codeA.AllowedSymbols.IndexOf(originalData[0]) != -1)
                {
                    checkSum = 103;
                    startSymbol = codeA.StartSymbol;
                    barcodeSymbols[codeA.StartSymbol] = codeA.BarcodeSymbols[codeA.StartSymbol];
                    stopSymbol = codeA.StopSymbol;
                    barcodeSymbols[codeA.StopSymbol] = codeA.BarcodeSymbols[codeA.StopSymbol];
                    barcodeSymbols[originalData[0]] = codeA.BarcodeSymbols[originalData[0]];
                    symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[0]];
                    // Example: for "A" the sum is (103 + 33) % 103 = 33.
                    checkSum = (checkSum + symbol.GetValue()) % 103;
                    char checkSymbolA = codeA.GetSymbolByValue(checkSum);
                    barcodeSymbols[checkSymbolA] = codeA.BarcodeSymbols[checkSymbolA];
                    // For "A", (char)33 is '!', which has no entry here. The key is therefore '!'
                    // and checkSumOffset is 0, and GetCheckSumSymbols later returns (char)(33 +
                    // 0).
                    char offsetCheckSymbolA = this.GetOffsetSymbol((char)checkSum);
                    checkSumOffset = offsetCheckSymbolA - (char)checkSum;
                    barcodeSymbols[offsetCheckSymbolA] = codeA.BarcodeSymbols[checkSymbolA];
                    return originalData;
                }
                // Characters set A rejects fall to set B, whose start value is 104.
                checkSum = 104;
                startSymbol = codeB.StartSymbol;
                barcodeSymbols[codeB.StartSymbol] = codeB.BarcodeSymbols[codeB.StartSymbol];
                stopSymbol = codeB.StopSymbol;
                barcodeSymbols[codeB.StopSymbol] = codeB.BarcodeSymbols[codeB.StopSymbol];
                barcodeSymbols[originalData[0]] = codeB.BarcodeSymbols[originalData[0]];
                symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[0]];
                checkSum = (checkSum + symbol.GetValue()) % 103;
                char checkSymbolB = codeB.GetSymbolByValue(checkSum);
                barcodeSymbols[checkSymbolB] = codeB.BarcodeSymbols[checkSymbolB];
                char offsetCheckSymbolB = this.GetOffsetSymbol((char)checkSum);
                checkSumOffset = offsetCheckSymbolB - (char)checkSum;
                barcodeSymbols[offsetCheckSymbolB] = codeB.BarcodeSymbols[checkSymbolB];
                return originalData;
            }
            else
            {
                // codeSet names the current set. weight is the 1-based position in encoded of the
                // next appended character.
                string codeSet = "";
                int position = 0;
                StringBuilder encoded = new StringBuilder();
                int weight = 1;
                // Start choice for two or more characters, in order: two leading digits give set
                // C. Otherwise two characters set B accepts give B, then two that set A accepts
                // give A. Failing those, the first character alone picks B if B accepts it, else
                // A.
                if (char.IsDigit(originalData[0]) && char.IsDigit(originalData[1]))
                {
                    codeSet = "C";
                    checkSum = 105;
                    startSymbol = codeC.StartSymbol;
                    barcodeSymbols[codeC.StartSymbol] = codeC.BarcodeSymbols[codeC.StartSymbol];
                    // Two digits become one value: "12" gives 1 × 10 + 2 = 12, used as the set C
                    // key.
                    char pairValue = (char)((originalData[0] - '0') * 10 + (originalData[1] - '0'));
                    char offsetSymbol = this.GetOffsetSymbol(pairValue);
                    barcodeSymbols[offsetSymbol] = codeC.BarcodeSymbols[pairValue];
                    encoded.Append(offsetSymbol);
                    position += 2;
                    symbol = (BarcodeSymbol)codeC.BarcodeSymbols[pairValue];
                    checkSum += symbol.GetValue() * weight;
                    weight++;
                }
                else
                {
                    if (codeB.AllowedSymbols.IndexOf(originalData[0]) != -1 && codeB.AllowedSymbols.IndexOf(originalData[1]) != -1)
                    {
                        codeSet = "B";
                        checkSum = 104;
                        startSymbol = codeB.StartSymbol;
                        barcodeSymbols[codeB.StartSymbol] = codeB.BarcodeSymbols[codeB.StartSymbol];
                        char offsetSymbol = this.GetOffsetSymbol(originalData[0]);
                        barcodeSymbols[offsetSymbol] = codeB.BarcodeSymbols[originalData[0]];
                        encoded.Append(offsetSymbol);
                        offsetSymbol = this.GetOffsetSymbol(originalData[1]);
                        barcodeSymbols[offsetSymbol] = codeB.BarcodeSymbols[originalData[1]];
                        encoded.Append(offsetSymbol);
                        // Both leading characters are consumed, so the loop resumes at position 2.
                        position += 2;
                        symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[0]];
                        checkSum += symbol.GetValue() * weight;
                        weight++;
                        symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[1]];
                        checkSum += symbol.GetValue() * weight;
                        weight++;
                    }
                    else
                    {
                        if (codeA.AllowedSymbols.IndexOf(originalData[0]) != -1 && codeA.AllowedSymbols.IndexOf(originalData[1]) != -1)
                        {
                            codeSet = "A";
                            checkSum = 103;
                            startSymbol = codeA.StartSymbol;
                            barcodeSymbols[codeA.StartSymbol] = codeA.BarcodeSymbols[codeA.StartSymbol];
                            char offsetSymbol = this.GetOffsetSymbol(originalData[0]);
                            barcodeSymbols[offsetSymbol] = codeA.BarcodeSymbols[originalData[0]];
                            encoded.Append(offsetSymbol);
                            offsetSymbol = this.GetOffsetSymbol(originalData[1]);
                            barcodeSymbols[offsetSymbol] = codeA.BarcodeSymbols[originalData[1]];
                            encoded.Append(offsetSymbol);
                            position += 2;
                            symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[0]];
                            checkSum += symbol.GetValue() * weight;
                            weight++;
                            symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[1]];
                            checkSum += symbol.GetValue() * weight;
                            weight++;
                        }
                        else
                        {
                            if (codeB.AllowedSymbols.IndexOf(originalData[0]) != -1)
                            {
                                codeSet = "B";
                                checkSum = 104;
                                startSymbol = codeB.StartSymbol;
                                barcodeSymbols[codeB.StartSymbol] = codeB.BarcodeSymbols[codeB.StartSymbol];
                                char offsetSymbol = this.GetOffsetSymbol(originalData[0]);
                                barcodeSymbols[offsetSymbol] = codeB.BarcodeSymbols[originalData[0]];
                                encoded.Append(offsetSymbol);
                                // Only the first character is consumed; the loop chooses the set
                                // for the second.
                                position++;
                                symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[0]];
                                checkSum += symbol.GetValue() * weight;
                                weight++;
                            }
                            else
                            {
                                codeSet = "A";
                                checkSum = 103;
                                startSymbol = codeA.StartSymbol;
                                barcodeSymbols[codeA.StartSymbol] = codeA.BarcodeSymbols[codeA.StartSymbol];
                                char offsetSymbol = this.GetOffsetSymbol(originalData[0]);
                                barcodeSymbols[offsetSymbol] = codeA.BarcodeSymbols[originalData[0]];
                                encoded.Append(offsetSymbol);
                                position++;
                                symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[0]];
                                checkSum += symbol.GetValue() * weight;
                                weight++;
                            }
                        }
                    }
                }
                // Each pass runs the block for the current set. A switch to a later block (A to C,
                // B to C) is handled in the same pass; a switch back to an earlier block waits for
                // the next pass.
                while (position < originalData.Length)
                {
                    if (codeSet == "A")
                    {
                        int digitCount;
                        // Counts the run of digits starting at position without consuming them.
                        for (digitCount = 0; position + digitCount < originalData.Length && char.IsDigit(originalData[position + digitCount]); digitCount++)
                        {
                        }
                        // A run of four or more digits switches to set C through 'ü' (value 99 in
                        // set A), and the C block below then starts on it in this pass. A run of
                        // three stays in set A.
                        if (digitCount >= 4)
                        {
                            codeSet = "C";
                            encoded.Append("ü");
                            barcodeSymbols['ü'] = codeA.BarcodeSymbols['ü'];
                            symbol = (BarcodeSymbol)codeA.BarcodeSymbols['ü'];
                            checkSum += symbol.GetValue() * weight;
                            weight++;
                        }
                        else
                        {
                            // The character is written in set A and consumed.
                            if (codeA.AllowedSymbols.IndexOf(originalData[position]) != -1)
                            {
                                char offsetSymbol = this.GetOffsetSymbol(originalData[position]);
                                encoded.Append(offsetSymbol);
                                barcodeSymbols[offsetSymbol] = codeA.BarcodeSymbols[originalData[position]];
                                symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[position]];
                                checkSum += symbol.GetValue() * weight;
                                weight++;
                                position++;
                            }
                            else
                            {
                                if (codeB.AllowedSymbols.IndexOf(originalData[position]) != -1)
                                {
                                    // Two set B characters in a row cause a full switch through
                                    // 'û'. continue reruns the loop, so the B block encodes the
                                    // same position.
                                    if (position + 1 < originalData.Length && codeB.AllowedSymbols.IndexOf(originalData[position + 1]) != -1)
                                    {
                                        codeSet = "B";
                                        encoded.Append("û");
                                        barcodeSymbols['û'] = codeA.BarcodeSymbols['û'];
                                        symbol = (BarcodeSymbol)codeA.BarcodeSymbols['û'];
                                        checkSum += symbol.GetValue() * weight;
                                        weight++;
                                        continue;
                                    }
                                    // A lone set B character is written as 'ô' followed by that
                                    // character with set B's entry and value. Set A stays current.
                                    encoded.Append("ô");
                                    barcodeSymbols['ô'] = codeA.BarcodeSymbols['ô'];
                                    char offsetSymbol = this.GetOffsetSymbol(originalData[position]);
                                    encoded.Append(offsetSymbol);
                                    barcodeSymbols[offsetSymbol] = codeB.BarcodeSymbols[originalData[position]];
                                    symbol = (BarcodeSymbol)codeA.BarcodeSymbols['ô'];
                                    checkSum += symbol.GetValue() * weight;
                                    weight++;
                                    symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[position]];
                                    checkSum += symbol.GetValue() * weight;
                                    weight++;
                                    position++;
                                }
                            }
                        }
                    }
                    if (codeSet == "B")
                    {
                        int digitCount;
                        for (digitCount = 0; position + digitCount < originalData.Length && char.IsDigit(originalData[position + digitCount]); digitCount++)
                        {
                        }
                        // Same four-digit rule as in set A, with 'ü' taken from the set B table.
                        if (digitCount >= 4)
                        {
                            codeSet = "C";
                            encoded.Append("ü");
                            barcodeSymbols['ü'] = codeB.BarcodeSymbols['ü'];
                            symbol = (BarcodeSymbol)codeB.BarcodeSymbols['ü'];
                            checkSum += symbol.GetValue() * weight;
                            weight++;
                        }
                        else
                        {
                            if (codeB.AllowedSymbols.IndexOf(originalData[position]) != -1)
                            {
                                char offsetSymbol = this.GetOffsetSymbol(originalData[position]);
                                encoded.Append(offsetSymbol);
                                barcodeSymbols[offsetSymbol] = codeB.BarcodeSymbols[originalData[position]];
                                symbol = (BarcodeSymbol)codeB.BarcodeSymbols[originalData[position]];
                                checkSum += symbol.GetValue() * weight;
                                weight++;
                                position++;
                            }
                            else
                            {
                                if (codeA.AllowedSymbols.IndexOf(originalData[position]) != -1)
                                {
                                    // Two set A characters in a row switch to set A through 'ú'
                                    // from the set B table. A single one is shifted with 'ô'
                                    // instead, and set B stays current.
                                    if (position + 1 < originalData.Length && codeA.AllowedSymbols.IndexOf(originalData[position + 1]) != -1)
                                    {
                                        codeSet = "A";
                                        encoded.Append("ú");
                                        barcodeSymbols['ú'] = codeB.BarcodeSymbols['ú'];
                                        symbol = (BarcodeSymbol)codeB.BarcodeSymbols['ú'];
                                        checkSum += symbol.GetValue() * weight;
                                        weight++;
                                        continue;
                                    }
                                    encoded.Append("ô");
                                    barcodeSymbols['ô'] = codeB.BarcodeSymbols['ô'];
                                    char offsetSymbol = this.GetOffsetSymbol(originalData[position]);
                                    encoded.Append(offsetSymbol);
                                    barcodeSymbols[offsetSymbol] = codeA.BarcodeSymbols[originalData[position]];
                                    symbol = (BarcodeSymbol)codeB.BarcodeSymbols['ô'];
                                    checkSum += symbol.GetValue() * weight;
                                    weight++;
                                    symbol = (BarcodeSymbol)codeA.BarcodeSymbols[originalData[position]];
                                    checkSum += symbol.GetValue() * weight;
                                    weight++;
                                    position++;
                                }
                            }
                        }
                    }
                    if (codeSet == "C")
                    {
                        // Digit pairs are consumed two at a time. A lone trailing digit fails this
                        // test and triggers a switch out of C. For "12345", the pairs 12 and 34
                        // are taken, then the '5' moves to set B if B accepts it, else to A.
                        if (position + 1 < originalData.Length && char.IsDigit(originalData[position]) && char.IsDigit(originalData[position + 1]))
                        {
                            char pairValue = (char)((originalData[position] - '0') * 10 + (originalData[position + 1] - '0'));
                            char offsetSymbol = this.GetOffsetSymbol(pairValue);
                            barcodeSymbols[offsetSymbol] = codeC.BarcodeSymbols[pairValue];
                            encoded.Append(offsetSymbol);
                            position += 2;
                            symbol = (BarcodeSymbol)codeC.BarcodeSymbols[pairValue];
                            checkSum += symbol.GetValue() * weight;
                            weight++;
                        }
                        else
                        {
                            // The remaining tests prefer set B: first two set B characters, then a
                            // set A case, then the current character alone in B, else A. Each case
                            // only switches sets; the next pass encodes the character.
                            if (position + 1 < originalData.Length && codeB.AllowedSymbols.IndexOf(originalData[position]) != -1 && codeB.AllowedSymbols.IndexOf(originalData[position + 1]) != -1)
                            {
                                codeSet = "B";
                                encoded.Append("û");
                                barcodeSymbols['û'] = codeC.BarcodeSymbols['û'];
                                symbol = (BarcodeSymbol)codeC.BarcodeSymbols['û'];
                                checkSum += symbol.GetValue() * weight;
                                weight++;
                            }
                            else
                            {
                                if (position + 1 < originalData.Length && codeA.AllowedSymbols.IndexOf(originalData[position]) != -1 && codeA.AllowedSymbols.IndexOf(originalData[position]) != -1)
                                {
                                    codeSet = "A";
                                    encoded.Append("ú");
                                    barcodeSymbols['ú'] = codeC.BarcodeSymbols['ú'];
                                    symbol = (BarcodeSymbol)codeC.BarcodeSymbols['ú'];
                                    checkSum += symbol.GetValue() * weight;
                                    weight++;
                                }
                                else
                                {
                                    if (codeB.AllowedSymbols.IndexOf(originalData[position]) != -1)
                                    {
                                        codeSet = "B";
                                        encoded.Append("û");
                                        barcodeSymbols['û'] = codeC.BarcodeSymbols['û'];
                                        symbol = (BarcodeSymbol)codeC.BarcodeSymbols['û'];
                                        checkSum += symbol.GetValue() * weight;
                                        weight++;
                                    }
                                    else
                                    {
                                        codeSet = "A";
                                        encoded.Append("ú");
                                        barcodeSymbols['ú'] = codeC.BarcodeSymbols['ú'];
                                        symbol = (BarcodeSymbol)codeC.BarcodeSymbols['ú'];
                                        checkSum += symbol.GetValue() * weight;
                                        weight++;
                                    }
                                }
                            }
                        }
                    }
                }
                // This sum equals the one GetCheckSumSymbols recomputes. Here it is used only to
                // place the check symbol's entry.
                checkSum %= 103;
                // In this branch the check entry is taken by value from set A's table, whatever
                // set was current at the end.
                char checkSymbol = codeA.GetSymbolByValue(checkSum);
                char offsetCheckSymbol = this.GetOffsetSymbol((char)checkSum);
                checkSumOffset = offsetCheckSymbol - (char)checkSum;
                barcodeSymbols[offsetCheckSymbol] = codeA.BarcodeSymbols[checkSymbol];
                // The stop symbol also comes from set A.
                stopSymbol = codeA.StopSymbol;
                barcodeSymbols[codeA.StopSymbol] = codeA.BarcodeSymbols[codeA.StopSymbol];
                return encoded.ToString();
            }
        }

        /// <summary>
        /// The bar patterns indexed by Code 128 value. A value means the same bars in every code
        /// set, so they are taken from the set A table; 104 and 105 are the start B and start C
        /// symbols, which set A does not hold.
        /// </summary>
        internal static byte[][] GetPatternsByValue()
        {
            // Slots 0 to 105 by value. Set A's table fills 0 to 103, leaving only the two slots
            // set below.
            byte[][] patterns = new byte[106][];
            foreach (BarcodeSymbol symbol in new PDFCode128ABarcode().BarcodeSymbols.Values)
            {
                // Skips the stop symbol, whose value is -1, so no negative index is used.
                if (symbol.GetValue() >= 0)
                    patterns[symbol.GetValue()] = symbol.GetWidths();
            }
            patterns[104] = new byte[] { 2, 1, 1, 2, 1, 4 };
            patterns[105] = new byte[] { 2, 1, 1, 2, 3, 2 };
            return patterns;
        }

        /// <summary>
        /// Returns the first key not yet in barcodeSymbols, starting at symbol and stepping by 256,
        /// so repeated characters and characters shared between sets each get their own entry.
        /// Example: with 'A' (0x41) taken, a second 'A' gets key 0x141. The loop relies on the
        /// indexer yielding null for a missing key.
        /// </summary>
        private char GetOffsetSymbol(char symbol)
        {
            while (this.barcodeSymbols[symbol] != null)
            {
                symbol = (char)((int)symbol + 256);
            }
            return symbol;
        }
    }
}

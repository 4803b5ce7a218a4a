/*
 * Finds a byte pattern in a byte array. IndexOf scans forward and stops at the first match.
 * FindLastIndex runs a shift-table search over the whole array, collects every match and returns
 * the last one.
 */
using System.Collections.Generic;

namespace PdfCore
{
    /// <summary>
    /// Searches byte sequences for a pattern.
    /// </summary>
    internal class ByteSequenceSearch
    {
        public ByteSequenceSearch()
        {
        }

        /// <summary>
        /// Returns the start index of the first occurrence of the pattern in the data, or -1.
        /// </summary>
        public static int IndexOf(byte[] pattern, byte[] data)
        {
            // With an empty pattern the first position matches, so the result is 0.
            for (int start = 0; start + pattern.Length <= data.Length; start++)
            {
                int i = 0;
                while (i < pattern.Length && data[start + i] == pattern[i])
                    i++;
                if (i == pattern.Length)
                    return start;
            }
            return -1;
        }

        /// <summary>
        /// Returns the start index of the last occurrence of the pattern in the data, or -1.
        /// </summary>
        public static int FindLastIndex(byte[] pattern, byte[] data)
        {
            int[] shifts = BuildShiftTable(pattern);
            int patternLength = pattern.Length;
            int dataLength = data.Length;
            // An empty pattern, or data shorter than the pattern, gives -1 here, unlike in
            // IndexOf.
            if (patternLength == 0 || dataLength < patternLength)
                return -1;

            // Both indexes point one past the bytes being compared, which are checked right to
            // left from the end of each window.
            int dataIndex = patternLength;
            int patternIndex = dataIndex;
            List<int> matches = new List<int>();
            while (true)
            {
                if (data[dataIndex - 1] == pattern[patternIndex - 1])
                {
                    dataIndex--;
                    patternIndex--;
                }
                else
                {
                    // On a mismatch the window moves by the larger of the data byte's shift and
                    // the number of bytes matched plus one, so it always advances by at least one.
                    if (patternLength - patternIndex + 1 > shifts[data[dataIndex - 1]])
                        dataIndex += patternLength - patternIndex + 1;
                    else
                        dataIndex += shifts[data[dataIndex - 1]];
                    patternIndex = patternLength;
                }

                // patternIndex reaching 0 means a whole match that starts at dataIndex.
                if (patternIndex >= 1 && dataIndex <= dataLength)
                    continue;
                if (dataIndex >= dataLength)
                    break;

                matches.Add(dataIndex);
                patternIndex = patternLength;
                // Moves to the window one byte later, so overlapping matches are found. Example:
                // "ab" in "abab" matches at 0 and then at 2, and 2 is returned.
                dataIndex = dataIndex + patternLength + 1;
                if (dataIndex > dataLength)
                    break;
            }

            if (matches.Count > 0)
                return matches[matches.Count - 1];
            return -1;
        }

        /// <summary>
        /// A byte's shift is its distance from the end of the pattern at its last place in the
        /// pattern, and the pattern length for bytes not in it. Example: for "abc", a gets 2, b
        /// gets 1, c gets 0 and every other byte 3.
        /// </summary>
        private static int[] BuildShiftTable(byte[] pattern)
        {
            int[] shifts = new int[256];
            for (int idx = 0; idx < 256; idx++)
                shifts[idx] = pattern.Length;
            for (int idx = 1; idx <= pattern.Length; idx++)
                shifts[pattern[idx - 1]] = pattern.Length - idx;
            return shifts;
        }
    }
}

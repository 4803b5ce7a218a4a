/*
 * Builds the two fixed DEFLATE Huffman trees once, in the static constructor. Each tree comes from
 * an array of code lengths handed to the instance constructor, which passes the array to
 * BuildTree.
 */
using System;

namespace App.Util
{
    internal partial class HuffmanTree
    {
        static HuffmanTree()
        {
            // Set before either tree is constructed.
            HuffmanTree.maxBitLength = 15;
            try
            {
                // Literal/length code lengths follow DEFLATE's fixed code: symbols 0–143 get 8
                // bits, 144–255 get 9, 256–279 get 7 and 280–287 get 8.
                byte[] array = new byte[288];
                int num = 0;
                while (num < 144)
                {
                    array[num++] = 8;
                }
                while (num < 256)
                {
                    array[num++] = 9;
                }
                while (num < 280)
                {
                    array[num++] = 7;
                }
                while (num < 288)
                {
                    array[num++] = 8;
                }
                HuffmanTree.fixedLiteralTree = new HuffmanTree(array);
                // The distance tree gets all 32 symbols at 5 bits each.
                array = new byte[32];
                num = 0;
                while (num < 32)
                {
                    array[num++] = 5;
                }
                HuffmanTree.fixedDistanceTree = new HuffmanTree(array);
            }
            catch (Exception)
            {
                // Any failure while building either tree is rethrown as a plain Exception, and the
                // original exception is dropped.
                throw new Exception("Invalid static tree size");
            }
        }

        public HuffmanTree(byte[] codeLengths)
        {
            this.BuildTree(codeLengths);
        }

        private static int maxBitLength;

        private short[] tree;

        public static HuffmanTree fixedLiteralTree;

        public static HuffmanTree fixedDistanceTree;
    }
}

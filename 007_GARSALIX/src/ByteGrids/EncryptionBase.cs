/*
 * Turns rectangle text bytes, read as ASCII, into four floats.
 */
namespace ByteGrids
{
    internal class EncryptionBase
    {
        protected EncryptionBase()
        {
        }

        /// <summary>
        /// The four numbers of a rectangle written as text, such as "0 0 612 792".
        /// </summary>
        internal static float[] ToRectangle(byte[] text)
        {
            // Brackets and spaces are trimmed and runs of whitespace split the rest, so "[0 0 612
            // 792]" gives four parts; fewer than four parts throws and extra parts are ignored.
            string[] parts = System.Text.Encoding.ASCII.GetString(text).Trim('[', ']', ' ').Split(new char[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            float[] rectangle = new float[4];
            for (int i = 0; i < 4; i++)
                rectangle[i] = float.Parse(parts[i], System.Globalization.CultureInfo.InvariantCulture);
            return rectangle;
        }
    }
}

/*
 * Holds token buffer state; start and end begin at -1 and the text begins empty.
 */
namespace Layout
{
    internal class TokenState
    {
        byte[] _buffer;
        int[] _positions;
        int _start = -1;
        int _end = -1;
        string _text = "";

        public TokenState()
        {
            _buffer = null;
        }

    }
}

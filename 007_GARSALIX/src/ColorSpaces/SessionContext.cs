/*
 * Holds an object dictionary that each new instance creates empty.
 */
using GARSALIX.Components.PDF4NET.Cos;
namespace ColorSpaces
{
    internal class SessionContext
    {
        Cloning.ObjectDictionary filterPipeFactory;
        public SessionContext()
        {
            filterPipeFactory = new Cloning.ObjectDictionary();
        }
    }
}

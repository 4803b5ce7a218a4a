/*
 * An empty class with no state and only a parameterless constructor.
 */
namespace ErrorCorrection
{
    internal class Placeholder
    {
        public Placeholder()
        {
        }
    }
}

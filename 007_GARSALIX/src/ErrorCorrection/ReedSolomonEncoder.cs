/*
 * Declares an empty type whose protected constructor lets only derived classes create instances.
 */
namespace ErrorCorrection
{
    internal class ReedSolomonEncoder
    {
        protected ReedSolomonEncoder()
        {
        }
    }
}

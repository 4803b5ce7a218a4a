/*
 * A class with only a private constructor, so no other code can create an instance.
 */
namespace BitGrids
{
    class ResourceHelper
    {
        private ResourceHelper()
        {
        }
    }
}

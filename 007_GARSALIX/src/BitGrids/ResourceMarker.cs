/*
 * An empty class with a public parameterless constructor and no state.
 */
namespace BitGrids
{
    class ResourceMarker
    {
        public ResourceMarker() {
        }
    }
}

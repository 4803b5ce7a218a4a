/*
 * An empty class with only a public parameterless constructor.
 */
namespace App.Internals
{
    class UtilityMarker
    {
        public UtilityMarker() {
        }
    }
}

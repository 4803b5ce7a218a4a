/*
 * Options type with no state and only a parameterless constructor.
 */
namespace Buffers
{
    internal class SecurityOptions
    {

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SecurityOptions()
        {
        }
    }
}

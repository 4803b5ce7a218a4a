/*
 * An empty class whose only member is a constructor that does nothing.
 */
namespace Code16KSymbols
{
    #region Using Directives
    #endregion

    #region forms
    internal class DefaultContext
    {
        public DefaultContext()
        {
        }
    }
    #endregion
}

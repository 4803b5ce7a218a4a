namespace ColorSpaceModels
{
    #region Using Directives
    #endregion

    #region forms
    internal class PlaceholderColorSpace
    {
    }
    #endregion
}

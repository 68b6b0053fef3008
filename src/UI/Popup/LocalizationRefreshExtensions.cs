namespace UI.Popup
{
    /// <summary>
    /// Localizes a provider's document again, e.g. when a popup comes up with new texts.
    /// </summary>
    public static class LocalizationRefreshExtensions
    {
        public static void RefreshLocalization(this UILocalizationProvider provider)
        {
            if (provider.root != null)
            {
                provider.Search(provider.root);
            }
        }
    }
}

namespace SYSALIN.Client
{
    /// <summary>
    /// Localization keys of the UX texts.
    /// </summary>
    public static class UXItemDescriptions
    {
        public const string KEY_BANNERNOTIFICATION_VITALINITIALIZATION_NOTICE = "KEY_BANNERNOTIFICATION_VITALINITIALIZATION_NOTICE";
    }
}

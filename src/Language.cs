/// <summary>
/// The language choice of the menus.
/// </summary>
public static class Language
{
    /// <summary>
    /// The button that opens the language choice.
    /// </summary>
    public static class SelectLanguageButton
    {
        /// <summary>
        /// Set when another menu dropdown has just opened, so the language button ignores the
        /// click that opened it.
        /// </summary>
        public static bool JustStarted;
    }
}

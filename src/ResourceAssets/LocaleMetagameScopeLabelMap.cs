namespace ResourceAssets
{
    /// <summary>
    /// Parts of the locale keys for enum labels: a common head, then the value's own label.
    /// </summary>
    public static class LocaleMetagameScopeLabelMap
    {
        public const string STRINGSLABEL_ENUM_HEAD = "enum_";

        /// <summary>
        /// The label of a category in locale keys, e.g. "ecategory_weapons".
        /// </summary>
        public static string GetCategoryLabelIndexToLocaleLabelMap(ECategory category)
        {
            return "ecategory_" + category.ToString().ToLowerInvariant();
        }
    }
}

/*
 * Builds a locale lookup key for a category: "#", then the enum head label, then the label mapped
 * to that category.
 */
using System.Runtime.CompilerServices;

namespace ResourceAssets
{
    public static class ECategoryExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringLocalized(this ECategory category)
        {
            return "#" + LocaleMetagameScopeLabelMap.STRINGSLABEL_ENUM_HEAD + LocaleMetagameScopeLabelMap.GetCategoryLabelIndexToLocaleLabelMap(category);
        }
    }
}

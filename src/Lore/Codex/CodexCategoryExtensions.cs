using System.Reflection;

namespace Lore.Codex
{
    /// <summary>
    /// The declaration behind a codex category, whose attributes (LoreCategoryMetaAttribute) describe it.
    /// </summary>
    public static class CodexCategoryExtensions
    {
        /// <summary>
        /// The category's own type: a category asset is of a CodexCategory class, and the attributes
        /// on that class hold the category's meta data.
        /// </summary>
        public static MemberInfo GetEnumMemberInfo(this CodexCategory category)
        {
            return category == null ? typeof(CodexCategory) : category.GetType();
        }
    }
}

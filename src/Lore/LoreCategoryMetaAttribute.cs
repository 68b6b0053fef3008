using System;

namespace Lore
{
    /// <summary>
    /// Marks a codex category's declaration; a debug category is not shown in the codex.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class LoreCategoryMetaAttribute : Attribute
    {
        public bool isDebug;
    }
}

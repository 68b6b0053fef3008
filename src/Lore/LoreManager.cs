using System.Collections.Generic;
using System.Linq;
using Lore.Codex;

namespace Lore
{
    /// <summary>
    /// Puts the lore data of the codex container where the codex screen reads it: each root category
    /// and, under it, the sub-categories it lists among its items. The codex waits for
    /// <see cref="initialized"/>, which turns true once the container holds its root categories.
    /// </summary>
    public static class LoreManager
    {
        private static bool _initialized;

        /// <summary>
        /// True once the categories are in place; asking loads them as soon as the codex container
        /// has any.
        /// </summary>
        public static bool initialized
        {
            get
            {
                if (!_initialized)
                {
                    Load(CodexContainer.Instance);
                }

                return _initialized;
            }
        }

        /// <summary>
        /// Registers the container's root categories and their sub-categories; a container with none
        /// leaves the lore not initialized.
        /// </summary>
        public static void Load(CodexContainer container)
        {
            List<CodexCategory> roots = container == null ? null : container.RootCategories;
            if (roots == null || roots.Count == 0)
            {
                return;
            }

            foreach (CodexCategory category in roots.Where(c => c != null))
            {
                LiveResources.SetDefaultValue(category, category);
                LiveResources.SetDefaultValue(category, category.codexItems.OfType<CodexCategory>().ToList());
            }

            _initialized = true;
        }
    }
}

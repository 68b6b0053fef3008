namespace UI
{
    using System.Collections.Generic;
    using ResourceAssets;
    using UnityEngine;

    /// <summary>
    /// Looks up UI art by name: sprites registered by code first, then the ones the resources hold.
    /// </summary>
    public static class AssetHelper
    {
        public static readonly Dictionary<string, Sprite> RegisteredSprites = new Dictionary<string, Sprite>();

        public static void RegisterSprite(string name, Sprite sprite)
        {
            RegisteredSprites[name] = sprite;
        }

        /// <summary>
        /// The sprite with that name, or null when there is none.
        /// </summary>
        public static Sprite GetSprite(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            if (RegisteredSprites.TryGetValue(name, out var sprite) && sprite != null)
            {
                return sprite;
            }

            return Resources.Load<Sprite>(name);
        }

        /// <summary>
        /// The header of the achievement's context info, which says how to earn it; empty when the
        /// achievement has none.
        /// </summary>
        public static string TryGetAchievmentTooltip(AchievementDef achievement)
        {
            return achievement?.ContextInfo?.HeaderText ?? string.Empty;
        }
    }
}

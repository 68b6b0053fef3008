using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Perks
{
    /// <summary>
    /// The icons of perk levels, one per level from level 0 up.
    /// </summary>
    public static class PerkLevelIcons
    {
        public static readonly List<Sprite> LevelSprites = new List<Sprite>();

        /// <summary>
        /// The icon of the level; none for a level without one.
        /// </summary>
        public static Sprite ToSprite(this int level)
        {
            return level >= 0 && level < LevelSprites.Count ? LevelSprites[level] : null;
        }
    }
}

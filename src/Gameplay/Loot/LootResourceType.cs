using System;

namespace Gameplay.Loot
{
    /// <summary>
    /// The kinds of loot a player can be registered to receive; one bit each.
    /// </summary>
    [Flags]
    public enum LootResourceType
    {
        None = 0,
        Commons = 1
    }
}

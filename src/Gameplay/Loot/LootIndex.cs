using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// Reference type, so every holder sees updates to CurrentIndex and MaxIndex.
    /// </summary>
    public class LootIndex
    {
        public int CurrentIndex;
        public int MaxIndex;
    }
}

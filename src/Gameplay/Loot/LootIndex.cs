/*
 * Holds a current index together with a maximum index for loot.
 */
using UnityEngine;

namespace Gameplay.Loot
{
    public partial class LootIndex
    {
        public int CurrentIndex;
        public int MaxIndex;
    }
}

using System.Collections.Generic;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Which factions are friends: each faction is friendly to itself and to the pairs set here;
    /// every other pair is hostile.
    /// </summary>
    public class LootImplementationData
    {
        public readonly HashSet<(int, int)> FriendlyPairs = new HashSet<(int, int)>();

        public void SetFriendly(int a, int b)
        {
            FriendlyPairs.Add((a, b));
            FriendlyPairs.Add((b, a));
        }

        public bool IsFriendly(int a, int b)
        {
            return a == b || FriendlyPairs.Contains((a, b));
        }

        public bool IsHostile(int a, int b)
        {
            return !IsFriendly(a, b);
        }
    }
}

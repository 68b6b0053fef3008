using System.Collections.Generic;

namespace SYSALIN.Space
{
    /// <summary>
    /// The faction table: each faction number's <see cref="Faction"/> entry. A number with no
    /// entry yet gets an attackable faction, kept from then on.
    /// </summary>
    public partial class FactionData
    {
        /// <summary>
        /// Whether members of a faction can be attacked; both means attacked and attacking are
        /// handled elsewhere, so like non_attackable it hides the health bar.
        /// </summary>
        public enum AttackState
        {
            attackable,
            non_attackable,
            both
        }

        /// <summary>
        /// Faction number to faction entry.
        /// </summary>
        public class FactionLookup
        {
            private readonly Dictionary<int, Faction> entries = new Dictionary<int, Faction>();

            public Faction this[int faction]
            {
                get
                {
                    if (!entries.TryGetValue(faction, out var entry))
                    {
                        entry = new Faction(faction);
                        entries[faction] = entry;
                    }
                    return entry;
                }
                set => entries[faction] = value;
            }
        }

        public static FactionData s_Instance = new FactionData();

        public readonly FactionLookup FactionysLUTintoMbType = new FactionLookup();

        /// <summary>
        /// Members of the same faction are friends.
        /// </summary>
        public static bool IsFriendly(int faction, int otherFaction)
        {
            return faction == otherFaction;
        }
    }
}

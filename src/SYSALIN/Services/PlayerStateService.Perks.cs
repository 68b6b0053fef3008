using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN
{
    public partial class PlayerStateService
    {
        private readonly List<PerkBuffRef> _perks = new List<PerkBuffRef>();
        private readonly Dictionary<GUIDUnion, int> _perkStacks = new Dictionary<GUIDUnion, int>();

        /// <summary>
        /// The perks the player holds, one entry per perk, in the order they were first added.
        /// </summary>
        public IReadOnlyList<PerkBuffRef> Perks => _perks;

        public bool HasPerk(PerkBuffRef perk)
        {
            return perk != null && !perk.IsNoneOrNull && _perkStacks.ContainsKey(perk.GUID);
        }

        /// <summary>
        /// How many stacks of the perk the player holds; 0 when not held.
        /// </summary>
        public int GetPerkStacks(PerkBuffRef perk)
        {
            return perk != null && !perk.IsNoneOrNull && _perkStacks.TryGetValue(perk.GUID, out int stacks)
                ? stacks
                : 0;
        }

        /// <summary>
        /// Adds one stack of the perk (the first stack adds the perk); refuses an empty reference.
        /// </summary>
        public bool TryAddPerk(PerkBuffRef perk)
        {
            if (perk == null || perk.IsNoneOrNull)
            {
                return false;
            }

            if (_perkStacks.TryGetValue(perk.GUID, out int stacks))
            {
                _perkStacks[perk.GUID] = stacks + 1;
            }
            else
            {
                _perkStacks[perk.GUID] = 1;
                _perks.Add(perk);
            }

            return true;
        }

        /// <summary>
        /// Removes the perk with all its stacks; false when it was not held.
        /// </summary>
        public bool TryRemovePerk(PerkBuffRef perk)
        {
            if (!HasPerk(perk))
            {
                return false;
            }

            var guid = perk.GUID;
            _perkStacks.Remove(guid);
            _perks.RemoveAll(held => held.GUID == guid);
            return true;
        }
    }
}

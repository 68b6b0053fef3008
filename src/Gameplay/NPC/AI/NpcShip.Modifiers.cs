using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects.Controllers;

namespace Gameplay.NPC.AI
{
    public partial class NpcShip
    {
        private readonly Dictionary<Stat, StatModifier> _modifiers = new Dictionary<Stat, StatModifier>();

        /// <summary>
        /// Sets the modifier of the stat, replacing the one set before.
        /// </summary>
        public void AddOrUpdateModifier(Stat stat, StatModifier modifier)
        {
            _modifiers[stat] = modifier;
        }

        /// <summary>
        /// The modifier set on the stat, or null when none is.
        /// </summary>
        public StatModifier GetModifier(Stat stat)
        {
            return _modifiers.TryGetValue(stat, out var modifier) ? modifier : null;
        }
    }
}

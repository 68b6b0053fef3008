using System.Collections.Generic;
using SYSALIN.Client.Combat;

namespace Gameplay.Damage
{
    public partial class DamageType
    {
        /// <summary>
        /// The damage types whose multipliers are laid over this type's own, and this type's
        /// multipliers from before the first was added.
        /// </summary>
        [System.NonSerialized] public List<DamageType> modifiers = new List<DamageType>();
        [System.NonSerialized] public Dictionary<DefenseType, float> unmodifiedMultipliers;

        /// <summary>
        /// Multiplies this type's multiplier against each defense type by the modifier's.
        /// </summary>
        public void AddModifier(DamageType modifier)
        {
            if (modifier == null)
                return;
            if (modifiers.Count == 0)
                unmodifiedMultipliers = new Dictionary<DefenseType, float>(_damageMultiplier);
            modifiers.Add(modifier);
            ApplyModifiers();
        }

        /// <summary>
        /// Takes the modifier off again; with none left this type has its own multipliers back.
        /// </summary>
        public void RemoveModifier(DamageType modifier)
        {
            if (!modifiers.Remove(modifier))
                return;
            ApplyModifiers();
            if (modifiers.Count == 0)
                unmodifiedMultipliers = null;
        }

        public void ApplyModifiers()
        {
            var result = new Dictionary<DefenseType, float>(unmodifiedMultipliers);
            foreach (var modifier in modifiers)
            {
                foreach (var entry in modifier._damageMultiplier)
                    result[entry.Key] = (result.TryGetValue(entry.Key, out var own) ? own : 1f) * entry.Value;
            }
            _damageMultiplier.Clear();
            foreach (var entry in result)
                _damageMultiplier[entry.Key] = entry.Value;
        }
    }
}

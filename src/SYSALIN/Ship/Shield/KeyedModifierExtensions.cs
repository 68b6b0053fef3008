using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// Amounts added to a modifiable value under a key (whoever added them), so the same key can
    /// take them off again.
    /// </summary>
    public static class KeyedModifierExtensions
    {
        private static readonly ConditionalWeakTable<ModifiableFloat, Dictionary<object, List<FloatModifier>>> s_keyed =
            new ConditionalWeakTable<ModifiableFloat, Dictionary<object, List<FloatModifier>>>();

        /// <summary>
        /// Adds <paramref name="amount"/> to <paramref name="value"/>, kept under
        /// <paramref name="key"/>.
        /// </summary>
        public static void AddModifier(this ModifiableFloat value, object key, float amount)
        {
            if (value == null || key == null) return;
            var modifier = new FloatModifier { Amount = amount, Type = ModifierType.PrimaryAddend, Source = key as IModifierSource };
            value.AddModifier(modifier);
            var byKey = s_keyed.GetOrCreateValue(value);
            if (!byKey.TryGetValue(key, out var list))
            {
                list = new List<FloatModifier>();
                byKey[key] = list;
            }
            list.Add(modifier);
        }

        /// <summary>
        /// Takes off everything added under <paramref name="key"/>.
        /// </summary>
        public static void RemoveModifier(this ModifiableFloat value, object key)
        {
            if (value == null || key == null) return;
            if (!s_keyed.TryGetValue(value, out var byKey) || !byKey.TryGetValue(key, out var list)) return;
            foreach (var modifier in list)
            {
                value.RemoveFloatModifier(modifier);
            }
            byKey.Remove(key);
        }
    }
}

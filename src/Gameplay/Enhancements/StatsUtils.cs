using System.Collections.Generic;
using Gameplay.Utilities;

namespace Gameplay.Enhancements
{
    /// <summary>
    /// Applies enhancement modifiers to stat holders and reads the stats that scale enhancements.
    /// </summary>
    public static class StatsUtils
    {
        /// <summary>
        /// Replaces the modifiers the source put on each target by the given ones; null only
        /// removes them.
        /// </summary>
        public static void SetEnhancementStateModifiers(IModifierSource source, IEnumerable<IStatCollectionHolder> targets, List<StatMod> modifiers)
        {
            foreach (var target in targets)
            {
                var stats = target?.Stats;
                if (stats == null)
                {
                    continue;
                }

                stats.RemoveModifier(source);
                if (modifiers != null && modifiers.Count > 0)
                {
                    stats.ApplyModifiers(modifiers, source);
                }
            }
        }

        /// <summary>
        /// The product of the stat's value over the holders that have it; 1 when none has it.
        /// </summary>
        public static float GetFloatStat(this IEnumerable<IStatCollectionHolder> holders, ModifiableEnhancementStat stat)
        {
            float result = 1f;
            foreach (var holder in holders)
            {
                var stats = holder?.Stats?.Stats;
                if (stats != null && stats.TryGetValue((int)stat, out var value) && (object)value is ModifiableFloat modifiable)
                {
                    result *= modifiable.GetValue();
                }
            }

            return result;
        }
    }
}

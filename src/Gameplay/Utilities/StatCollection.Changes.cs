namespace Gameplay.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Changes made to single stats from stat lists, fixed amounts and clamps, and sums read
    /// across a holder's collections.
    /// </summary>
    public partial class StatCollection
    {
        /// <summary>
        /// Adds to the stat the value its own type has in the source's stat list, under the
        /// source's name; a second call for the same source replaces the first.
        /// </summary>
        public static void AddOrModifyStat<TSource>(ModifiableFloat stat, TSource source, Func<TSource, List<StatBase>> getStats, StatCollectionScope scope)
        {
            if (stat == null || getStats == null || source == null || stat.StatTypeId < 0)
            {
                return;
            }

            List<StatBase> stats = getStats(source);
            StatBase match = stats?.Find(s => s.Type == stat.StatTypeId && s.Data != null);
            if (match == null)
            {
                return;
            }

            SetModifier(stat, source.ToString(), ModifierType.PrimaryAddend, match.Data.value);
        }

        /// <summary>
        /// Adds a fixed amount to the stat under the source's name: as is (Flat), as a percent of
        /// the base (Percentage) or as a factor (PercentMultiplier); a second call for the same
        /// source and kind replaces the first.
        /// </summary>
        public static void AddOrModifyStat(ModifiableFloat stat, float amount, StatModType type, object source, StatCollectionScope scope)
        {
            if (stat == null)
            {
                return;
            }

            string modifierName = $"{source}:{type}";
            switch (type)
            {
                case StatModType.Percentage:
                    SetModifier(stat, modifierName, ModifierType.Flat, stat.BaseValue * amount / 100f);
                    break;
                case StatModType.PercentMultiplier:
                    SetModifier(stat, modifierName, ModifierType.Multiply, amount);
                    break;
                default:
                    SetModifier(stat, modifierName, ModifierType.Flat, amount);
                    break;
            }
        }

        /// <summary>
        /// Sets a clamp run on the stat's final value.
        /// </summary>
        public static void AddOrModifyStat(ModifiableFloat stat, Func<float, float> clamp, StatModType type, object source, StatCollectionScope scope)
        {
            if (stat == null || clamp == null)
            {
                return;
            }

            stat.SetPostProcessor(clamp);
        }

        /// <summary>
        /// The summed value of the stat type in the holder's own collection (Self) and in its
        /// child collections (Tag).
        /// </summary>
        public static float RetrieveGroup(StatScope scope, StatType type, object holder)
        {
            if (!(holder is IStatCollectionHolder statHolder) || statHolder.Stats == null)
            {
                return 0f;
            }

            float sum = 0f;
            if ((scope & StatScope.Self) != 0)
            {
                sum += statHolder.Stats.ValueOf((int)type);
            }

            if ((scope & StatScope.Tag) != 0)
            {
                foreach (StatTagCollection child in statHolder.Stats.ChildCollections)
                {
                    sum += child.ValueOf((int)type);
                }
            }

            return sum;
        }

        /// <summary>
        /// Applies the mods sent to this collection.
        /// </summary>
        public void ApplyModsAsync(List<StatMod> mods)
        {
            if (mods != null)
            {
                ApplyModifiers(mods);
            }
        }

        /// <summary>
        /// Applies the mods to this collection under the source, for one element of a range.
        /// </summary>
        public void AddRangeStat(List<StatMod> mods, object element, IModifierSource source, StatCollectionScope scope)
        {
            if (mods == null)
            {
                return;
            }

            // The elements of one weapon share its collection, so a mod goes on once; it keeps its
            // source, by which RemoveModifier takes it off again.
            source ??= element as IModifierSource;
            var newMods = mods.FindAll(mod => !ActiveModifiers.Contains(mod));
            newMods.ForEach(mod => mod.modSource = source);
            ApplyModifiers(newMods, source);
        }

        /// <summary>
        /// The registered stats by the name of their stat type (the id for types without a
        /// name).
        /// </summary>
        public Dictionary<string, ModifiablePrimitive> stats
        {
            get
            {
                var byName = new Dictionary<string, ModifiablePrimitive>();
                foreach (KeyValuePair<int, StatBase> stat in Stats)
                {
                    string statName = Enum.IsDefined(typeof(StatType), stat.Key) ? ((StatType)stat.Key).ToString() : stat.Key.ToString();
                    byName[statName] = stat.Value?.Data;
                }

                return byName;
            }
        }

        /// <summary>
        /// The current value of a registered stat; zero when it is not registered.
        /// </summary>
        public float ValueOf(int typeId)
        {
            return Stats.TryGetValue(typeId, out StatBase stat) && stat?.Data != null ? stat.Data.value : 0f;
        }

        private static void SetModifier(ModifiableFloat stat, string modifierName, ModifierType type, float amount)
        {
            stat.Remove(modifierName);
            stat.AddModifier(modifierName, type, amount, null);
        }
    }
}

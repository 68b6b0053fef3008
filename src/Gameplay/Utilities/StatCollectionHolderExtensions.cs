namespace Gameplay.Utilities
{
    using System.Collections.Generic;

    /// <summary>
    /// Adding and removing stat mods through whatever holds a stat collection.
    /// </summary>
    public static class StatCollectionHolderExtensions
    {
        /// <summary>
        /// Applies the mods to the holder's stats, each under the source it carries.
        /// </summary>
        public static void AddMods(this IStatCollectionHolder holder, IEnumerable<StatMod> mods)
        {
            holder.Stats.ApplyModifiers(mods);
        }

        /// <summary>
        /// Takes every mod of the given source off the holder's stats.
        /// </summary>
        public static void RemoveMods(this IStatCollectionHolder holder, IModifierSource source)
        {
            holder.Stats.RemoveModifier(source);
        }
    }
}

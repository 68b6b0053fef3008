namespace Gameplay.Utilities
{
    using System.Collections.Generic;
    using UnityEngine;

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

        /// <summary>
        /// Puts the holder's stats under the stat collection of the orbit object it sits on (the
        /// nearest one above its transform other than the holder itself), so that object's mods
        /// reach it; a holder without stats or transform, or with no such object, stays alone.
        /// </summary>
        public static void RegisterWithParent(this IStatCollectionHolder holder)
        {
            if (holder == null || holder.Stats == null || holder.HolderTransform == null)
            {
                return;
            }
            Transform from = holder.HolderTransform;
            while (from != null)
            {
                SYSALIN.Space.OrbitObject parent = from.GetComponentInParent<SYSALIN.Space.OrbitObject>();
                if (parent == null)
                {
                    return;
                }
                if (parent.Stats != null && parent.Stats != holder.Stats)
                {
                    parent.RegisterStatCollection(holder.Stats);
                    return;
                }
                from = parent.transform.parent;
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What was spawned into the cell (levers, props, carryables), kept so objectives can find it.
    /// </summary>
    public partial class Cell
    {
        /// <summary>
        /// The components spawned into this cell, in spawn order.
        /// </summary>
        public readonly List<Component> SpawnedEntities = new List<Component>();
    }

    /// <summary>
    /// Picks the entries of a component list that implement an interface.
    /// </summary>
    public static class ComponentListExtensions
    {
        /// <summary>
        /// The entries that implement <typeparamref name="T"/>, in list order; destroyed or null
        /// entries are skipped.
        /// </summary>
        public static List<T> OfInterface<T>(this IEnumerable<Component> components) where T : class
        {
            var result = new List<T>();
            if (components == null) return result;
            foreach (var component in components)
            {
                if (component != null && component is T match)
                {
                    result.Add(match);
                }
            }
            return result;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The light sources that a zone's power feeds; each zone holds its own copy, so a source
    /// added in one zone is not lit by another.
    /// </summary>
    public class PowerLightSources
    {
        public readonly List<Component> Sources = new List<Component>();

        public int Count => Sources.Count;

        /// <summary>
        /// A new set holding the sources of the given one (none for none).
        /// </summary>
        public static PowerLightSources InstantiateMultiConnectionDB(PowerLightSources source)
        {
            var copy = new PowerLightSources();
            if (source != null)
            {
                copy.Sources.AddRange(source.Sources);
            }

            return copy;
        }

        public void Add(Component source)
        {
            if (source != null && !Sources.Contains(source))
            {
                Sources.Add(source);
            }
        }

        public void Remove(Component source)
        {
            Sources.Remove(source);
        }
    }
}

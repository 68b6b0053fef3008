using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Maps spawnable units to intensity values; any unit not listed counts as DefaultIntensity.
    /// </summary>
    [CreateAssetMenu(fileName = "IntensityTable", menuName = "CG/Data Tables/IntensityTable")]
    public class IntensityTable : DataTable<IntensityTable>
    {
        public int DefaultIntensity;
        public List<SpawnerUnitDef> SpawnerUnits;

        /// <summary>
        /// Fetches the intensity of a spawnable unit.
        /// Returns the custom intensity for that unit, or the default intensity
        /// of the IntensityTable when no matching unit definition is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetIntensity(GUIDUnion objectGuid)
        {
            if (SpawnerUnits == null)
            {
                return DefaultIntensity;
            }

            // An empty Guid never matches a unit and falls back to the default without scanning.
            if (objectGuid == GUIDUnion.Empty)
            {
                return DefaultIntensity;
            }


            var units = SpawnerUnits;
            for (var i = 0; i < units.Count; i++)
            {
                var unit = units[i];

                // Both Guid and Type must match. On duplicate entries the first one wins.
                if (unit.OrbitObjectRef.GUID.Guid != objectGuid.Guid ||
                    unit.OrbitObjectRef.unionType != objectGuid.unionType)
                {
                    continue;
                }

                return unit.Intensity;
            }

            return DefaultIntensity;
        }
    }
}

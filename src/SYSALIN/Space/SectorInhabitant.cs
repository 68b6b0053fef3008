using SYSALIN.Game.Missions;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Marks an object that lives in a sector and tells which sector in play holds it.
    /// </summary>
    public class SectorInhabitant : MonoBehaviour
    {
        /// <summary>
        /// The sector in play whose objects include this object's orbit object; null when none does.
        /// </summary>
        public GameSessionSector CurrentSector
        {
            get
            {
                OrbitObject orbitObject = GetComponentInParent<OrbitObject>();
                if (orbitObject == null)
                {
                    return null;
                }

                foreach (GameSessionSector sector in SectorManager.ActiveSectors)
                {
                    foreach (OrbitObject inhabitant in sector.objects)
                    {
                        if (inhabitant == orbitObject)
                        {
                            return sector;
                        }
                    }
                }

                return null;
            }
        }
    }
}

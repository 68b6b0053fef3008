using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        public partial class ContextEnvironment
        {
            /// <summary>
            /// The sector of the environment: the triggering object's, else the player's.
            /// </summary>
            public GameSessionSector Sector
            {
                get
                {
                    var orbitObject = m_id.GetOrbitObject();
                    if (orbitObject != null && orbitObject.Sector != null)
                        return orbitObject.Sector;
                    return m_player != null ? m_player.CachedSector : null;
                }
            }

            /// <summary>
            /// The environment sector's place on the star map, in whole units; 0 without a sector.
            /// </summary>
            public int m_sectorX => Sector != null ? Mathf.RoundToInt(Sector.MapPosition.x) : 0;

            public int m_sectorY => Sector != null ? Mathf.RoundToInt(Sector.MapPosition.y) : 0;
        }
    }
}

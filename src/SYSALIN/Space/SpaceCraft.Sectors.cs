using SYSALIN.Game.SpaceObjects.Controllers;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The craft's place among the sectors as the impulse jumpers move it: its sector, its position
    /// in it, and the mover that flies it.
    /// </summary>
    public partial class SpaceCraft
    {
        /// <summary>
        /// The mover that flies the craft when no player does; null on a player's ship.
        /// </summary>
        public NpcShipMover NPCMover => GetComponent<NpcShipMover>();

        /// <summary>
        /// The speed the craft travels at between points: its top speed.
        /// </summary>
        public float CruiseSpeed => MaximumSpeed;

        /// <summary>
        /// True while the craft is active, so its outside driver (the impulse jumpers' manager)
        /// updates it.
        /// </summary>
        public bool ShouldExternallyUpdate => isActiveAndEnabled;

        public Vector3 ShipSectorPosition => transform.position;

        public GameSessionSector GetSector() => Sector;

        /// <summary>
        /// Moves the craft into the sector, at the position given in it.
        /// </summary>
        public void SetSector(GameSessionSector sector, Vector3 sectorPosition)
        {
            if (Sector != sector)
            {
                Sector?.RemoveOrbitObject(this);
                Sector = sector;
                sector?.AddOrbitObject(this);
            }
            transform.position = sectorPosition;
        }

        /// <summary>
        /// A position given in the craft's current sector as the same place in the sector given.
        /// </summary>
        public Vector3 ServerAth2PositionToLocalSectorPosition(GameSessionSector sector, Vector3 position)
        {
            if (sector == null || sector == Sector)
                return position;
            return sector.ConvertFrom(Sector, position);
        }
    }
}

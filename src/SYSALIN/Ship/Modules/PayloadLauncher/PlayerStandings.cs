using System.Collections.Generic;
using Gameplay.Damage;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// A player's standing towards the factions of space: who counts as an enemy of its faction.
    /// </summary>
    public class PlayerStandings
    {
        public readonly int Faction;

        public PlayerStandings(int faction)
        {
            Faction = faction;
        }

        /// <summary>
        /// Whether the other faction is hostile to this one: by the shared loot data's friendly
        /// pairs when loaded, else any other faction.
        /// </summary>
        public bool IsEnemy(int otherFaction)
        {
            var data = Library.instance?.LootImplementationData;
            return data != null ? data.IsHostile(Faction, otherFaction) : otherFaction != Faction;
        }

        /// <summary>
        /// The live enemy ships of the client's sector that a hit fired from the position can
        /// reach: within the range, or within the hit's radius past it. A damage type that hurts
        /// nothing (Void) finds none.
        /// </summary>
        public IEnumerable<OrbitObject> GetNearbyEnemyShips(Vector3 position, float radius, float range, DamageType damageType)
        {
            if (damageType == DamageType.Void)
                yield break;
            var sector = GameSessionSector.ClientSector;
            if (sector == null)
                yield break;

            float reach = range + radius;
            foreach (var orbitObject in sector.spaceObjects)
            {
                if (orbitObject is SpaceCraft ship && !ship.IsPendingDestroy && IsEnemy(ship.Faction)
                    && ship.DistanceTo(position) <= reach)
                {
                    yield return ship;
                }
            }
        }
    }
}

using System;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// Whoever holds a payload launcher: the ship it sits on and the player whose standings pick
    /// the launcher's targets.
    /// </summary>
    public class PayloadLauncherOwner : MonoBehaviour
    {
        /// <summary>
        /// A player as the launcher sees it: the standings its targets are picked by.
        /// </summary>
        public class OwnerPlayer
        {
            public PlayerStandings Standings;

            public OwnerPlayer(PlayerStandings standings)
            {
                Standings = standings;
            }
        }

        [NonSerialized] public OwnerPlayer _myPlayer;

        /// <summary>
        /// The ship the owner is on; null off any ship.
        /// </summary>
        public SpaceCraft AttachedShip => GetComponentInParent<SpaceCraft>();

        /// <summary>
        /// The player set for this owner; until one is set, the side of the attached ship (its
        /// faction's standings), or null off any ship.
        /// </summary>
        public OwnerPlayer MyPlayer
        {
            get
            {
                if (_myPlayer != null)
                    return _myPlayer;
                var ship = AttachedShip;
                return ship != null ? new OwnerPlayer(new PlayerStandings(ship.Faction)) : null;
            }
            set => _myPlayer = value;
        }
    }
}

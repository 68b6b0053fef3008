using SYSALIN.Guild.Raid.AI;
using SYSALIN.Game.Player;
using SYSALIN.Game.Space;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Navigation.Scanning;
using SYSALIN.Space.SpaceObjects;
using strange.extensions.signal.impl;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// Has no CreateAssetMenu entry, unlike HostileShipDetected, so it cannot be made from that
    /// menu.
    /// </summary>
    public class StealthShipDetected : AbstractOrbitObjectEvent<ISpaceCraft>
    {
    }
}

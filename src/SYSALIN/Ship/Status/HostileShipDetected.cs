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
    /// Asset created from the editor menu; listeners get the ISpaceCraft that was detected.
    /// </summary>
    [CreateAssetMenu(menuName = "ScriptableObjects/ShipStatusEvents/HostileShipsDetectedEvent",
        fileName = "HostileShipsDetectedEvent", order = 10)]
    public class HostileShipDetected : AbstractOrbitObjectEvent<ISpaceCraft>
    {

    }
}

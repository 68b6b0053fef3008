/*
 * Static predicates that tell mission code whether an OrbitObject is in the active sector,
 * scanned, and able to take damage.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using Opsive.Shared.Events;
using Photon.Pun;
using UnityEngine;


namespace SYSALIN.Game.Missions
{
    public static partial class MissionUtils
    {
        public static bool IsOrbitObjectAttackable(OrbitObject orbitObject)
        {
            // By De Morgan this is true only when the object is in the active sector and neither
            // indestructible nor OpsInvincible.
            return !(!orbitObject.IsInActiveSector || orbitObject.IsIndestructible || orbitObject.OpsInvincible);
        }

        public static bool IsOrbitObjectScannedInActiveSector(OrbitObject orbitObject)
        {
            return orbitObject.IsScanned && orbitObject.IsInActiveSector;
        }


        public static bool IsOrbitObjectScannedAndActive(OrbitObject orbitObject)
        {
            // Combines the two checks above: the object must be scanned and also pass every
            // condition of IsOrbitObjectAttackable.
            return orbitObject.IsScanned && orbitObject.IsInActiveSector && !orbitObject.IsIndestructible && !orbitObject.OpsInvincible;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Damage vignettes shown around the player, each at the point the damage came from.
    /// </summary>
    public class VFX_DamageVignettePool
    {
        public static VFX_DamageVignettePool _instance;

        public static VFX_DamageVignettePool I => _instance ??= new VFX_DamageVignettePool();

        public readonly List<Vector3> active = new List<Vector3>();

        public void SpawnInPersonalSpace(Vector3 impactLocation)
        {
            active.Add(impactLocation);
        }
    }
}

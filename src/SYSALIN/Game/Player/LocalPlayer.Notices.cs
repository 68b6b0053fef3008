using System;
using Gameplay.Damage;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// What the scenarios hear of the local player: the damage it takes and its respawns.
    /// </summary>
    public partial class LocalPlayer
    {
        /// <summary>
        /// Raised with the type of each hit the local player takes.
        /// </summary>
        public static event Action<DamageType> LocalPlayerDamageTaken;

        /// <summary>
        /// Raised each time the local player respawns.
        /// </summary>
        public static event Action LocalPlayerRespawned;

        public override void ApplyHitDamageInternal(float damage, OrbitObject attacker, int damageTypeIndex, Vector3 point, Quaternion rotation, bool friendlyFire)
        {
            base.ApplyHitDamageInternal(damage, attacker, damageTypeIndex, point, rotation, friendlyFire);
            LocalPlayerDamageTaken?.Invoke(DamageTypesTable.Instance.DamageTypes[damageTypeIndex]);
        }

        /// <summary>
        /// Tells the listeners that the local player has respawned.
        /// </summary>
        public static void NotifyRespawned()
        {
            LocalPlayerRespawned?.Invoke();
        }
    }
}

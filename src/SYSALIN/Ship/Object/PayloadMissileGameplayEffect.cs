/*
 * Spawns missile replacements from a triggered payload and aims each at an enemy ship taken in
 * turn from a list found near the payload. The list is filled lazily from the launcher owner's
 * standings, using the missiles' shortest range, largest area radius and first damage type. The
 * list and its index are cleared when priming stops. On trigger it first calls OnMasterDeath on
 * the carryable handlers of empty item slots that belong to the launcher's barrel, then lets the
 * base class spawn the replacements through SpawnObject.
 */
using SYSALIN.Space;
using Gameplay.Damage;
using ResourceAssets;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Ship.Object
{
    public partial class PayloadMissileGameplayEffect : PayloadReplaceGameplayEffect
    {
        public float MaxSpreadVertical = 1f;
        public float MaxSpreadHorizontal = 1f;

        public List<OrbitObject> possibleTargets = new List<OrbitObject>();
        /// <summary>
        /// Cyclic cursor into possibleTargets; it is reset to 0 when priming stops.
        /// </summary>
        public int localIndex = 0;
        /// <summary>
        /// Cache used by GetMaxRange; -1 means the range has not yet been computed.
        /// </summary>
        public float maxMissileRange = -1f;

        public override void OnAwake()
        {
        }

        public float GetMaxRange()
        {
            // Computed once and kept for the object's lifetime as the smallest MaxRange among
            // missile replacements, or infinity if no replacement is a missile. Example: ranges
            // 120 and 80 give 80.
            if (maxMissileRange == -1f)
            {
                maxMissileRange = Mathf.Infinity;
                foreach (var repl in ReplacementObjects)
                {
                    if (repl.Get() is WeaponMissileUnit missile)
                    {
                        var damagePayload = missile.GetDamagePayload();
                        maxMissileRange = Mathf.Min(maxMissileRange, damagePayload.MaxRange);
                    }
                }
            }

            return maxMissileRange;
        }

        public float GetAOERadius()
        {
            // Takes the largest first-effect radius among area-of-effect missiles; the result is 0
            // when none has area effect.
            float maxRadius = 0f;
            foreach (var repl in ReplacementObjects)
            {
                if (repl.Get() is WeaponMissileUnit missile)
                {
                    var damagePayload = missile.GetDamagePayload();
                    if (damagePayload != null && damagePayload.RangeType == ImpactRangeType.AreaOfEffect)
                    {
                        maxRadius = Mathf.Max(maxRadius, damagePayload.DamageEffectTypes[0].Radius);
                    }
                }
            }

            return maxRadius;
        }

        /// <summary>
        /// Gets the DamageType of the missiles
        /// </summary>
        public DamageType GetDamageType()
        {
            // Returns the first effect's type from the first missile that has any effects.
            // Non-missile and empty entries are skipped, and Impact is the fallback.
            foreach (var repl in ReplacementObjects)
            {
                var missile = repl.Get() as WeaponMissileUnit;
                var damagePayload = missile?.GetDamagePayload();

                if (damagePayload?.DamageEffectTypes.Length > 0)
                    return damagePayload.DamageEffectTypes[0].DamageType;
            }
            return DamageType.Impact;
        }

        public override void OnPayloadPrimingStopped(Payload payload)
        {
            // Clearing here makes the next trigger search for targets again.
            possibleTargets.Clear();
            localIndex = 0;

            base.OnPayloadPrimingStopped(payload);
        }

        public override void OnTriggeringEffect(Payload payload)
        {
            if (payload != null)
            {
                // The payload's Launcher is read here, so triggering needs a launcher.
                var payloadLauncher = payload.Launcher;
                foreach (var itemSlot in payloadLauncher.OwnerController.AttachedShip.ItemSlots)
                {
                    // Only empty slots whose handler is one of the launcher barrel's handlers are
                    // affected.
                    if (itemSlot.IsEmpty && itemSlot.GetComponent<PostmanPatCarryableHandler>() is
                            PostmanPatCarryableHandler carryableHandler &&
                        payloadLauncher.AttachedBarrel.CarryableHandlers.Contains(carryableHandler))
                    {
                        carryableHandler.OnMasterDeath();
                    }
                }
            }

            base.OnTriggeringEffect(payload);
        }

        public static Quaternion GetRandomRotation(float angleSpreadVertical, float angleSpreadHorizontal)
        {
            // Euler pitch lies within ±vertical degrees and yaw within ±horizontal degrees, with
            // no roll.
            return Quaternion.Euler(
                UnityEngine.Random.Range(-angleSpreadVertical, angleSpreadVertical),
                UnityEngine.Random.Range(-angleSpreadHorizontal, angleSpreadHorizontal),
                0
            );
        }

        public override void SpawnObject(MonoBehaviourRef objectToSpawn)
        {
            var enemy = GetNextTarget();
            if (enemy == null)
            {
                // With no target, the missile is spawned along the payload's up axis.
                objectToSpawn.GetPVSpawn(transform.position,
                    transform.up, unspawnable: true);
            }
            else
            {
                // The offset rotates the direction to the enemy by a random spread.
                Vector3 toEnemy = enemy.transform.position - transform.position;
                // Since offset is R·toEnemy − toEnemy, targetPos − position equals R·toEnemy, so
                // the launch direction is the enemy direction turned by the random spread.
                // Example: toEnemy (0,0,10) with a 1° yaw gives about (0.17, 0, 10).
                Vector3 offset = GetRandomRotation(MaxSpreadVertical, MaxSpreadHorizontal) *
                    toEnemy - toEnemy;

                Vector3 targetPos = enemy.transform.position + offset;

                objectToSpawn.GetPVSpawn(transform.position,
                    (targetPos - transform.position).normalized,
                    unspawnable: true);
            }
        }

        public SYSALIN.Space.OrbitObject GetNextTarget()
        {
            // The list is searched only when it is empty, so targets found once are reused for
            // every spawn until priming stops.
            if (possibleTargets.Count == 0)
                FindPossibleTargets();

            if (possibleTargets.Count == 0)
            {
                return null;
            }
            else
            {
                // The cursor advances before it is read, so three targets starting at index 0 come
                // in the order 1, 2, 0, 1; a single target wraps straight back to 0.
                localIndex += 1;

                if (localIndex == possibleTargets.Count)
                    localIndex = 0;

                return possibleTargets[localIndex];
            }
        }

        public void FindPossibleTargets()
        {
            var launcher = Payload.Launcher;
            // Without a launcher the list stays empty, and every missile spawns without a target.
            if (launcher != null)
            {
                // With no standings there are no targets to search.
                var playerStanding =
                    launcher.OwnerController?.MyPlayer?.Standings;
                if (playerStanding == null)
                    return;

                // Results are appended to the list; GetNextTarget calls this only when the list is
                // empty.
                foreach (var spaceObject in playerStanding.GetNearbyEnemyShips(
                             transform.position,
                             GetAOERadius(),
                             GetMaxRange(),
                             GetDamageType()
                         ))
                {
                    possibleTargets.Add(spaceObject);
                }
            }
        }
    }
}

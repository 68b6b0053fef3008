using System.Collections.Generic;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A ship as its point defense reads it: the hostile projectiles coming at it, how far it
    /// watches, and the coordinate system that tells what stands at a point.
    /// </summary>
    public class ShipDefinition
    {
        public readonly PlayerControlledShip Ship;
        public readonly Navigation NaviStatus;
        public readonly Devices DeviceBootCaptain;

        public ShipDefinition(PlayerControlledShip ship)
        {
            Ship = ship;
            NaviStatus = new Navigation(ship);
            DeviceBootCaptain = new Devices(new Coordinates(ship));
        }

        /// <summary>
        /// The threats now, looked for afresh on each read: the hostile projectiles that point
        /// defense may shoot within the ship's watch range.
        /// </summary>
        public Threats DamageReceiver => Threats.Find(Ship, NaviStatus.Range);

        /// <summary>
        /// The hostile projectiles in range on each side of the ship (front, back, left, right),
        /// and the nearest of them that no point-defense turret is locked onto yet.
        /// </summary>
        public class Threats
        {
            public int fronThreatLevel;
            public int backThreatLevel;
            public int leftThreatLevel;
            public int rightThreatLevel;
            public LegacyWeaponProjectile closestThreadlyProjectile;

            public static Threats Find(PlayerControlledShip ship, float range)
            {
                var threats = new Threats();
                if (ship == null)
                {
                    return threats;
                }

                var centre = ship.transform.position;
                var closest = float.MaxValue;
                var seen = new HashSet<LegacyWeaponProjectile>();
                foreach (var collider in SpaceController.Instance.FindTargetsInRange(range, centre))
                {
                    var projectile = collider.GetComponentInParent<LegacyWeaponProjectile>();
                    if (projectile == null || !seen.Add(projectile) || !projectile.PointDefenseTargetable
                        || !((IDamageReceiver)projectile).IsAlive)
                    {
                        continue;
                    }

                    var firedBy = projectile.Owner != null ? projectile.Owner.Faction : projectile.Faction;
                    if (!Library.instance.LootImplementationData.IsHostile(ship.Faction, firedBy))
                    {
                        continue;
                    }

                    var local = ship.transform.InverseTransformPoint(projectile.transform.position);
                    if (Mathf.Abs(local.z) >= Mathf.Abs(local.x))
                    {
                        if (local.z >= 0f) threats.fronThreatLevel++;
                        else threats.backThreatLevel++;
                    }
                    else if (local.x >= 0f) threats.rightThreatLevel++;
                    else threats.leftThreatLevel++;

                    var distance = Vector3.Distance(centre, projectile.transform.position);
                    if (distance < closest && !KineticPointDefenseModule.AlreadyTrackedProjectileList.Contains(projectile))
                    {
                        closest = distance;
                        threats.closestThreadlyProjectile = projectile;
                    }
                }

                return threats;
            }
        }

        /// <summary>
        /// How far the ship watches around it: its passive scan range; 0 without a ship.
        /// </summary>
        public class Navigation
        {
            private readonly PlayerControlledShip _ship;

            public Navigation(PlayerControlledShip ship)
            {
                _ship = ship;
            }

            public float Range => _ship != null ? _ship.Config.passiveScanRange : 0f;
        }

        /// <summary>
        /// The ship's devices that point defense asks: its coordinate system.
        /// </summary>
        public class Devices
        {
            public readonly Coordinates CoordinateSystem;

            public Devices(Coordinates coordinateSystem)
            {
                CoordinateSystem = coordinateSystem;
            }
        }

        /// <summary>
        /// Tells what stands at a point around the ship: the ship itself (its CurrentCoordinates)
        /// or another damage receiver whose body takes in the point.
        /// </summary>
        public class Coordinates
        {
            private readonly PlayerControlledShip _ship;

            public readonly PointInfo CurrentCoordinates;

            public Coordinates(PlayerControlledShip ship)
            {
                _ship = ship;
                CurrentCoordinates = new PointInfo(ship);
            }

            /// <summary>
            /// What stands at the point: a receiver other than the ship first, else the ship's own
            /// coordinates; null when nothing does.
            /// </summary>
            public PointInfo GetPointInfo(Vector3 point)
            {
                var onShip = false;
                foreach (var collider in Physics.OverlapSphere(point, 0f))
                {
                    var receiver = collider.GetComponentInParent<IDamageReceiver>();
                    if (receiver == null)
                    {
                        continue;
                    }
                    if (_ship != null && collider.transform.IsChildOf(_ship.transform))
                    {
                        onShip = true;
                        continue;
                    }
                    return new PointInfo(receiver);
                }

                return onShip ? CurrentCoordinates : null;
            }
        }

        /// <summary>
        /// The damage receiver standing at a point.
        /// </summary>
        public class PointInfo
        {
            public readonly IDamageReceiver contextualDamageReceiver;

            public PointInfo(IDamageReceiver receiver)
            {
                contextualDamageReceiver = receiver;
            }
        }
    }
}

/*
 * Gives NPC spacecraft a basic gun: on the master client, once the cooldown has passed and a
 * player ship is in range, FixedUpdate spawns one projectile aimed at that ship. SpawnProjectile
 * gets an aim direction and muzzle speed from the virtual GetTargetVelocity and GetTargetVector,
 * adds random spread, reconfigures the referenced projectile object and hands a ShootCommand to a
 * delayed spawn. Subclasses override targeting and aiming, and PredictShipMovement with its
 * helpers estimates a turning target's offset and draws it for debugging.
 */
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using SYSALIN.Space.SpaceObjects;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class ShootingEnemyController : NpcController<SpaceCraft>
    {
        #region Components

        [SerializeField]
        public float spreadVertical;
        [SerializeField]
        public float spreadHorizontal;
        
        /// <summary>
        /// Full cone width in degrees; the cone tests compare against half of it.
        /// </summary>
        [SerializeField]
        public float angle;
        
        [SerializeField]
        public float cooldown;
        
        [SerializeField]
        public float range;
        
        [SerializeField] 
        public float yRotation;
        
        [CloneStarObjectPicker]
        public CloneStarObjectRef projectileRef;

        #endregion Components

        #region Fields

        /// <summary>
        /// Time.time before which no shot is fired; SetNextTimeToShoot moves it cooldown seconds
        /// ahead.
        /// </summary>
        public float nextAvailableTimeToShoot = 0;
        public float projectileSpeed;
        #endregion Fields

        #region Methods
        #region Base
        
        public virtual void FixedUpdate()
        {
            if (!this.NetHook.IsMasterClient)
            {
                return;
            }
            if (Time.time > this.nextAvailableTimeToShoot)
            {
                if(this.GetTarget() != null)
                    this.SpawnProjectile(this.GetTarget());
            }
        }
        #endregion Base
        #region new

        public void SpawnProjectile(IOrbitObject target)
        {
            // Whether a shot is fired, and what it aims at, come from GetTarget(). The target
            // argument supplies the velocity and the TargetId, which requires it to be an
            // OrbitObject.
            if (this.GetTarget() is SpaceCraft spaceCraft)
            {
                var targetVelocity = this.GetTargetVelocity(target);
                Debug.Log($"Target velocity: {targetVelocity}");

                Vector3 direction = this.GetTargetVector(this.GetTarget(), targetVelocity, 200.0f, out var correctedSpeed);

                // The spawn point is 0.2 units along the aim, and the muzzle speed is
                // GetTargetVector's corrected speed, starting from 200.
                Vector3 spawnPos = this.Position + (direction.normalized * 0.2f);
                var rotation = Quaternion.LookRotation(direction) * GetRandomRotation(this.spreadVertical, this.spreadHorizontal);

                AbstractCloneStarObject spawned = this.projectileRef.GetObject();
                
                SyncedProjectile syncedProjectile = spawned.GetComponent<SyncedProjectile>();
                syncedProjectile.enabled = false;
                syncedProjectile.transform.rotation = rotation;
                syncedProjectile.transform.position = spawnPos;
                syncedProjectile.InitialForce = correctedSpeed;
                syncedProjectile.Size = 0.75f;
                syncedProjectile.enabled = true;

                var shootCommand = ShootCommand.Obtain(this.Space.OrbitLogic);
                shootCommand.FireDirection = rotation * Vector3.forward;
                shootCommand.SpawnPosition = spawnPos;
                shootCommand.ProjectilePrefab = syncedProjectile;
                // Each projectile gets a new room-object view ID from Photon for syncing.
                shootCommand.SyncId = PhotonNetwork.AllocateViewID(true);
                shootCommand.TargetId = ((OrbitObject) target).PV.ViewID;
                shootCommand.TimeStamp = NetHook.NetGetCurTimestamp();
              
                // The cooldown is set before the delayed spawn starts, so the next FixedUpdate
                // cannot fire again while this shot is pending.
                this.SetNextTimeToShoot();
                this.StartCoroutine(CombatUtils.DelaySpawn(shootCommand));
                
                this.StartCoroutine(CombatUtils.HeatUpQuickLazer(this, target as SpaceCraft));
            }
        }

        public virtual Vector3 GetTargetVelocity(IOrbitObject orbitObject)
        {
            return orbitObject.Velocity;
        }

        /// <summary>
        /// The nearest player ship within range, or null when none is.
        /// </summary>
        public virtual IOrbitObject GetTarget()
        {
            IOrbitObject best = null;
            // Distances are compared squared, so a range of 100 admits ships up to 10000 squared
            // units away. A later ship at exactly the same distance replaces an earlier one.
            float bestSqr = this.range * this.range;
            foreach (var ship in UnityEngine.Object.FindObjectsOfType<PlayerControlledShip>())
            {
                float sqr = (ship.Position - this.Position).sqrMagnitude;
                if (sqr <= bestSqr)
                {
                    bestSqr = sqr;
                    best = ship;
                }
            }
            return best;
        }

        public void SetNextTimeToShoot()
        {
            this.nextAvailableTimeToShoot = Time.time + this.cooldown;
        }

        public virtual Vector3 GetTargetVector(IOrbitObject target, Vector3 targetVelocity, in float defaultSpeed, out float correctedSpeed)
        {
            Vector3 displacement = target.OrbitLogic.NextPosition - this.OrbitObject.OrbitLogic.ObjectPosition;
            Vector3 direction = displacement.normalized;
            // correctedSpeed adds the target's velocity component toward the shooter: with a
            // default of 200, a target closing at 20 gives 220 and one receding at 20 gives 180.
            // The aim is at the target's NextPosition.
            correctedSpeed = defaultSpeed + Vector3.Dot(-direction, targetVelocity);
            return displacement.normalized;
        }

        public Vector3 PredictShipMovement(ISpaceCraft target, float predictTime)
        {
            float predictionTime = predictTime;
            
            float distResult = target.Velocity.magnitude * predictionTime;
            // cooldown is used as the turn figure for both helpers. With predictTime 0.3 and
            // cooldown 2, the angle is 54 degrees; a target moving at 100 units per second gives
            // distResult 30 and a radius of about 0.053.
            float axisSpeed = cooldown;
            
            // Calculate radius by having angular speed for 1 pi
            float axisRadius = GetTurnCircleRadius(distResult, axisSpeed);
            
            // Calculate degrees traveled by having distance traveled.
            float degreesTraveled = GetDegreesMovedAroundCircle(axisSpeed, predictionTime);
            Vector3 orbitPosition = OrbitObject.OrbitLogic.gravityCoG;

            Vector3 rotationAxis = Vector3.Cross(orbitPosition - target.Position, target.OrbitLogic.Velocity);
            Vector3 rightDir = Quaternion.Euler(0, degreesTraveled, 0) * rotationAxis;
            var tempPos = orbitPosition - target.Position + rightDir.normalized * axisRadius;
            Vector3 inverseDir = -tempPos.normalized;
            
            DebugDrawCircle(tempPos + target.Position, inverseDir, axisRadius * 0.5f);
            // Only the unit direction back toward the rotated point is returned; the radius moves
            // that point but does not set the result's length.
            return inverseDir;
        }

        public static float GetDegreesMovedAroundCircle(float turnSpeed, float predictTime)
        {
            // The per-tick factors cancel, so the result is 360 * predictTime / turnSpeed;
            // turnSpeed 2 over 0.3 s gives 54. A turnSpeed of 0 gives infinity.
            float degreesPerSecond = 360 / turnSpeed;
            float degreesPerTick = degreesPerSecond / 50;
            float degreesPerPredictTime = degreesPerTick * (predictTime * 50);
            return degreesPerPredictTime;
        }

        public static float GetTurnCircleRadius(float moveUnitsPerSecond, float degreesTurnedPerSecond)
        {
            // Returns the distance divided by π, scaled by the fraction of a full turn: 30 units
            // with 180 degrees gives about 4.77.
            float arcFraction = (degreesTurnedPerSecond / 360);
            return (moveUnitsPerSecond / 3.14159f) * arcFraction;
        }

        public static void DebugDrawCircle(Vector3 centre, Vector3 radiusDir, float radius)
        {
            // Draws the circle as 48 segments of 7.5 degrees in the plane of radiusDir and its
            // right, then a half-transparent red radius line and a 100-unit cyan line to the
            // right.
            int fraction = 48;
            float angle = 360f / fraction;
            Quaternion rotation = Quaternion.LookRotation(radiusDir);

            Vector3 currenPoint =  radius * (rotation * Vector3.forward);
            for (int i = 0; i < fraction; i++)
            {
                Vector3 newPoint = radius * (rotation * (Quaternion.Euler(0, angle * (i + 1), 0) * Vector3.forward));
                Draw.Line(centre + currenPoint, centre + newPoint, Color.magenta);
                currenPoint = newPoint;
            }

            Color radiusLineColor = Color.red;
            radiusLineColor.a = 0.5f;
            
            Draw.Line(centre, centre + Quaternion.LookRotation(radiusDir) * Vector3.forward * radius,
                radiusLineColor);
            
            Color rightLineColor = Color.cyan;
            rightLineColor.a = 0.5f;
            Draw.Line(centre, centre + Quaternion.LookRotation(radiusDir) * Vector3.right * 100,
                rightLineColor);
        }

        public virtual bool IsTargetInAttackCone(IOrbitObject target)
        {
            Vector3 selfOrbitPosition = this.OrbitObject.OrbitLogic.ObjectPosition;
            Vector3 targetOrbitPosition = target.OrbitLogic.ObjectPosition;
            bool isLookingAtTarget = (targetOrbitPosition - selfOrbitPosition).TryNormalize(out var toTarget);
            // With angle 60, the target must be less than 30 degrees off the forward axis.
            return Vector3.Angle(this.transform.forward, toTarget) < this.angle / 2;
        }

        public static Quaternion GetRandomRotation(float angleSpreadVertical, float angleSpreadHorizontal)
        {
            // mathf random != system random, we want different spreads for E and F
            var randomHost = new System.Random();
            // Offsets are uniform across each full spread, centred on zero and not scaled: a
            // spread of 10 gives -5..5 degrees.
            float horizontal = (float) randomHost.NextDouble() * angleSpreadHorizontal - angleSpreadHorizontal * 0.5f;
            float vertical = (float) randomHost.NextDouble() * angleSpreadVertical - angleSpreadVertical * 0.5f;
            return Quaternion.Euler(vertical, horizontal, 0);
        }
        #endregion new
        #endregion Methods
    }
}

/*
 * Flies a drone as a physics body on each fixed step, steering toward an aim point from its
 * shooting controller while holding a target speed. While it is far from the target point it keeps
 * retargeting on the controller's prediction; within about a second of it, it picks a nearby
 * jittered point instead. A leash pulls it back toward the swarm's lock target near the swarm's
 * maximum distance. When the sector reports a destroyed object, it removes and destroys itself.
 */
using System.Collections.Generic;
using BufferedEvents.Impacts;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using Gameplay.Damage;
using Gameplay.Tags;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace SYSALIN.Space
{
    public class Drone : SpaceCraft, IDrone
    {
        public float TargetSpeed { get; set; }

        public float CurrentSpeed { get; set; }

        public Swarm ParentSwarm { get; set; }
        public Vector3 RandomTargetPosition { get; set; }

        public float SpVelocity { get; set; }

        public Vector3 AimPredictionVelocity { get; set; }
        public EVAShootingController _evaShootingController;

        public Vector3 _lastPosition;


        public Rigidbody Rigidbody => _rigidbody;
        public Rigidbody _rigidbody;

        /// <summary>
        /// Where the drone flies now, and the server time it spawned at.
        /// </summary>
        [System.NonSerialized] public Vector3 TargetPosition;
        [System.NonSerialized] public int spawnTimeStamp;

        /// <summary>
        /// Steers the drone around what it orbits.
        /// </summary>
        [System.NonSerialized] public DroneThrottleHandler throttleHandler = new DroneThrottleHandler();

        /// <summary>
        /// True once the drone is destroyed or going.
        /// </summary>
        public bool IsDead => IsDestroyed || IsBeingDestroyed;

        /// <summary>
        /// The orbit object that hosts this drone in its sector: the drone itself.
        /// </summary>
        public OrbitObject HostingObject => this;

        public DroneThrottleHandler GetOpenThrottleHandler()
        {
            return throttleHandler;
        }

        EVAShootingController IDrone.EvaShootingController
        {
            get => _evaShootingController;
            set { _evaShootingController = value; }
        }

        public override Vector3 Velocity
        {
            get { return _rigidbody.velocity; }
            set
            {
                // Records the position before the velocity change; FixedUpdate also refreshes this
                // field at the end of each step.
                _lastPosition = _rigidbody.position;
                _rigidbody.velocity = value;
            }
        }

        public override void Awake()
        {
            base.Awake();
        }

        public void FixedUpdate()
        {
            // Dead drones skip all steering and thrust.
            if (IsDead)
            {
                return;
            }
            
            var distanceToTarget = Vector3.Distance(_rigidbody.position, TargetPosition);
            var currentVelocity = _rigidbody.velocity.magnitude;
            // Float division: at zero speed, a nonzero distance gives infinity, which takes the
            // retarget branch, while zero distance gives NaN, which fails the test and takes the
            // else branch.
            var timeToReachTarget = distanceToTarget / currentVelocity;

            Quaternion randomTarget;
            
            if (timeToReachTarget > 1f)
            {
                TargetPosition = _evaShootingController.CalculateAimingPrediction();
                // Quaternion.Euler takes degrees, so a random vector inside the unit sphere tilts
                // the aim by at most one degree per axis.
                randomTarget = Quaternion.LookRotation(TargetPosition - _rigidbody.position) *
                               Quaternion.Euler(Random.insideUnitSphere);
            } 
            else 
            {
                var directionToTarget = (TargetPosition - _rigidbody.position).normalized;
                // Pulls the target 4 units back toward the drone along the line to it; the next
                // line then scatters it within a radius of 2.
                var newTargetPosition = TargetPosition - directionToTarget * 4f;
                TargetPosition = Random.insideUnitSphere * 2 + newTargetPosition;
                
                randomTarget = Quaternion.LookRotation(TargetPosition - _rigidbody.position);
            }

            // Turns at most 360 degrees per second of fixed time, which is 7.2 degrees in a 0.02 s
            // step.
            _rigidbody.rotation =
                Quaternion.RotateTowards(_rigidbody.rotation, randomTarget, Time.fixedDeltaTime * 360);

            // The leash starts 150 units inside the swarm's maxDistance; when ParentSwarm is set,
            // it needs a lockTargetTransform.
            if (ParentSwarm && ((Vector3.Distance(ParentSwarm.lockTargetTransform.position, _rigidbody.position) >
                                ParentSwarm.maxDistance - 150)))
            {
                // Impulse mode divides by mass, so the mass factor cancels and each step past the
                // leash adds 120 units/s of velocity toward the lock target.
                _rigidbody.AddForce((ParentSwarm.lockTargetTransform.position - _rigidbody.position).normalized *
                                    (_rigidbody.mass * 120), ForceMode.Impulse);
            }

            // Force along forward scales with 2 × the speed error. A positive error, meaning
            // slower than TargetSpeed, pushes the drone forward; a negative one brakes it.
            var currentSpeedDifference = TargetSpeed - currentVelocity;
            // Acceleration mode ignores mass, so the mass factor stays in the result: with mass 1,
            // TargetSpeed 50 and speed 40, the drone gets 20 units/s² forward.
            _rigidbody.AddForce(_rigidbody.transform.forward * (2 * _rigidbody.mass * currentSpeedDifference),
                ForceMode.Acceleration);

            _lastPosition = _rigidbody.position;
        }

        public override void SetAggressiveTowards(OrbitObject target)
        {
            base.SetAggressiveTowards(target);
        }

        
        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);
            // Keeps the sender's server timestamp for the instantiation.
            spawnTimeStamp = info.SentServerTimestamp;
        }

        public override void OnSpaceObjectDestroyed(OrbitObject o, GameSessionSector sector)
        {
            // Reacts to any non-null destroyed object, not only to itself: it removes this drone
            // from its sector's list and destroys its own GameObject.
            if (o)
            {
                HostingObject.sector.spaceObjects.Remove(HostingObject);
                Destroy(HostingObject.gameObject);
            }
        }
    }
}

/*
 * Animates an NPC eye. Two rings ease towards fixed local directions every frame. The inner eye
 * wanders between random gaze goals, or turns towards the attack target after a change to a
 * BehAttackTarget behaviour. The overridden handler sets the tracking flag and target and
 * subscribes to the BehSpawnReinforcements found beside the attack behaviour. When reinforcements
 * spawn, an event is raised and the eye holds still for pauseTime seconds. Update reads the flags
 * these callbacks set to pick the turn speed and goal.
 */
using System;
using System.Collections;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    using SYSALIN.Space;

    public class AIEyeTrackingFX : AIBaseStateFX
    {
        public UnityEvent           OnApproachTarget;
        public UnityEvent           OnCallingReinforcementCall;
        
        [SerializeField] Transform  eyeInnerTransform;
        [SerializeField] float      rotationSpeed;
        [SerializeField] float      pauseTime;
        [SerializeField] float      maxAngle;
        [SerializeField] float      approachSpeedMultiplier = 1;
        [SerializeField] float      reinforcementSpeedMultiplier = 1;
        
        [SerializeField] Transform  innerRingTranform;
        [SerializeField] Vector3    innerRingDirection;
        [SerializeField] float      innerRingSpeed;

        [SerializeField] Transform  outerRingTranform;
        [SerializeField] Vector3    outerRingDirection;
        [SerializeField] float      outerRingSpeed;

        Vector3 _randomRotation;
        bool _isTracking;
        bool _isPausing;
        System.Random _rnd;
        float _speedModifier;
        OrbitObject _target;

        BehSpawnReinforcements _behSpawnReinforcements;
        void Start() 
        {
            _rnd = new System.Random();
            _randomRotation = GetRandomDirection();
        }

        public override void AIActiveBehaviorChanged(BaseBehaviour newBehaviour)
        {
            base.AIActiveBehaviorChanged(newBehaviour);
            // Only an exact BehAttackTarget starts tracking. Any other behaviour clears the
            // target, so the eye goes back to wandering.
            if (newBehaviour.GetType() == typeof(BehAttackTarget))
            {
                _isTracking = true;
                _target = ((BehAttackTarget)newBehaviour).AttackTarget;
                _behSpawnReinforcements = newBehaviour.GetComponent<BehSpawnReinforcements>();
                OnApproachTarget?.Invoke();
            }
            else
            {
                _isTracking = false;
                _target = null;
            }

            // The spawner reference is never cleared once found, so later behaviour changes
            // re-register on it too.
            if (_behSpawnReinforcements != null)
            {
                // The handler is removed before it is added, so it stays registered only once
                // while the reference is held.
                _behSpawnReinforcements.BehRepSpawned -= OnReinforcementSpawned;
                _behSpawnReinforcements.BehRepSpawned += OnReinforcementSpawned;
            }
            else if(ai.ActiveBehaviour.GetType() == typeof(BehAttackTarget))
            {
                _behSpawnReinforcements = ai.ActiveBehaviour.GetComponent<BehSpawnReinforcements>();
                if (_behSpawnReinforcements != null)
                {
                    _behSpawnReinforcements.BehRepSpawned -= OnReinforcementSpawned;
                    _behSpawnReinforcements.BehRepSpawned += OnReinforcementSpawned;
                }
            }
        }

        private void Update()
        {
            UpdateRing(innerRingTranform, innerRingDirection, innerRingSpeed);
            UpdateRing(outerRingTranform, outerRingDirection, outerRingSpeed);

            // Pausing wins over tracking. A factor of 0 freezes the eye until PauseRotation clears
            // the flag.
            _speedModifier = 1;
            if (_isPausing)
            {
                _speedModifier = 0;
            }
            else if(_isTracking)
            {
                _speedModifier = approachSpeedMultiplier;   
                // While tracking, the wander goal is overwritten with the eye's current forward
                // scaled by 10, so it holds the last gaze when tracking ends.
                _randomRotation = eyeInnerTransform.rotation * Vector3.forward * 10;
            }
            else
            {
                _speedModifier = 1;

                // Once the gaze is within maxAngle of the wander goal, the goal is reset to a
                // new random direction.
                if (Vector3.Angle(eyeInnerTransform.rotation * Vector3.forward, transform.rotation * _randomRotation) < maxAngle)
                {
                    _randomRotation = GetRandomDirection();
                }
            }

            // The wander goal is stored in this object's local frame and is turned into world
            // space around the eye's position.
            if (_target != null || _randomRotation != Vector3.zero)
            {
                Vector3 targetPos = _isTracking 
                    ? _target.Position
                    : eyeInnerTransform.position + transform.rotation * _randomRotation;
                
                
                Vector3 direction = targetPos - eyeInnerTransform.position;

                // The blend factor is rotationSpeed × modifier × a fresh random integer from 0 to
                // 9 × frame time. The turn rate therefore jitters, and a draw of 0 holds the eye
                // still for that frame. For example, speed 0.5, modifier 1, draw 4 and 0.02 s give
                // 0.04.
                eyeInnerTransform.rotation = Quaternion.Lerp(
                    eyeInnerTransform.rotation, 
                    Quaternion.LookRotation(direction,transform.up),
                    rotationSpeed * _speedModifier * _rnd.Next(0,10) * Time.deltaTime);
            }
        }

        /// <summary>
        /// Eases a ring's local rotation towards the given direction, with world up as up, by speed
        /// × frame time. This runs whether the eye is tracking or paused.
        /// </summary>
        void UpdateRing(Transform ring, Vector3 direction, float speed)
        {
            ring.localRotation = Quaternion.Lerp(
                ring.localRotation,
                Quaternion.LookRotation(direction,Vector3.up),
                speed * Time.deltaTime);
        }

        IEnumerator PauseRotation()
        {
            yield return new WaitForSeconds(pauseTime);
            _isPausing = false;
        }

        private void OnReinforcementSpawned(OrbitObject orbitObject, BehSpawnData spawnData)
        {
            OnCallingReinforcementCall?.Invoke();
            _isPausing = true;
            StartCoroutine(PauseRotation());
        }

        /// <summary>
        /// Returns (forward, y, z), with forward from 0 to 19 and y and z from -20 to 19, since
        /// System.Random's upper bound is exclusive. It also replaces _rnd with a new generator.
        /// </summary>
        public Vector3 GetRandomDirection() 
        { 
            _rnd = new System.Random();
            float forward = _rnd.Next(0, 20);
            float y = _rnd.Next(-20, 20);
            float z = _rnd.Next(-20, 20);

            return new Vector3(forward, y,z);
        }
    }
}

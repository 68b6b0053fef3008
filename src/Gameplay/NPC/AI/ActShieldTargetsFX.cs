/*
 * Spawns zap effects when an ActShieldTargets action reports shielded targets. It subscribes in
 * OnEnable and unsubscribes in OnDisable. Each report starts its own coroutine, so overlapping
 * reports run side by side.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public class ActShieldTargetsFX : AIActionFX<ActShieldTargets>
    {
        [SerializeField] ZapFX  fxPrefab;
        [SerializeField] float  fxDuration = 2; //The amount of time one fx instance will last
        [SerializeField] float  maxSpawnDelay = .1f; //The maximum time it will take each individual zap to become active in the scene
        
        List<ZapFX> _instances;

        Coroutine _coreRoutine;

        public override void OnEnable()
        {
            base.OnEnable();
            Action.TargetsShielded += OnTargetsShielded;
        }

        public void OnDisable()
        {
            Action.TargetsShielded -= OnTargetsShielded;
        }

        public void OnTargetsShielded(List<OrbitObject> targets)
        {
            StartCoroutine(ActivateTargets(targets));
        }

        public IEnumerator ActivateTargets(List<OrbitObject> targets)
        {
            foreach (OrbitObject target in targets)
            {
                GetOrCreateFXInstance();
                // One instance is spawned per target, each followed by a random wait of 0 to
                // maxSpawnDelay seconds.
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.00f, maxSpawnDelay));
            }
        }

        public ZapFX GetOrCreateFXInstance()
        {
            if (_instances == null)
            {
                _instances = new List<ZapFX>();
            }

            // Each call instantiates a new copy of the prefab.
            return Instantiate(fxPrefab);
        }
    }
}

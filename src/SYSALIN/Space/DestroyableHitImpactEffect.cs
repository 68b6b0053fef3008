/*
 * On a hit, may pick a plating impact prefab that matches the hit object's visual presentation and
 * pass it to SpawnObjectInOrbitSpace at the component's central position. This needs the local
 * player pawn within CGOverheatManager.PostProcessingSpawnRadius and a random roll below
 * chanceOfSpawningVfx.
 */
using System;
using SYSALIN.Client.Player;
using FMODUnity;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Assertions;
using Random = UnityEngine.Random;

namespace SYSALIN.Space
{
    [RequireComponent(typeof(OrbitObjectPart))]
    public sealed class DestroyableHitImpactEffect : DestroyableComponentEffect
    {
        [SerializeField] 
        public float chanceOfSpawningVfx;
        [SerializeField] 
        public GameObject weakPlatingVfxPrefab;
        [SerializeField] 
        public GameObject mediumPlatingVfxPrefab;
        [SerializeField] 
        public GameObject strongPlatingVfxPrefab;
        
        public System.Random _rng = new System.Random();
        
        public override void OnHit()
        {
            if (ShouldSpawn()) //We only spawn this effect if someone is nearby. 
            {
                GameObject prefab = null;
                OrbitObject currentOrbitObject = DestroyableComponent.GetParentOrbitObject();
                Assert.IsNotNull(currentOrbitObject);
                // Gaseous, Barren and Metallic map to weak, medium and strong plating; any other
                // presentation leaves prefab null.
                switch (currentOrbitObject.VisualPresentation)
                {
                    case VisualPresentationType.Gaseous:
                        prefab = weakPlatingVfxPrefab;
                        break;
                    case VisualPresentationType.Barren:
                        prefab = mediumPlatingVfxPrefab;
                        break;
                    case VisualPresentationType.Metallic:
                        prefab = strongPlatingVfxPrefab;
                        break;
                }
                
                SpawnObjectInOrbitSpace(prefab, DestroyableComponent.CentralPosition, Quaternion.identity);
            }
        }

        public bool ShouldSpawn()
        {
            // With no local player pawn, nothing spawns.
            var player = ClientPlayer.ClientPlayerPawn;
            if(player)
            {
                var distanceFrom = Vector3.Distance(DestroyableComponent.CentralPosition, player.transform.position);
                if (distanceFrom < CGOverheatManager.PostProcessingSpawnRadius)
                {
                    // NextDouble lies in [0, 1): a chance of 0 never spawns, 0.3 spawns on about
                    // three hits in ten, and 1 or more always spawns within range.
                    return _rng.NextDouble() < chanceOfSpawningVfx;
                }
            }
            return false;
        }

        public void SpawnObjectInOrbitSpace(GameObject gameObjectToInstantiate, Vector3 spawnPosition, Quaternion spawnRotation)
        {
           
        }
    }
}

/*
 * Base component for visual effects that live on orbit objects. Unity's Start calls the abstract
 * InitEffects, so every subclass does its setup there. The remaining helpers spawn prefabs and
 * star objects through SpawnRegistry.Instance. GetObjectOwner finds the orbit object an effect
 * belongs to: first among the parents, then on the station preview. Follow effects are spawned
 * only when the component is not marked as the player ship.
 */
using SYSALIN;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using Cinemachine;
using Gameplay.NPC.AI;
using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using UnityEngine;
using Random = UnityEngine.Random;
using ResourceAssets;

public abstract class AbstractOrbitObjectEffect : MonoBehaviour
{
    /// <summary>
    /// When true, SpawnFollowEffect spawns nothing and returns null, so follow effects appear only
    /// on non-player objects.
    /// </summary>
    public bool _isPlayerShip;

    public SYSALIN.Space.OrbitObject _orbitObject;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Start()
    {
        // Start runs after every Awake in the scene, so InitEffects implementations can rely on
        // other components having initialised.
        InitEffects();
    }

    public abstract void InitEffects();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SYSALIN.Space.OrbitObject GetObjectOwner()
    {
        // GetComponentInParent checks this GameObject first and then walks up its ancestors.
        var stationOwner = this.GetComponentInParent<SYSALIN.Space.OrbitObject>();

        //if no owner is found among the parents, fall back to the previewed station's orbit object
        if (stationOwner == null && StationPreview.INSTANCE != null)
        {
            stationOwner = StationPreview.INSTANCE.GetActiveOrbitObject();
        }
        // Still null when no parent carries an OrbitObject and StationPreview.INSTANCE is null.
        return stationOwner;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public GameObject SpawnVfxInOrbitSpace(GameObject gameObjectToInstantiate, Transform spawnTransform)
    {
        // Only the transform's world position and rotation are passed on, not the transform
        // itself; the spawned instance is returned to the caller.
        return SpawnRegistry.Instance.SpawnPrefabFootLocal(gameObjectToInstantiate, spawnTransform.position, spawnTransform.rotation);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SpawnVfxInOrbitSpace(GameObject gameObjectToInstantiate, Vector3 spawnPosition, Quaternion spawnRotation)
    {
        // Same spawn as the Transform overload, but the spawned instance is discarded.
        SpawnRegistry.Instance.SpawnPrefabFootLocal(gameObjectToInstantiate, spawnPosition, spawnRotation);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public AbstractFollowTarget SpawnFollowEffect(AbstractFollowTarget effectPrefab, Transform targetTransform)
    {
        // The player-ship path returns null, so callers must null-check the result.
        if (!_isPlayerShip)
        {
            // Unit scale, and the effect inherits the bubble of its origin.
            var fftProps = new VFXSpawnProps() {
                scale = Vector3.one,
                bubble = VFXSpawnProps.BubbleInheritence.BubbleOfOrigin,
            };

            // Spawned at the target's current position with no rotation.
            var fft = SpawnRegistry.Instance.SpawnPrefab(effectPrefab, targetTransform.position, Quaternion.identity, fftProps);
            // Assigned after spawning so the effect tracks the target from then on.
            fft.FollowTarget = targetTransform;

            return fft;
        }
        return null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void SpawnVfxInsidePlayerShip(GameObject gameObjectToInstantiate, Transform targetTrans)
    {
        // The two false flags are passed through unchanged.
        SpawnRegistry.Instance.SpawnTransformPositionLocal(gameObjectToInstantiate, targetTrans, false, false);
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static IOrbitObject SpawnOrbitObject(CloneStarObjectRef orbitObjectRef, Vector3 worldPosition, Quaternion rotation, Dictionary<byte, System.Object> instantiationData = null)
    {
        // instantiationData is optional and goes through as null when omitted.
        return SpawnRegistry.Instance.SpawnStarObjectLocal(orbitObjectRef, worldPosition, rotation, instantiationData);
    }
}

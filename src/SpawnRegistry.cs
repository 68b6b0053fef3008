using System.Collections.Generic;
using ResourceAssets;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

/// <summary>
/// Spawns effects and orbit objects on this client only (nothing goes over the network).
/// </summary>
public class SpawnRegistry
{
    public static SpawnRegistry Instance { get; } = new SpawnRegistry();

    /// <summary>
    /// A copy of the prefab at the given place.
    /// </summary>
    public GameObject SpawnPrefabFootLocal(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Object.Instantiate(prefab, position, rotation);
    }

    /// <summary>
    /// A copy of the prefab at the given place, scaled by the props.
    /// </summary>
    public T SpawnPrefab<T>(T prefab, Vector3 position, Quaternion rotation, VFXSpawnProps props) where T : Component
    {
        var instance = Object.Instantiate(prefab, position, rotation);
        instance.transform.localScale = Vector3.Scale(instance.transform.localScale, props.scale);
        return instance;
    }

    /// <summary>
    /// A copy of the prefab at the target's position; optionally parented to the target and
    /// turned as it is.
    /// </summary>
    public GameObject SpawnTransformPositionLocal(GameObject prefab, Transform target, bool parentToTarget, bool copyRotation)
    {
        var rotation = copyRotation ? target.rotation : Quaternion.identity;
        return parentToTarget
            ? Object.Instantiate(prefab, target.position, rotation, target)
            : Object.Instantiate(prefab, target.position, rotation);
    }

    /// <summary>
    /// A copy of the referenced orbit object at the given place, with the instantiation data as the
    /// first entry of its PhotonView's instantiation data; null while the reference resolves to none.
    /// </summary>
    public IOrbitObject SpawnStarObjectLocal(CloneStarObjectRef objectRef, Vector3 position, Quaternion rotation, Dictionary<byte, object> instantiationData = null)
    {
        var prefab = objectRef?.CloneStarObject;
        if (prefab == null)
        {
            return null;
        }

        var instance = Object.Instantiate(prefab.gameObject, position, rotation);
        if (instantiationData != null && instance.TryGetComponent(out Photon.Pun.PhotonView view))
        {
            view.InstantiationData = new object[] { instantiationData };
        }
        return instance.GetComponent<IOrbitObject>();
    }
}

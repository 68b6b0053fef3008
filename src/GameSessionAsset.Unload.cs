using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameSessionAsset's local copies: kept as they are made, so the asset can be taken out of the
/// scene again when the session ends.
/// </summary>
public partial class GameSessionAsset
{
    [NonSerialized]
    private List<GameObject> _instances;

    private GameObject Track(GameObject instance)
    {
        if (instance != null)
        {
            (_instances ??= new List<GameObject>()).Add(instance);
        }
        return instance;
    }

    /// <summary>
    /// Destroys the local copies made of this asset that still exist.
    /// </summary>
    public void UnloadAsset()
    {
        if (_instances == null) return;
        foreach (var instance in _instances)
        {
            if (instance != null)
            {
                UnityEngine.Object.Destroy(instance);
            }
        }
        _instances.Clear();
    }
}

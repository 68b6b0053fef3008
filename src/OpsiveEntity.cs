using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Names a scene object by a key so code can reach it without a reference: each enabled entity
/// registers its game object under its key, and GetEntity hands it back.
/// </summary>
public class OpsiveEntity : MonoBehaviour
{
    public static readonly Dictionary<string, GameObject> Entities = new Dictionary<string, GameObject>();

    [SerializeField] public string entityKey;

    public void OnEnable()
    {
        if (!string.IsNullOrEmpty(entityKey)) Entities[entityKey] = gameObject;
    }

    public void OnDisable()
    {
        if (!string.IsNullOrEmpty(entityKey) && Entities.TryGetValue(entityKey, out var entity) && entity == gameObject)
            Entities.Remove(entityKey);
    }

    /// <summary>
    /// The game object registered under the key, or null.
    /// </summary>
    public static GameObject GetEntity(string key)
    {
        return key != null && Entities.TryGetValue(key, out var entity) ? entity : null;
    }
}

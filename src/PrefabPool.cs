using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of prefabs made ahead of use, by resource name.
/// </summary>
public class PrefabPool
{
    private static PrefabPool _instance;

    public static PrefabPool Instance => _instance ??= new PrefabPool();

    public readonly Dictionary<string, Queue<GameObject>> pooled = new Dictionary<string, Queue<GameObject>>();

    /// <summary>
    /// Whether a made copy of the resource is waiting.
    /// </summary>
    public bool Peek(string resourceName)
    {
        return resourceName != null && pooled.TryGetValue(resourceName, out Queue<GameObject> copies) && copies.Count > 0;
    }

    /// <summary>
    /// Makes copies of the resource, one a frame; a resource that does not load makes none.
    /// </summary>
    public IEnumerator PreInstantiate(string resourceName, int count)
    {
        GameObject prefab = Resources.Load<GameObject>(resourceName);
        if (prefab == null)
        {
            yield break;
        }

        if (!pooled.TryGetValue(resourceName, out Queue<GameObject> copies))
        {
            copies = new Queue<GameObject>();
            pooled[resourceName] = copies;
        }

        for (int i = 0; i < count; i++)
        {
            GameObject copy = Object.Instantiate(prefab);
            copy.SetActive(false);
            copies.Enqueue(copy);
            yield return null;
        }
    }

    /// <summary>
    /// A waiting copy of the resource, active again; null when none waits.
    /// </summary>
    public GameObject Take(string resourceName)
    {
        if (!Peek(resourceName))
        {
            return null;
        }

        GameObject copy = pooled[resourceName].Dequeue();
        copy.SetActive(true);
        return copy;
    }
}

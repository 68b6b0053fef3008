using UnityEngine;

/// <summary>
/// Makes local copies of prefabs, outside the network.
/// </summary>
public static class CloneInstance
{
    /// <summary>
    /// A copy of the prefab in the scene; null when there is no prefab.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab)
    {
        return prefab != null ? Object.Instantiate(prefab) : null;
    }
}

using System.Linq;
using UnityEngine;

public partial class PrefabSpawner
{
    /// <summary>
    /// The renderers of what this spawner placed under it (inactive ones too); its own renderer,
    /// if any, is not counted.
    /// </summary>
    public Renderer[] SpawnedRenderers =>
        GetComponentsInChildren<Renderer>(true).Where(r => r.gameObject != gameObject).ToArray();
}

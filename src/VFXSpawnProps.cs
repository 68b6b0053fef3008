using UnityEngine;

/// <summary>
/// How SpawnRegistry places a spawned effect: its scale and which simulation bubble it joins.
/// </summary>
public struct VFXSpawnProps
{
    /// <summary>
    /// Which bubble a spawned effect belongs to.
    /// </summary>
    public enum BubbleInheritence
    {
        /// <summary>The bubble of the place it is spawned at.</summary>
        BubbleOfOrigin
    }

    public Vector3 scale;

    public BubbleInheritence bubble;
}

/*
 * Declares a flags enum of locomotion effects and a serializable emote variant that pairs audio
 * and animation indices with a weight and optional projection cosmetics.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;

[System.Flags]
public enum EmoteLocomotionEffects
{
    None = 1,
    MovementDisabled = 2
}

[System.Serializable]
public class EmoteVariant
{
    /// <summary>
    /// FormerlySerializedAs loads values saved under the name Index into AudioIndex.
    /// </summary>
    [FormerlySerializedAs("Index")]
    public int AudioIndex;
    public int AnimationIndex;
    public float Weight;
    /// <summary>
    /// Not serialized, so it holds only a value set at runtime.
    /// </summary>
    [System.NonSerialized]
    public float Probability;
    public ProjectionCosmeticRef Projection;
    public ProjectionColorCosmeticRef ProjectionColor;
}

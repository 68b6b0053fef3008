using UnityEngine;

/// <summary>
/// This is useful for deep-space skyboxes where we dont want to constantly update reflection probes.
/// It enables a reflection probe after it is disabled for a set time.
/// </summary>
public class ReflectionProbeRenderDelay : MonoBehaviour
{
    /// <summary>
    /// Time in seconds the reflection probe stays disabled before it is enabled again.
    /// </summary>
    public float delaySeconds;
    public ReflectionProbe reflectionProbe;
}

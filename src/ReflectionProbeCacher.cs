using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// Serialize a reflection reprobe's render to a cubemap.
/// This is useful for deep-space skyboxes where we prefer to not constantly update the reflection probes.
/// </summary>
[RequireComponent(typeof(HDProbe))]
public class ReflectionProbeCacher : MonoBehaviour
{
    public enum ERealtimeMode
    {
        OnEnable,
        OnEnableWithDelay
    }
    
    /// <summary>
    /// Shared across all cachers, so probes queued with a delay are spread out over time instead of
    /// rendering together.
    /// </summary>
    public static float s_delayAccumulation;
    /// <summary>
    /// Extra delay added per queued probe when delayed rendering is used.
    /// </summary>
    public static float QUEUEING_DELAY;
    /// <summary>
    /// Edge length in pixels of each face of the cached cubemap.
    /// </summary>
    public const int CUBEMAP_SIZE = 128;
    /// <summary>
    /// One camera shared by every cacher for rendering the cubemaps.
    /// </summary>
    public static Camera cubemapRenderCamera;

    [SerializeField]
    public LayerMask CullingMask;
    [SerializeField]
    public ERealtimeMode realtimeMode;
    [SerializeField]
    public float delaySeconds;
    [SerializeField]
    public float NearClipPlane;
    [SerializeField]
    public float FarClipPlane;

    public HDProbe _hdProbe;
    public Cubemap _cubemap;
    /// <summary>
    /// Whether the probe fades in once its cubemap is ready.
    /// </summary>
    public bool _fadeIn;
}

/*
 * Unity component holding fade settings for VisualEffect and MeshRenderer arrays, plus fade state
 * and timers.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.VFX;

/// <summary>
/// Script for fading VisualEffect or Renderer items
/// </summary>
public class VFXFade : MonoBehaviour
{
    [SerializeField]
    public VisualEffect[] vfxList;
    [SerializeField]
    public MeshRenderer[] meshRenderers;
    [SerializeField]
    public float fadeSpeed;
    [SerializeField]
    public float alphaDestination;
    [SerializeField]
    public bool autoStart;
    /// <summary>
    /// FormerlySerializedAs keeps values saved under the old setFadeToZeroOnStart name when scenes
    /// or prefabs load.
    /// </summary>
    [FormerlySerializedAs("setFadeToZeroOnStart")] [SerializeField]
    public bool setFadeToZeroOnAwake;
    [SerializeField]
    public float delaySeconds;
    [SerializeField]
    public float randomJitterDelaySeconds;
    
    /// <summary>
    /// Property names are stored as strings rather than integer IDs.
    /// </summary>
    public const string FADE_PROPERTY_ID = "_FadeIn";
    public const string ALPHA_PROPERTY_ID = "Max Alpha";

    public float fadeAmount;
    public float target;
    public bool fadingIn;
    public bool isActive;

    #region TIMERS
    public float delayDurationAmount;
    public float fadeDurationAmount;
    /// <summary>
    /// Sum of the delay and fade durations, e.g. 0.5 + 2 gives 2.5; NoInlining keeps the getter
    /// from being inlined.
    /// </summary>
    public float TotalFadeDuration
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get => delayDurationAmount + fadeDurationAmount;
    }
    #endregion
}

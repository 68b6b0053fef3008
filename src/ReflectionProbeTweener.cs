using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

/// <summary>
/// Simple way to add fade in/out to a Reflection Probe.
/// </summary>
[RequireComponent(typeof(HDProbe))]
public partial class ReflectionProbeTweener : MonoBehaviour
{
    [SerializeField]
    public float fadeInDuration;
    [SerializeField]
    public float fadeOutDuration;

    public HDProbe _probe;
    /// <summary>
    /// Probe weight fades run towards, recorded before any fade changes it.
    /// </summary>
    public float _defaultWeight;
    /// <summary>
    /// Running fade, kept so a new fade can stop the old one.
    /// </summary>
    public Coroutine _coroutine;
    /// <summary>
    /// Disables this object once a fade-out has finished.
    /// </summary>
    public bool _disableSelfOnEnd;
}

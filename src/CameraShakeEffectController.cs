/*
 * Keeps the list of running camera shakes and drives the Cinemachine Perlin noise from it. Shake
 * raises the Shaking event, drops any shake with the same Id and adds the new one. Each Update
 * removes expired or flagged shakes by unscaled time. While shakes were running at the start of a
 * frame, it sets the amplitude from CameraShakeSettings and the frequency from the newest
 * remaining shake.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Math;
using Cinemachine;
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Controller which applies a camera shake event helper component.
/// </summary>
public class CameraShakeEffectController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last controller to wake becomes the instance; it is not cleared on
    /// destroy.
    /// </summary>
    public static CameraShakeEffectController Instance;
    /// <summary>
    /// Kept in insertion order, so the last entry is always the newest shake.
    /// </summary>
    public readonly List<InProcessShake> _inProcessShakes = new List<InProcessShake>();
    public CinemachineVirtualCamera _cinemachineVirtualCamera;

    public event Action<CameraShakeDetail> Shaking;
    
    public class InProcessShake
    {
        public float EndTime;
        /// <summary>
        /// Once set, the shake is removed in the next Update whatever its EndTime.
        /// </summary>
        public bool ShouldRemove;
        public CameraShakeDetail Detail;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Awake()
    {
        Instance = this;
    }
    #region General Functions
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        // Drops all subscribers so they are not kept alive past this object.
        Shaking = null;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Update()
    {
        var wasShaking = _inProcessShakes.Count > 0;
        // Iterating backwards keeps the indices valid while RemoveAt shifts later entries.
        for (var i = _inProcessShakes.Count - 1; i >= 0; i--)
        {
            var shake = _inProcessShakes[i];
            if (shake.ShouldRemove || Time.unscaledTime > shake.EndTime)
            {
                _inProcessShakes.RemoveAt(i);
            }
        }

        // The camera follows the shakes while any runs, and comes to rest on the frame the last ends.
        if (wasShaking && _cinemachineVirtualCamera != null)
        {
            // Uses the newest shake's frequency, or 1 when none remain.
            var frequency = _inProcessShakes.Count > 0 ? _inProcessShakes[_inProcessShakes.Count - 1].Detail.Frequency : 1f;
            // On the frame the last shake ends, the list is empty and CameraShakeSettings returns
            // Time.timeScale, so the amplitude settles at 1 at normal speed rather than 0.
            ShakeVirtualCamera(CameraShakeSettings(), frequency);
        }
    }

    #endregion
    #region Shaking
    
    /// <summary>
    /// Fire the event and replace any shake from the same source with a new one
    /// </summary>
    /// <param name="detail"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Shake(CameraShakeDetail detail)
    {
        Shaking?.Invoke(detail);
        // Two shakes with the same Id never coexist; null Ids match each other as well.
        _inProcessShakes.RemoveAll(w => w.Detail.Id == detail.Id);
        _inProcessShakes.Add(new InProcessShake
        {
            Detail = detail,
            EndTime = Time.unscaledTime + detail.Duration,
        });
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public float CameraShakeSettings()
    {
        // The result starts from Time.timeScale as a baseline before the shake intensities are
        // added.
        var shakeForce = Time.timeScale;
        foreach(var w in _inProcessShakes)
        {
            // The ratio is the fraction of duration left: 1 at the start, 0 at the end, so a 4 s
            // shake after 1 s passes 0.75 to the easing.
            var detailIntensity = w.Detail.Intensity * Easings.Interpolate((w.EndTime - Time.unscaledTime)/ w.Detail.Duration, Easings.Functions.ExpoEaseInOut);
            // The clamp runs after each addition, so order matters. From a base of 1, +1.5 then
            // -0.5 gives 2 then 1.5, while -0.5 then +1.5 gives 0.5 then 2.
            shakeForce = Mathf.Clamp(shakeForce + detailIntensity, 0, 2);
        }
        return shakeForce;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ShakeVirtualCamera(float intensity, float frequency)
    {
        // Looked up on every call; when the component is missing, the gains are left unchanged.
        var perlinComponent = _cinemachineVirtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        
        if(perlinComponent != null)
        {
            perlinComponent.m_AmplitudeGain = intensity;
            perlinComponent.m_FrequencyGain = frequency;
        }
        
        DOTween.Kill(gameObject);
        // Any running tween on this object is killed first, then its local position is eased back
        // to zero over 0.5 s.
        gameObject.transform.DOLocalMove(Vector3.zero, 0.5f);
    }
    #endregion
    #region Data Access

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public InProcessShake GetShakeWithId(string id)
    {
        // Returns the first match, or null when no running shake has that Id.
        foreach (var w in _inProcessShakes)
        {
            if (w.Detail.Id == id)
            {
                return w;
            }
        }

        return null;
    }
    #endregion
}

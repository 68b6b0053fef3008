/*
 * Holds fade durations and volumetric settings, and forwards fade-in and fade-out requests with
 * those durations to the VolumetricsBus instance.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class VolumetricEffectApplier : MonoBehaviour
{
    public float FadeInDuration = 0;
    public float FadeOutDuration = 0;

    public VolumetricSettings VolumetricSettings;

    public Transform DirectionOverrideRelativeToPlayerShip;
    
    public Vector3 _sunDirection;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Vector3 GetVolumetricNoiseDirection() {
        if(DirectionOverrideRelativeToPlayerShip != null) {
			return DirectionOverrideRelativeToPlayerShip.forward;
        }

        return default;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FadeInVolumetrics() => VolumetricsBus.Instance.FadeIn(FadeInDuration);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FadeOutVolumetrics() => VolumetricsBus.Instance.FadeOut(FadeOutDuration);
}

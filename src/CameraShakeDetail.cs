/*
 * Serializable settings for one camera shake request. Id is the key the controller uses to replace
 * an older shake with the same Id. The attenuation fields are filled together by SetAttenuation.
 * Duration counts in unscaled seconds and also scales how intensity eases out over the shake's
 * life.
 */
using System;
using SYSALIN.Math;
using JetBrains.Annotations;
using UnityEngine;

[Serializable]
public class CameraShakeDetail
{
    public string Id;

    public bool RemoveShake;
    public bool Fade = false;
    public float Intensity;
    public float Frequency;
    public float Duration;

    public bool UseAttenuation;
    public Transform relativeToTransform;
    public Vector3 Position;
    public float MaxAttenuationDistance;
    public Easings.Functions AttenuationEasing = Easings.Functions.Linear;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void SetAttenuation(Vector3 position, [CanBeNull] Transform useRelativeToTransform, float maxAttenuation)
    {
        // Sets all four attenuation fields at once and switches attenuation on; a null transform
        // is accepted.
        UseAttenuation = true;
        Position = position;
        relativeToTransform = useRelativeToTransform;
        MaxAttenuationDistance = maxAttenuation;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString()
    {
        // Prints only Id, Position, Intensity, Frequency and Duration.
        return string.Format(
            "Id: {0}\n" +
            "Position: {1}\n" +
            "Intensity: {2}\n" +
            "Frequency: {3}\n" +
            "Duration: {4}\n",
            Id,
            Position,
            Intensity,
            Frequency,
            Duration);
    }
}

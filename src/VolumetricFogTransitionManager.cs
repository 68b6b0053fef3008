using UnityEngine;

/// <summary>
/// Fades the sector's volumetric fog in and out: keeps which settings are shown and the fade under
/// way, from its start to its end value over a duration along a curve.
/// </summary>
public static class VolumetricFogTransitionManager
{
    public static VolumetricSettings CurrentSettings { get; private set; }
    public static float From { get; private set; }
    public static float To { get; private set; }
    public static float Duration { get; private set; }
    public static AnimationCurve Curve { get; private set; }
    public static Vector3 NoiseDirection { get; private set; }
    public static bool IsFadedIn { get; private set; }

    public static void FadeIn(VolumetricSettings settings, float from, float to, float duration, AnimationCurve curve, Vector3 noiseDirection)
    {
        CurrentSettings = settings;
        From = from;
        To = to;
        Duration = duration;
        Curve = curve;
        NoiseDirection = noiseDirection;
        IsFadedIn = true;
    }

    public static void FadeOut(float duration, AnimationCurve curve)
    {
        From = To;
        To = 0f;
        Duration = duration;
        Curve = curve;
        IsFadedIn = false;
    }
}

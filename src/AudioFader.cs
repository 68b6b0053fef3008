using UnityEngine;

/// <summary>
/// Fades the game's overall audio volume in and out over a given time.
/// </summary>
public static class AudioFader
{
    /// <summary>The volume the fade is heading for, from 0 to 1.</summary>
    public static float TargetVolume = 1f;

    /// <summary>How long the current fade lasts, in seconds.</summary>
    public static float FadeDuration;

    /// <summary>The game time the current fade started at.</summary>
    public static float FadeStartTime;

    public static void FadeIn(float duration)
    {
        StartFade(1f, duration);
    }

    public static void FadeOut(float duration)
    {
        StartFade(0f, duration);
    }

    private static void StartFade(float target, float duration)
    {
        TargetVolume = target;
        FadeDuration = Mathf.Max(0f, duration);
        FadeStartTime = Time.time;
    }
}

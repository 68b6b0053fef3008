using System;

/// <summary>
/// Carries the requests to fade the volumetric fog in and out to whoever draws it; keeps whether
/// the last request was to show it.
/// </summary>
public class VolumetricsBus
{
    public static VolumetricsBus Instance { get; } = new VolumetricsBus();

    /// <summary>
    /// Raised with the fade duration in seconds.
    /// </summary>
    public event Action<float> FadingIn;
    public event Action<float> FadingOut;

    public bool Visible { get; private set; }

    public void FadeIn(float duration)
    {
        Visible = true;
        FadingIn?.Invoke(duration);
    }

    public void FadeOut(float duration)
    {
        Visible = false;
        FadingOut?.Invoke(duration);
    }
}

/// <summary>
/// A quick camera shake made on the spot: it lasts duration seconds at intensity, shaking
/// vibrato times at the given frequency step.
/// </summary>
public static class CameraShake
{
    public const string SHAKE_ID = "CameraShake";

    public static void Shake(float duration, float intensity, float frequency, int vibrato)
    {
        CameraShakeController.Singleton.TriggerShake(new CameraShakeDetail
        {
            Id = SHAKE_ID,
            Duration = duration,
            Intensity = intensity,
            Frequency = frequency * vibrato,
            Fade = true,
        });
    }
}

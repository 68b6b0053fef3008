/// <summary>
/// The game's named camera shakes (presets), sent to the scene's CameraShakeEffectController.
/// </summary>
public class CameraShakeController
{
    public static readonly CameraShakeController Singleton = new CameraShakeController();

    /// <summary>
    /// The shake when the player ship arrives from an impulse jump: a short, strong jolt that fades out.
    /// </summary>
    public static readonly CameraShakeDetail CameraShakeShipImpulseJump = new CameraShakeDetail
    {
        Id = "ShipImpulseJump",
        Intensity = 1.0f,
        Frequency = 0.5f,
        Duration = 1.5f,
        Fade = true,
    };

    /// <summary>
    /// Sends the preset to the shake controller; without one in the scene (no camera yet) nothing shakes.
    /// </summary>
    public void TriggerShake(CameraShakeDetail preset)
    {
        if (preset == null || CameraShakeEffectController.Instance == null)
        {
            return;
        }
        CameraShakeEffectController.Instance.Shake(preset);
    }
}

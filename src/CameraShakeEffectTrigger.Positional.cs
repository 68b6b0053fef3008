using UnityEngine;

public partial class CameraShakeEffectTrigger
{
    [System.NonSerialized] public PositionalShake _positional;

    /// <summary>
    /// This trigger's shake sent from where it stands, weakened by its distance to the local
    /// player's ship.
    /// </summary>
    public PositionalShake Positional => _positional ??= new PositionalShake(this);

    /// <summary>
    /// Plays the shake of one trigger scaled by the distance to the local player's ship.
    /// </summary>
    public class PositionalShake
    {
        public readonly CameraShakeEffectTrigger trigger;

        public PositionalShake(CameraShakeEffectTrigger trigger)
        {
            this.trigger = trigger;
        }

        public void Play()
        {
            var scaled = trigger.scaleDistanceToLocalPlayer;
            trigger.scaleDistanceToLocalPlayer = true;
            trigger.TriggerCameraShake();
            trigger.scaleDistanceToLocalPlayer = scaled;
        }
    }
}

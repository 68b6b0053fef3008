using FMODUnity;

public partial class IncomingDamageAudioController
{
    /// <summary>
    /// Sounds the cue of a looping damage's hit: when the loop starts and again once a whole
    /// interval has passed with no further hit. The raw cue is played; the resisted one only when
    /// there is no raw one (nothing here tells whether the hit was resisted).
    /// </summary>
    public void SetLoopingDamageEnded(StudioEventEmitter resistedSound, StudioEventEmitter rawSound)
    {
        var cue = rawSound != null ? rawSound : resistedSound;
        if (cue != null)
        {
            cue.Play();
        }
    }
}

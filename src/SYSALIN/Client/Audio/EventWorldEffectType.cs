namespace SYSALIN.Client.Audio
{
    /// <summary>
    /// The world effects (calamities) that a sector's encounter can play; the calamity audio
    /// configs name the one they answer to.
    /// </summary>
    public enum EventWorldEffectType
    {
    }
}

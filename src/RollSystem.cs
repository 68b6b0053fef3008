using UnityEngine;

/// <summary>
/// The character's rolling, which a stun stops for its length.
/// </summary>
public class RollSystem
{
    public float stunnedUntil = float.MinValue;

    public bool IsStunned => Time.time < stunnedUntil;

    /// <summary>
    /// Stuns for the seconds given from now, in place of any stun running; 0 ends it.
    /// </summary>
    public void TriggerStun(float duration)
    {
        stunnedUntil = duration > 0f ? Time.time + duration : float.MinValue;
    }
}

using System;

/// <summary>
/// How an item or loadout is unlocked, and whether this player has unlocked it.
/// </summary>
[Serializable]
public partial class UnlockableBehaviour
{
    public UnlockType UnlockType;
    public bool Unlocked;

    /// <summary>
    /// Whether the player can still earn it.
    /// </summary>
    public bool Achievable;

    /// <summary>
    /// Whether it is earned through progression.
    /// </summary>
    public bool ProgressionUnlock;
}

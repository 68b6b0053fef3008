/// <summary>
/// A container whose assets a player unlocks, by category.
/// </summary>
public partial interface IUnlockableDataContainer
{
    /// <summary>The kinds of unlockable asset.</summary>
    public enum EUnlockCategory
    {
        None,
        Ship,
        Module,
        Carryable,
        Weapon,
        Cosmetic,
        Emote,
        Quest,
        Reward,
        Codex,
        Other
    }

    EUnlockCategory Category { get; }
}

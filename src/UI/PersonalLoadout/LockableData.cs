using SYSALIN.Profile;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// How an item is unlocked (economy tier, player level, match streak) and whether the local player has it.
  /// </summary>
  [System.Serializable]
  public class LockableData
  {
    /// <summary>
    /// The id of the item these rules belong to; the player's profile is asked about it.
    /// </summary>
    public GUIDUnion Guid;

    public EconomyTier EconomyTier;

    /// <summary>
    /// The player level that unlocks the item; 0 when no level does.
    /// </summary>
    public int UnlockLevel;

    public MatchStreakDurationType MatchStreakUnlock;

    /// <summary>
    /// How long the streak must run; 0 when no streak unlocks the item.
    /// </summary>
    public int MatchStreakUnlockRequirement;

    /// <summary>
    /// Whether the loaded player profile has unlocked the item (no profile loaded counts as locked).
    /// </summary>
    public bool IsUnlockedForPlayer => PlayerProfile.instance?.UnlockedItems?.IsUnlocked(Guid) ?? false;
  }
}

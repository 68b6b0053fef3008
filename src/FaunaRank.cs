using System.Collections.Generic;
using SYSALIN.Client.PlayerData;

/// <summary>
/// One rank of the player's progression: its level, the name shown for it, the experience span it
/// covers and the items it unlocks.
/// </summary>
public class FaunaRank
{
    /// <summary>
    /// The order arrows the favor menu shows over its rank list.
    /// </summary>
    public const string REWARD_ARROW_ASCENDING = "\u25B2";
    public const string REWARD_ARROW_DESCENDING = "\u25BC";

    public int Level;
    public DefaultableLocalizedString Description;

    /// <summary>
    /// The items this rank unlocks, by kind.
    /// </summary>
    public RankUnlocks Unlocks = new RankUnlocks();

    public FaunaRank(int level, DefaultableLocalizedString description)
    {
        Level = level;
        Description = description;
    }

    /// <summary>
    /// The total experience at which this rank is reached.
    /// </summary>
    public float LowEarningThreshold => ExperienceFunctions.LevelToExperience(Level);

    /// <summary>
    /// The total experience at which the next rank is reached.
    /// </summary>
    public float HighEarningThreshold => ExperienceFunctions.LevelToExperience(Level + 1);

    /// <summary>
    /// Item ids unlocked by a rank: costumes, and terminal and vessel items.
    /// </summary>
    public class RankUnlocks
    {
        public List<string> Costumes = new List<string>();
        public List<string> TerminalAndVessel = new List<string>();
    }
}

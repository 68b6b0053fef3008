using System.Collections.Generic;
using SYSALIN.Game.Scenarios;
using SYSALIN.Rewards;

public partial class TallyScreenCardData
{
    public string title;

    /// <summary>
    /// The localization id of the title, when the title names one.
    /// </summary>
    public string titleGuid;

    /// <summary>
    /// Who the card is for (or, on a bonus card, the bonus's name).
    /// </summary>
    public string playerName;

    /// <summary>
    /// The player's rank on the card; -2 on bonus cards.
    /// </summary>
    public int playerRank;

    /// <summary>
    /// The card's own amount: 12 on defeat-all cards, else the seconds spent in the sector.
    /// </summary>
    public int itReward;

    /// <summary>
    /// The kind of reward the card shows.
    /// </summary>
    public VisualProperties.RewardType reward;

    /// <summary>
    /// The class of the card's icon.
    /// </summary>
    public string iconName;

    public List<RewardModel> rewards
    {
        get => Rewards;
        set => Rewards = value;
    }

    public ObjectiveState status
    {
        get => State;
        set => State = value;
    }

    /// <summary>
    /// The card's identity, as the tally tells its objectives apart: its title.
    /// </summary>
    public string guid => title;

    /// <summary>
    /// What the card came from: the player's name, else the kind of reward.
    /// </summary>
    public string GetSourceName() => string.IsNullOrEmpty(playerName) ? reward.ToString() : playerName;
}

/// <summary>
/// How the UI shows things.
/// </summary>
public static class VisualProperties
{
    /// <summary>
    /// The kinds of reward a tally card shows.
    /// </summary>
    public enum RewardType
    {
        XP,
        Alloys,
        Attachment
    }
}

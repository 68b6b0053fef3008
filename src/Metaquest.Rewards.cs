using System;
using SYSALIN.Rewards;

public partial class Metaquest
{
    /// <summary>
    /// The reward shown at the next void jump once the metaquest is completed; null for none.
    /// </summary>
    public RewardModel reward;

    /// <summary>
    /// The cargo reward shown at once when the metaquest is completed; null for none.
    /// </summary>
    public RewardModel cargoReward;
}

/// <summary>
/// Tells the HUD of each metaquest completed.
/// </summary>
public static class MetaquestHandler
{
    /// <summary>
    /// Raised with each metaquest completed.
    /// </summary>
    public static event Action<Metaquest> MetaquestCompleted_TookOver;
}

public partial class RewardPool
{
    /// <summary>
    /// The current season's reward pool; null while no season runs.
    /// </summary>
    public static RewardPool Season;
}

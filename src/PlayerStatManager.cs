/// <summary>
/// The local player's stats that class abilities and perks modify.
/// </summary>
public static class PlayerStatManager
{
    /// <summary>
    /// The player's fire rate as a factor of its weapons' own (1 unmodified).
    /// </summary>
    public static readonly PlayerStat FireRate = new PlayerStat(1f);

    /// <summary>
    /// The player's repair rate as a factor of its tools' own (1 unmodified).
    /// </summary>
    public static readonly PlayerStat RepairPerSecond = new PlayerStat(1f);
}

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's stats that have a maximum.
    /// </summary>
    public enum CsStat
    {
        MaxHealth,
        MaxFlashlightCapacity,
    }
}

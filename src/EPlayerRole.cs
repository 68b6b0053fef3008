/// <summary>
/// Byte-sized role. None is 0, so a default or unassigned value reads as no role.
/// </summary>
public enum EPlayerRole: byte
{
    None = 0,
    /// <summary>
    /// The remaining values count up from 1 in order, so inserting an entry shifts the ones after
    /// it.
    /// </summary>
    Gunner,
    Pilot,
    Engineer,
    Scavenger,
    /// <summary>
    /// The crew member in command of the ship.
    /// </summary>
    CAPTAIN,
    /// <summary>
    /// The roles a player's equipped perk module gives (PlayerDataHelper.GetPlayerRole).
    /// </summary>
    SUPPORT,
    DAMAGE,
    MOBILITY,
    UTILITY
}

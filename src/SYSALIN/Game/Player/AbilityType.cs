namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's abilities by number, as their activation notices name them.
    /// </summary>
    public enum AbilityType
    {
        None = 0,
        Hud_Gravity_Status = 1,
        Hud_Atmosphere_Status = 2,
    }
}

/// <summary>
/// LocalPlayerHUDController's per-frame refresh of the values the HUD shows.
/// </summary>
public partial class LocalPlayerHUDController
{
    /// <summary>
    /// Sends the current health, air, temperature and tank values to the HUD data.
    /// </summary>
    public void UpdateValues()
    {
        if (Data == null) return;
        if (customHealth != null)
        {
            Data.Hp?.SendEvent(customHealth.HP);
        }
        if (atmosphereData != null)
        {
            UpdateOxygen();
            UpdateTemperature();
        }
        if (player != null)
        {
            UpdateOxygenTank();
        }
    }

    /// <summary>
    /// The local player's object was replaced by a new one: the HUD follows the new one.
    /// </summary>
    public void ReplacedBy(SYSALIN.Game.Player.Player newPlayer)
    {
        player = newPlayer;
    }
}

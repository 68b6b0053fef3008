namespace Gameplay.Enhancements
{
    /// <summary>
    /// The enhancement pod that ejects the engine drive; missions mark it for the player.
    /// </summary>
    public class EjectEngineDrivePod : Enhancement
    {
    }
}

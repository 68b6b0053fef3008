namespace Gameplay.Enhancements
{
    /// <summary>
    /// The enhancement pod that drains power; missions mark it for the player.
    /// </summary>
    public class PowerDrainPod : Enhancement
    {
    }
}

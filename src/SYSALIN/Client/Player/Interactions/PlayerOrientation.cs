namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// Where the local player is relative to the ship: inside its hull or out.
    /// </summary>
    public class PlayerOrientation
    {
        public static PlayerOrientation Instance { get; } = new PlayerOrientation();

        public bool IsInsideShip;
    }
}

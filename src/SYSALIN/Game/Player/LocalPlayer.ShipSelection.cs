namespace SYSALIN.Game.Player
{
    /// <summary>
    /// LocalPlayer as the hub's ship selection reaches it: whether there is one, and the effects and
    /// handling of the ship it selected.
    /// </summary>
    public partial class LocalPlayer
    {
        public static bool Exists => Instance != null;

        public static ShipSelectedVFXController VFXControllerForShipSelected { get; } = new ShipSelectedVFXController();

        public static ShipHandlingSyncController ShipHandlingSyncController { get; } = new ShipHandlingSyncController();
    }
}

namespace Gameplay.Helm
{
    /// <summary>
    /// Names of the helm's message hub events.
    /// </summary>
    public static class ShipHelmController
    {
        /// <summary>
        /// Published when the local player takes control of the ship at the helm.
        /// </summary>
        public const string ControlShipEvent = "ShipHelmController.ControlShip";

        /// <summary>
        /// Published when the local player gives the helm up.
        /// </summary>
        public const string StopControlShipEvent = "ShipHelmController.StopControlShip";
    }
}

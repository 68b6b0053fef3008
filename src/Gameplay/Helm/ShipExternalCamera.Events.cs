namespace Gameplay.Helm
{
    public partial class ShipExternalCamera
    {
        /// <summary>
        /// Message hub event published with the camera type when the pilot switches view.
        /// </summary>
        public const string EventShipExternalViewToggled = "ShipExternalCamera.ShipExternalViewToggled";
    }
}

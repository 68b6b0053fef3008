namespace Gameplay.Helm
{
    public partial class ShipExternalCamera
    {
        /// <summary>
        /// Starts a drag of the camera from where it looks now, so the rotation does not jump.
        /// </summary>
        public void StartInteract()
        {
            if (thirdPersonShipCamera != null)
            {
                EulerRotation = thirdPersonShipCamera.transform.eulerAngles;
            }
        }
    }
}

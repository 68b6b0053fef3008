using System;

namespace Gameplay.Helm
{
    /// <summary>
    /// ShipExternalCamera as the HUD reads it: the camera in the scene, the view it shows and
    /// the view switches.
    /// </summary>
    public partial class ShipExternalCamera
    {
        /// <summary>
        /// The external camera woken last; null before one wakes.
        /// </summary>
        public static ShipExternalCamera Instance { get; private set; }

        /// <summary>
        /// The view the pilot has picked for the camera to show.
        /// </summary>
        public CameraType TargetCameraType;

        /// <summary>
        /// True while the camera shows the first-person view.
        /// </summary>
        public bool isFirstPerson => _currentCameraType == CameraType.FirstPersonCamera;

        /// <summary>
        /// Raised with the new view whenever the pilot switches the view (the camera object's
        /// "OnShipExternalViewToggled" event).
        /// </summary>
        public event Action<CameraType> eventSwitch
        {
            add => Opsive.Shared.Events.EventHandler.RegisterEvent(gameObject, "OnShipExternalViewToggled", value);
            remove => Opsive.Shared.Events.EventHandler.UnregisterEvent(gameObject, "OnShipExternalViewToggled", value);
        }

        public void Awake()
        {
            Instance = this;
        }
    }
}

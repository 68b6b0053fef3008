/*
 * Holds the ship's external camera state: the selected view type, set through the
 * OnShipExternalViewToggled event, and a mouse-driven euler rotation applied to the third-person
 * camera object. While enabled it is registered with GravityObjectManager as a kinematic object.
 * Rotation responds only in the third-person view.
 */
using Cinemachine;
using FMODUnity;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Items;
using Opsive.UltimateCharacterController.Objects;
using Gameplay.Carryables;
using Gameplay.Ship;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Gameplay.Helm
{
    public partial class ShipExternalCamera : MonoBehaviour, IKinematicObject
    {
        public float  accelerationOffsetMultiplier = 0.0f;
        public float XRotationLimit = 80f;
        public float RotationSensitivity = 8f;
        
        /// <summary>
        /// x is pitch, kept within plus or minus XRotationLimit, and y is yaw, which accumulates
        /// without bound.
        /// </summary>
        public Vector2 EulerRotation;
        
        /// <summary>
        /// FirstPersonCamera is 0 and ThirdPersonCamera is 1, while the flagged members are 2 and
        /// 4, so no two members share a bit.
        /// </summary>
        public enum CameraType
        {
            FirstPersonCamera,
            ThirdPersonCamera,
            /// <summary>
            /// The views the interaction hints show in, on bits of their own so the HUD can test
            /// them together (Observation | CameraDrone).
            /// </summary>
            Observation = 1 << 1,
            CameraDrone = 1 << 2
        }
        
        [SerializeField]
        public GameObject thirdPersonShipCamera;
        public CameraType _currentCameraType;
        
        public Cinemachine3rdPersonFollow _camComponent;
        public Vector3 _defaultShoulderOffset;
        
        public Transform Anchor;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Caches the rig's shoulder offset once, so _camComponent must be assigned before
            // Start.
            _defaultShoulderOffset = _camComponent.ShoulderOffset;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
            Opsive.Shared.Events.EventHandler.RegisterEvent<CameraType>(gameObject, "OnShipExternalViewToggled", OnShipExternalViewToggle);
            GravityObjectManager.RegisterGravityObject(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDisable()
        {
            // Without an Anchor the method returns before unregistering the event handler and the
            // gravity object.
            if (!Anchor) return;
            Opsive.Shared.Events.EventHandler.UnregisterEvent<CameraType>(gameObject, "OnShipExternalViewToggled", OnShipExternalViewToggle);
            GravityObjectManager.UnregisterGravityObject(this);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShipExternalViewToggle(CameraType cameraType)
        {
            _currentCameraType = cameraType;
        }
        
        public Vector3 accelerationOffset = new Vector3 (0f, 0f, 0f);
        public ShipEngine engine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Move()
        {
            if(_currentCameraType != CameraType.ThirdPersonCamera) return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RotateCamera(Vector2 mouseDelta)
        {
            if (_currentCameraType == CameraType.ThirdPersonCamera)
            {
                // With sensitivity 8 and a delta of (1, 2), yaw rises by 8 and pitch falls by 16.
                // Pitch is then clamped to plus or minus 80 by default.
                EulerRotation.y += mouseDelta.x * RotationSensitivity;
                EulerRotation.x = Mathf.Clamp(EulerRotation.x - mouseDelta.y * RotationSensitivity, -XRotationLimit,
                    XRotationLimit);

                // The Vector2 becomes a Vector3 with z set to 0, so roll is always reset.
                thirdPersonShipCamera.transform.eulerAngles = EulerRotation;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            Destroy(gameObject);
        }
    }
}
